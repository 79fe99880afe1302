/*
 * Runs one delivery. taskBall hides the ball, waits, turns the bowler and starts the delivery
 * animation. It then waits for two animation events and computes an impulse that lands the ball at
 * bowlPitchPointAI in 0.13 seconds. throwBall swaps the held prop for the physics ball, applies
 * the impulse and fires eventTaskBall. Both waits rely on the animation calling eventAnimDelivery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bowler : MonoBehaviour {
	public GameObject bowlerBall;
	public Animator animBowler;
	public Transform bowlPos;  // where is it on the pitch , vertical position and depth not considered
	public Transform bowlPitchPointAI;	// pitch point and depth compared for the AI.
	public Renderer[] renderers;
	public GameObject ball;
	public Vector3 force;
	Vector3 bowlerPosStart;
	TrailRenderer trail;
	public RoutineEvent eventTaskBall = new RoutineEvent();
	public float ballStartDelay = 1f;
	public bool shallSetJersey = true;
	bool animFinished; 
	
	float dz;
	/// <summary>
	/// Sideways offset added to bowlPos when checking whether the bowler has reached it.
	/// </summary>
	float dx = 0.07f;
	
	// Use this for initialization
	void Start () {
		bowlerPosStart = this.transform.localPosition;
		trail = ball.GetComponentInChildren<TrailRenderer>();
	}
	public void setJersey(string jerseyPath){

		if(!shallSetJersey)return;
		Texture tex = Resources.Load(jerseyPath) as Texture;
		foreach(Renderer r in renderers){
			r.material.SetTexture("_MainTex",tex);
		}
	}


	public IEnumerator taskBall() {
		yield return StartCoroutine(runToBall());
		yield return StartCoroutine(actDelivery());
		Vector3 force = new Vector3();
		Vector3 AIBallPitchPos = bowlPitchPointAI.position;
		Vector3 s = AIBallPitchPos - bowlerBall.transform.position;
		float t = 0.13f;
		float mass = Ball.Instance.GetComponent<Rigidbody>().mass;
		// From s = v₀t + ½gt², v₀ = (s - ½gt²) / t, and the impulse is mass × v₀. With t 0.13 the
		// gravity term adds about 0.64 upward speed (ignoring drag).
		force = (mass/ t  ) * (s - 0.5f * Physics.gravity * t * t); 
		this.force = force;
		throwBall(true);
		
		
		//adjust ball power according to AI
	}
	
	public void throwBall(bool fireEvent){
		
		// The held ball is hidden before the physics ball takes its position, so only one is
		// visible.
		bowlerBall.gameObject.SetActive(false);
		ball.transform.position = bowlerBall.transform.position;
		
		ball.SetActive(true);
		ball.GetComponent<Rigidbody>().AddForce(force,ForceMode.Impulse);
		AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.BALL_THROW);
		// Passing false throws the ball without notifying eventTaskBall listeners.
		if(fireEvent)
		{
			eventTaskBall.trigger();
		}
	}
	
	
	public IEnumerator runToBall() {
		// wait until wicket is handed over to batsman.
		ball = Ball.Instance.gameObject;
		ball.SetActive(false);
		yield return new WaitForSeconds(ballStartDelay);

		Vector3 bowlPitch = bowlPos.position;
		bowlPitch.y = transform.position.y;
		bowlPitch.z += dz;
		bowlPitch.x += dx;
		Vector3 batPosLook = CommonInfo.Instance.bowlPos.position;
		batPosLook.y = this.transform.position.y;
		// Faces CommonInfo's bowlPos, levelled to the bowler's height so he only turns
		// horizontally.
		this.transform.LookAt(batPosLook);
		animBowler.SetTrigger("switchDeliveryFull");
		AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.PLAYER_RUN);
		yield return StartCoroutine(waitForAnim());
		
	}
	
	/// <summary>
	/// normalizedTime of layer 0; its whole part counts completed loops and its fraction the
	/// progress within one.
	/// </summary>
	public float getBowlingProgress() {
		return animBowler.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}
	
	public IEnumerator actDelivery(){
		
		yield return StartCoroutine(waitForAnim());
	}
	
	
	public IEnumerator waitForAnim(){
		// The flag is cleared on entry so an earlier event does not end this wait; each
		// waitForAnim consumes one eventAnimDelivery call.
		animFinished = false;
		while(animFinished == false) {
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void eventAnimDelivery(){
		animFinished = true;
	}
	
	// called by event trigger -AnimatorEvent
	public void onFinishedBowlAnim() {
	}
	
	
	public IEnumerator checkBowlerReachedToBall() {
		while(true){
			Vector3 target = bowlPos.position;
			target.y = this.transform.position.y;
			target.x +=dx;
			target.z +=dz;
			// Converting to Vector2 compares x and y only. Requires a NavMeshAgent on the bowler
			// for the stopping distance.
			if(Vector2.Distance(transform.position,target) <= this.GetComponent<NavMeshAgent>().stoppingDistance){
				break;
			}
			yield return new WaitForEndOfFrame();
		}		
	}
}
