/*
 * Builds a 13 by 16 grid of hit markers cloned from one template. Each marker joins the first
 * cluster whose inclusive row and column bounds contain it. assignMarkerType picks red and green
 * percentages from the ScoreToRGY entry that matches the sim score. It scales them by skills,
 * form, card effects and the score, converts them to counts, and paints markers. Clusters are
 * picked with their red or green weights. setMarkerType keeps each marker's material and its
 * HitMarkerCollision.markerType in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BowlMarker : MonoBehaviour {
	static BowlMarker instance;
	int rowNumber = 13;
	int colNumber = 16;
	int totalMarkers;
	
	/// <summary>
	/// One entry groups several sim scores that share the same red and green percentage ranges.
	/// </summary>
	[System.Serializable]
	public class ScoreToRGY {
		public int[] autoSimScores;
		public int rMin;
		public int rMax;
		public int gMin;
		public int gMax;
	}
	
	[System.Serializable]
	public class MarkerCluster {
		public string name;
		public int rBottom;
		public int cBottom;
		public int rTop;
		public int cTop;
		public int green;
		public int red;
		public int angleZone1;
		public int angleZone2 = 360;
		public bool isBoldOutPossible;
		[HideInInspector]
		public ArrayList markers = new ArrayList();
	}
	
	public ScoreToRGY[] scoreToRGY;
	public MarkerCluster[] clusters;
	public Material materialR;
	public Material materialG;
	public Material materialY;
	public GameObject hitMarkerContainer;
	public GameObject hitMarker;
	public GameObject[][] markers;
	
	public static BowlMarker Instance {
		get {
			return instance;
		}
	}
	
	
	/// <summary>
	/// Assigned in the constructor, so the most recently constructed BowlMarker becomes Instance.
	/// </summary>
	public BowlMarker() {
		instance = this;
	}
	
	void Start () {
		generateHitMarkers();
	}
	
	void OnEnable () {
	}
	
	IEnumerator testAssignMent()
	{
		
		while(true)
		{
			yield return new WaitForSeconds(5.0f);
		}
		
	}
	public void prepareMarkers(int autoSimScore,float accuracy){
		assignMarkerType(autoSimScore,accuracy);	
	}

	/// <summary>
	/// Picks a random cluster and lights an rs by cs block starting inside it. The start row is
	/// drawn from rBottom up to, but excluding, rTop minus rs. Only visibility changes, not marker
	/// type.
	/// </summary>
	void showACell(int rs, int cs) {
		MarkerCluster mc = clusters[Random.Range(0,clusters.Length)];
		int rlimit = mc.rTop - rs ;
		int climit = mc.cTop - cs;
		int rn = Random.Range(mc.rBottom,rlimit);
		int cn = Random.Range(mc.cBottom,climit);
		
		for(int i = rn; i < (rn+rs); i++){
			for(int j = cn; j < (cn + cs); j++){
				markers[i][j].renderer.enabled = true;
			}
		}
	}
	

	
	void testLightUpCluster(MarkerCluster mc){
		clearMarkerTypes();
		foreach(GameObject obj in mc.markers){
			setMarkerType(0,obj);
		}
	}
	
	void generateHitMarkers(){
		totalMarkers = rowNumber * colNumber;
		markers = new GameObject[rowNumber][];
		for (int i = 0 ; i < rowNumber; i++) {
			markers[i] = new GameObject[colNumber];
			for(int j = 0 ; j < colNumber; j++){
				// Cell (0,0) reuses the template object itself, so every clone is offset from it.
				if(i == 0 && j == 0 ){
					markers[i][j] = hitMarker;
					markers[i][j].renderer.enabled = false;
					insertMarkerToCluster(hitMarker, i ,j);
				}else {
					Vector3 spawnPos = hitMarker.transform.position;
					// Columns step along -x and rows along +y, one template width (times parent
					// scale) per cell; for example j 3 sits three widths left.
					spawnPos.x -= hitMarker.transform.localScale.x * hitMarker.transform.parent.localScale.x * j;
					spawnPos.y += hitMarker.transform.localScale.x * hitMarker.transform.parent.localScale.y * i;
					GameObject hm = (GameObject) Instantiate(hitMarker,spawnPos,Quaternion.identity);
					
					hm.transform.parent = hitMarkerContainer.transform;
					hm.transform.localScale = hitMarker.transform.localScale;
					markers[i][j] = hm;
					markers[i][j].renderer.enabled = false;
					insertMarkerToCluster(hm, i ,j);
					
					
				}
				
			}
		}
		
		
		
	}
	
	/// <summary>
	/// The first matching cluster wins. A marker outside every cluster gets no cluster and can
	/// never be chosen by assignMode.
	/// </summary>
	void insertMarkerToCluster(GameObject marker, int r, int c) {
		foreach(MarkerCluster mc in clusters){
			if(r >= mc.rBottom && r <= mc.rTop && c >= mc.cBottom && c<= mc.cTop){
				mc.markers.Add(marker);
				marker.GetComponent<HitMarkerCollision>().markerCluster = mc;
				break;
			}
		}
	}
	
	public void assignMarkerType(int autoSimScore, float accuracy) {
		// Scores 3 and 5 are folded into 2 and 4, so they use the same table entries and
		// adjustments.
		if(autoSimScore == 3)autoSimScore = 2;
		else if(autoSimScore == 5)autoSimScore = 4;
		float maxAccuracy = DataManager.instance.playerCareer.getAccuracySkill() * 0.7f 
			+ DataManager.instance.playerCareer.getSwingSkill() * 0.3f;
		
		float plBowlingForm = DataManager.instance.playerCareer.bowlingForm;
		float cpuBowlingForm = DataManager.instance.matchManger.playerMatch.userPlayInfo.bowlingForm;
		// Example: maxAccuracy 80 and both forms 50 gives 64 + 0.5 × 16 = 72. With accuracy 60,
		// the blend below gives 72 × 0.49 + 60 × 0.51 = 65.88.
		float bowlingRatio = maxAccuracy* 0.8f + ((plBowlingForm/100) * 0.5f + (cpuBowlingForm/100) * 0.5f ) * (maxAccuracy * 0.2f);
		bowlingRatio = (bowlingRatio * 0.49f) + (accuracy * 0.51f);
		float additiveGreen = Utility.range(60f,100f, 1f,1.2f,bowlingRatio);
		float additiveRed = Utility.range(0f,60f, 1.2f,1f,bowlingRatio);
		float cardMultiplier = CardEffect.Instance.getMatchCardEffect(Cards.MatchCards.GREEN_INCREASE_BOWLING);
		
		additiveGreen *= cardMultiplier;
		cardMultiplier = CardEffect.Instance.getMatchCardEffect(Cards.MatchCards.RED_DECREASE_BOWLING);
		
		additiveRed *= cardMultiplier;
		// Negative sim scores shift the mix 5% toward green; scores of 4 or 6 shift it 5% toward
		// red.
		if(autoSimScore < 0) {	
			additiveGreen *= 1.05f;
			additiveRed *= 0.95f;
		}else if(autoSimScore == 4 || autoSimScore == 6){
			additiveGreen *= 0.95f;
			additiveRed *= 1.05f;
		}
		
		float dummy = -1;
		
		float r,g,y;
		// -1 marks "no match". If no entry lists the score, r and g stay -1.
		y = r = g = dummy;
		foreach(ScoreToRGY stg in scoreToRGY){
			foreach(int score in stg.autoSimScores){
				if(score == autoSimScore){
					
					r = Random.Range(stg.rMax,stg.rMin);
					g = Random.Range(stg.gMax,stg.gMin);
					break;
				}
			}
			// Checked after each entry, so the first entry that lists the score ends the search.
			if(r != -1){
				
				g *= additiveGreen;
				r *= additiveRed;
				
				// check if total is more than 100 , and reduce the excess from green to make it 100
				if((r+g) > 100) {
					g = g - ((r+g) - 100) ;
				}
				break;
			}
		}
		
		// totalMarkers / 100 is integer division: 208 / 100 gives 2, so the percentages are
		// doubled into marker counts. y is the remainder and is not placed explicitly.
		g *= totalMarkers /100;
		r *= totalMarkers /100;
		y = totalMarkers - r -g;
		
		// Every marker is reset to yellow and hidden first. Reds are placed before greens, and
		// each is only placed on a still-yellow marker.
		clearMarkerTypes();
		Dictionary<object, float> matrix = new Dictionary<object, float>();
		
		foreach(MarkerCluster mc in clusters){
			matrix.Add(mc,mc.red);
		}
		
		assignMode(0,(int)r,matrix);
		matrix.Clear();
		foreach(MarkerCluster mc in clusters){
			matrix.Add(mc,mc.green);
		}
		
		
		assignMode(1,(int)g,matrix);
		
	}
	
	/// <summary>
	/// For each instance, chooses a cluster by weight and tries up to 5 random markers in it
	/// looking for a yellow one. On the fifth try it scans the cluster for its first yellow marker.
	/// If none is found it picks a cluster again, repeating until a target is found.
	/// </summary>
	void assignMode(int mode , int numInstance, Dictionary<object, float> matrix) {
		for(int i = 0 ; i < numInstance; i ++){
			
			GameObject target = null;
			do {
				
				MarkerCluster mc = (MarkerCluster)Utility.chooseFromDensity(matrix);
				int attempts = 0 ;
				do{
					target = (GameObject)mc.markers[Random.Range(0,mc.markers.Count)];
					attempts++;
					
					if(attempts == 5){
						target = null;
						foreach(GameObject g in mc.markers){
							if(g.renderer.material == materialY){
								target = g;
								break;
							}
						}
						
					}
					
				}while((target != null) && (target.renderer.material != materialY && attempts < 5));
				
			}while(target == null);
			
			setMarkerType(mode, target);
			
		}
	}
	
	void clearMarkerTypes() {
		foreach(GameObject[] gos in markers){
			foreach(GameObject go in gos){
				setMarkerType(2,go);
				go.renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Mode 0 paints red, mode 1 green, and any other value yellow. A null target is ignored.
	/// </summary>
	void setMarkerType(int mode, GameObject target){
		
		if(target != null){
			if(mode == 0) {
				target.renderer.material = materialR;
				target.GetComponent<HitMarkerCollision>().markerType = HitMarkerCollision.MarkerType.RED;
			}else if(mode == 1){
				target.renderer.material = materialG;
				target.GetComponent<HitMarkerCollision>().markerType = HitMarkerCollision.MarkerType.GREEN;
			}else{
				target.renderer.material = materialY;
				target.GetComponent<HitMarkerCollision>().markerType = HitMarkerCollision.MarkerType.YELLOW;
			}
		}
	}
}
