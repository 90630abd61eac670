/*
 * Runs a timed wire-cutting minigame: one light steps through five wire slots in order while
 * another jumps to random slots, and the player must cut the wire both lights mark at once. Two
 * self-restarting coroutines move the lights, skipping wires flagged in Wire_Chk, and Wire_Cut
 * judges each cut against the shared AL_Num and BL_Num. Five cuts win, and a wrong cut spends one
 * of two chances or, with none left, loses. Either outcome stops the light coroutines and flashes
 * every light before the hack ends. A rewarded video or 500 cash jumps straight to the win.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Laser_Hack : MonoBehaviour {
	/// <summary>
	/// Set through Caller_Id and deactivated by Laser_Hacked when the hack succeeds.
	/// </summary>
	public GameObject Caller;
	
	//Wire_Cut
	public GameObject[] Normal_Wire;
	public GameObject[] Cut_Wire;
	
	//Timer_Lights
	public GameObject[] Above_Light;
	public GameObject[] Bottom_Light;
	
	/// <summary>
	/// AL_Num is the lit top slot (0 to 4) and BL_Num the current bottom candidate; both start at 0
	/// by default.
	/// </summary>
	int AL_Num, Old_AL_Num, BL_Num;
	
	int WireCount;
	int Lights_Shown;
	
	//Max 2 Chances
	int Chance_int = 2;
	/// <summary>
	/// One flag per wire, set when it is cut; both light loops step past flagged slots.
	/// </summary>
	bool[] Wire_Chk = new bool[5];
	
	bool ACheck;
	bool BChek;
	
	/// <summary>
	/// Seconds between top-light steps and between bottom-light jumps.
	/// </summary>
	float AL_val,BL_val;
	
	//UI
	public Text Chance, Warning, Msg;
	
	//Sounds
	public AudioClip[] Sounds;

	//Unity Ads
	public GameObject[] ContinueBtns;

	// Use this for initialization
	void Start () {
		WireCount =0;
		BL_Num=0;
		ACheck=true;
		BChek=true;
		AL_val=0.65f;
		BL_val=2.0f;
		StartCoroutine(Above_LightController());
		StartCoroutine(Bottom_LightController());

		Game_Controller.Instance.Stop_EnemiesOnLock ();
		if(AdsManager.Instance){
			// With a rewarded video ready the video button is shown, otherwise the second button.
			if(AdsManager.Instance.hasUnityAds_RewardedVideo()){
				ContinueBtns[0].SetActive(true);
			}
			else{
				ContinueBtns[1].SetActive(true);
			}
		}

	}

	void OnEnable(){
		if(AdsManager.Instance){
			// OnEnable runs before Start, so the reward handler is attached before any continue
			// button appears; OnDisable detaches it.
			AdsManager.Instance.OnRewardedVideoCallBack += new AdsManager.OnRewardedVideo(RewardAfterWatchingVideo);
		}
	}

	void OnDisable(){
		if(AdsManager.Instance){
			AdsManager.Instance.OnRewardedVideoCallBack -= new AdsManager.OnRewardedVideo(RewardAfterWatchingVideo);
		}
	}

	public void Caller_Id(GameObject CID){
		Caller = CID;
	}

	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Each tick waits AL_val, advances AL_Num with wraparound from 4 to 0, lights the new slot
	/// through AboveWire_hasbeen_Cut, darkens the previous one and starts a fresh copy of itself,
	/// so StopAllCoroutines ends the chain. From AL_Num 0 the first slot lit is 1.
	/// </summary>
	IEnumerator Above_LightController(){
			yield return new WaitForSeconds(AL_val);
			if(AL_Num<4){
				AL_Num++;
				AboveWire_hasbeen_Cut(AL_Num);
				if(AL_Num==0){
					Above_Light[4].SetActive(false);
				}
				else{
					Above_Light[AL_Num-1].SetActive(false);
				}

			}
			else{
				Above_Light[AL_Num].SetActive(false);
				AL_Num=0;
				AboveWire_hasbeen_Cut(AL_Num);
			}


			StartCoroutine(Above_LightController());
	}

	/// <summary>
	/// When slot Num's wire is cut, the previous light goes dark, AL_Num steps on and the check
	/// repeats; with wire 2 cut, a step onto 2 lands on 3.
	/// </summary>
	void AboveWire_hasbeen_Cut(int Num){
		if(Wire_Chk[Num]){
			if(AL_Num==0){
				if(Above_Light[4].activeInHierarchy){
					Above_Light[4].SetActive(false);
				}
			}
			else{
				Above_Light[AL_Num-1].SetActive(false);
			}
			if(Num < 4){
				AL_Num++;
			}
			else{
				AL_Num =0;
			}
			AboveWire_hasbeen_Cut(AL_Num);
		}
		else{
			Above_Light[Num].SetActive(true);
		}
	}

	/// <summary>
	/// Rerolls random slots until one has an uncut wire, lights it, records it in BL_NumOld and
	/// schedules the next jump.
	/// </summary>
	void BottomWire_hasbeen_Cut(int Num){
		if(Wire_Chk[Num]){
			BL_Num = Random.Range(0,5);
			BottomWire_hasbeen_Cut(BL_Num);
		}
		else{
			BL_NumOld = BL_Num;
			Bottom_Light[BL_Num].SetActive(true);
			StartCoroutine(Bottom_LightController());
		}
	}

	/// <summary>
	/// Kept apart from BL_Num because rerolls overwrite BL_Num before the old light is switched
	/// off.
	/// </summary>
	int BL_NumOld;
	IEnumerator Bottom_LightController(){
		BChek=true;
		yield return new WaitForSeconds(BL_val);
		Bottom_Light[BL_NumOld].SetActive(false);
		BL_Num = Random.Range(0,5);
		BottomWire_hasbeen_Cut(BL_Num);
	}

	public void Wire_Cut(int Num){
		Normal_Wire[Num].SetActive(false);
		Cut_Wire[Num].SetActive(true);
		Above_Light[AL_Num].SetActive(false);
		Bottom_Light[BL_Num].SetActive(false);
		Wire_Chk[Num] = true;
		// Correct only when Num equals both AL_Num and BL_Num, e.g. both lights on slot 3 and wire
		// 3 cut. A wrong cut with chances left still counts toward the five, so with Chance_int
		// starting at 2 the third wrong cut fails.
		if(Num == BL_Num && Num == AL_Num){
			WireCount++;
			if(WireCount == 5){
				StopAllCoroutines();
				StartCoroutine(Wire_CutDone());
			}
		}
		else if(Chance_int>0){
			WireCount++;
			Chance_int -=1;
			Chance.text = Chance_int.ToString();
			Warning.text = "You cut the wrong wire,Next Mistake will be Fatal.";
			if(WireCount == 5){
				StopAllCoroutines();
				StartCoroutine(Wire_CutDone());
			}
		}
		else{
			StopAllCoroutines();
			StartCoroutine(Wire_CutFailed());
		}

		Play_Sound(Sounds[0]);
	}

	IEnumerator Wire_CutFailed(){
		yield return new WaitForSeconds(1f);
		foreach(GameObject g in Above_Light){
			g.GetComponent<Image>().color = new Color(1f,0,0);
			g.SetActive(true);
		}
		foreach(GameObject g in Bottom_Light){
			g.GetComponent<Image>().color = new Color(1f,0,0);
			g.SetActive(true);
		}
		Play_Sound(Sounds[2]);
		yield return new WaitForSeconds(1f);
		foreach(GameObject g in Above_Light){
			g.SetActive(false);
		}
		foreach(GameObject g in Bottom_Light){
			g.SetActive(false);
		}

		// Lights_Shown is shared with Wire_CutDone; flashes repeat at 0 and 1 and stop at 2,
		// giving three before game over.
		if(Lights_Shown<=1){
			Lights_Shown++;
			StartCoroutine(Wire_CutFailed());
		}
		else{
			gameObject.SetActive(false);
			Game_Controller.Instance.Level_GameOver("FAILEDTOHACK");
		}
	}

	IEnumerator Wire_CutDone(){
		// Once the hack is won, the continue buttons can no longer be paid.
		foreach(GameObject g in ContinueBtns){
			g.SetActive(false);
		}
		yield return new WaitForSeconds(1f);
		foreach(GameObject g in Above_Light){
			g.SetActive(true);
		}
		foreach(GameObject g in Bottom_Light){
			g.SetActive(true);
		}
		Play_Sound(Sounds[1]);
		yield return new WaitForSeconds(1f);
		foreach(GameObject g in Above_Light){
			g.SetActive(false);
		}
		foreach(GameObject g in Bottom_Light){
			g.SetActive(false);
		}

		if(Lights_Shown<=1){
			Lights_Shown++;
			StartCoroutine(Wire_CutDone());
		}
		else{
			Laser_Hacked();
		}
	}

	/// <summary>
	/// Hides the object that opened the hack, shows the continue panel and closes this one.
	/// </summary>
	void Laser_Hacked(){
		Caller.SetActive(false);
		Game_Controller.Instance.Continue_Panel.SetActive(true);
		gameObject.SetActive(false);
	}

	//Watch Video
	
	public void WatchVideo(){
		if(AdsManager.Instance){
			if(AdsManager.Instance.hasUnityAds_RewardedVideo()){
				AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.GrantAccess,0);
			}
		}
	}
	
	void RewardAfterWatchingVideo(RewardVideoResults _result,RewardType _rewardType, int _valueOfReward){
		// Only a completed video granting access wins the hack.
		if(_result.Equals(RewardVideoResults.Completed)){
			if(_rewardType.Equals(RewardType.GrantAccess)){
				StopAllCoroutines();
				StartCoroutine(Wire_CutDone());
			}
		}
	}

	//Enough Cash

	public void EnoughCash(){
		// Costs 500 from the saved Cash, e.g. 720 leaves 220; below 500 only the message changes.
		if(PlayerPrefs.GetInt("Cash") >= 500){
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") -500);
			StopAllCoroutines();
			StartCoroutine(Wire_CutDone());
		}else{
			Msg.text = "NOT ENOUGH COINS!";	
		}
	}

	//SoundPlaying
	
	public void Play_Sound(AudioClip S){
		if(Constants.isSoundOn()){
			// Needs an AudioSource on this same GameObject.
			gameObject.GetComponent<AudioSource>().PlayOneShot(S);
		}
	}
}
