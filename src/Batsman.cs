/*
 * Moves the striker and runner, both taken from CommonInfo, between crease targets. Update steps
 * each batsman in a straight line toward its destination and toggles the Animator's idle and run
 * bools. startRBW waits for FielderAI to finish choosing a direction, then runs zero, one or two
 * runs depending on the fielder's lowestTime, counting them in the static rbwScore. taskRBW moves
 * both batsmen at once and swaps their isStrikeEnd flags when both have arrived. The static
 * isRunning is shared by every instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Batsman : MonoBehaviour {
	Vector3 initPos;
	Vector3 initModelPos;
	Quaternion initRotation;
	Quaternion initModelRotation;
	public Animator animBatsman;
	public Renderer[] renderers;
	public bool isStrikeEnd = true;
	public bool shallSetJersey = true;

	Vector3 destination;

	public float speed = 1.2f;
	public float stoppingDistance = 0.02f;
	bool shallRun;
	/// <summary>
	/// Static and shared by all batsmen; true only while startRBW is taking runs.
	/// </summary>
	public static bool isRunning = false;
	public static int rbwScore;

	// Use this for initialization
	void Start () {
		initPos = this.transform.position;
		initRotation = this.transform.rotation;
		setLookAt();
	}

	public void setJersey(string jerseyPath){
		if(!shallSetJersey)return;
		Texture tex = Resources.Load(jerseyPath) as Texture;
		foreach(Renderer r in renderers){
			r.material.SetTexture("_MainTex",tex);
		}
	}

	public void reset(){
		isRunning = false;
		shallRun = false;
		this.transform.position = initPos;
		setToIdle();
		setLookAt();

	}

	void setLookAt(){
		// At the strike end the batsman restores the rotation saved in Start; otherwise he faces
		// CommonInfo's batPos.
		if(isStrikeEnd){
			this.transform.rotation = initRotation;
		}else{
			Vector3 target = CommonInfo.Instance.batPos.transform.position;
			LookAt(target);
		}
	}

	void LookAt(Vector3 target){
		// Flattening the target to the batsman's own height keeps the turn to yaw only.
		target.y = transform.position.y;
		transform.LookAt(target);
	}

	public static void resetAllBatsman(){
		Batsman batStriker = CommonInfo.Instance.batsman.GetComponent<Batsman>();
		Batsman batNonStr = CommonInfo.Instance.runner.GetComponent<Batsman>();
		// The end flags are set before reset because reset calls setLookAt, which picks its branch
		// from isStrikeEnd.
		batStriker.isStrikeEnd = true;
		batNonStr.isStrikeEnd = false;
		batStriker.reset();
		batNonStr.reset();
	}


	void Update () {
		if(shallRun){
			float step = speed * Time.deltaTime;
			float distance = Vector3.Distance(transform.position, destination);
			// Within stoppingDistance, or within this frame's step, the batsman snaps onto the
			// destination and stops. Otherwise he moves speed × deltaTime in a straight line, e.g.
			// 1.2 × 0.02 s = 0.024 units.
			if(distance <= stoppingDistance || distance <= step){
				transform.position  = destination;
				shallRun = false;
				setToIdle();
			}else{
				Vector3 dir = (destination - transform.position ).normalized;
				Vector3 newPos = transform.position + dir * step; 
				transform.position = newPos;
			}
		}
	}

	public IEnumerator taskRBW() {
		Batsman batStriker = CommonInfo.Instance.batsman.GetComponent<Batsman>();
		Batsman batNonStr = CommonInfo.Instance.runner.GetComponent<Batsman>();
		Vector3 newPosStriker;
		Vector3 newPosNonStriker;
		// A striker at the strike end sends both batsmen to the opposite end's targets. Otherwise
		// both return to the initPos each recorded in Start.
		if(batStriker.isStrikeEnd){
			newPosStriker = CommonInfo.Instance.nonStrikeEndTarget.position;
			newPosNonStriker = CommonInfo.Instance.strikeEndTarget.position;
		}else{
			newPosStriker = batStriker.initPos;
			newPosNonStriker = batNonStr.initPos;
		}
		batStriker.setDestination(newPosStriker);
		batNonStr.setDestination(newPosNonStriker);
		bool bs_done = false;
		bool bn_done = false;
		// Polls once per frame until both batsmen report arrival; there is no timeout.
		do{
			yield return new WaitForEndOfFrame();
			bs_done = batStriker.AgentDone();
			bn_done = batNonStr.AgentDone();
		}while(!bs_done ||!bn_done);
		// The ends flip only after both batsmen have arrived, so the next run heads back the other
		// way.
		batStriker.isStrikeEnd = !batStriker.isStrikeEnd;
		batNonStr.isStrikeEnd = !batNonStr.isStrikeEnd;
		

	}

	public void setToIdle() {
		this.GetComponent<Animator>().SetBool("idle",true);
		this.GetComponent<Animator>().SetBool("run",false);	
	}

	public void setDestination(Vector3 destination) {
		// Destination is levelled to the current height so the horizontal distance in Update can
		// actually reach zero.
		destination.y = this.transform.position.y;
		this.destination = destination;
		shallRun = true;
		LookAt(destination);
		this.GetComponent<Animator>().SetBool("idle",false);
		this.GetComponent<Animator>().SetBool("run",true);	
	}

	public bool AgentDone() {
		return !shallRun;
	}

	/// <summary>
	/// Example: lowestTime 1.2 gives one run (rbwScore 1), 2.0 gives two, and 0.5 gives none. The
	/// ball must still be live before each run.
	/// </summary>
	public IEnumerator startRBW() {
		rbwScore = 0;
		while(!FielderAI.Instance.fielderDirectionDone) {
			yield return new WaitForEndOfFrame();
		}
		float lowestTime = FielderAI.Instance.lowestTime;
		if(!Ball.Instance.isDead && lowestTime > 0.8f){
			isRunning = true;
			yield return StartCoroutine(taskRBW());
			rbwScore++;
			if(!Ball.Instance.isDead && lowestTime > 1.7f){
				yield return StartCoroutine(taskRBW());
				rbwScore++;
			}
			isRunning = false;
		}
	}
	
}
