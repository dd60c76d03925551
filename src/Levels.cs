/*
 * Runs one level: it sets a time limit from the saved "Level" index, counts it down once the
 * mission box is closed, and checks each frame for failure, completion, pause and revive. State is
 * held in the flags Paused, LC, LF, Revive and check, plus the public static failedBool, which any
 * code can set to fail the level. Update starts the Dialog coroutine, which shows the result after
 * three seconds and awards coins. The UI buttons change these flags, spend fuel, and load scenes.
 * PlayerPrefs keeps Level, LevelLock, Coins and the social and rating flags across scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour
{
	public AudioSource bikeSound;

	public float Timer;
		
	public GameObject PauseDialog,LCDialog,GODialog,GamePlay;
	
	public bool Paused,LC,Revive,LF;

	public AdManager AD;		

	public AudioListener SoundListner;

	public bool SoundPlayed=true;
	/// <summary>
	/// Latches to 1 on the first completion frame, so the countdown and the completion branch do
	/// not run again.
	/// </summary>
	int flag=0;

    public GameObject BusCam,CurrentCam;
    public GameObject[] Cam;

    public AudioClip LCSound;


	
	public Animator[] EscavatorAnim;
	
	public Transform[] Escavtor;

	public GameObject nxtBtn;

	public GameObject bikeFwdBtn,bikeBwdBtn;


	static string packageName = "com.example.placeholder";
	/// <summary>
	/// Opened by onRateUsYes when the player chooses to rate.
	/// </summary>
	string urlString = "market://details?id="+packageName;

	public GameObject DistanceImage ;
	/// <summary>
	/// Static, so it can be set from outside this instance; Update reads it, runs the failure path
	/// once and clears it.
	/// </summary>
	public static bool failedBool;


	/// <summary>
	/// Latches so the last-checkpoint branch hides GamePlay only once.
	/// </summary>
	public bool check ;
	/// <summary>
	/// Set by onDone; the countdown does not start until then.
	/// </summary>
	public bool donePressed;


	public GameObject missionDetailBox;	
	public GameObject rateDialog,img, getCoins;

	public GameObject fbCoins, twitterCoins, fbRing, twitterRing;

	public AudioSource levelCompleteSound,levelFailedSound;

	public GameObject bike;

    void Start()
	{
		
   
		StartCoroutine(wait ());
		donePressed=false;
		
		
		SoundListner = FindObjectOfType<AudioListener>();
		if (!LC)
			Time.timeScale=1;
		AD= FindObjectOfType<AdManager>();
		// Picks the time limit in seconds from the level index; for example, Level 7 gives 150. An
		// index outside 0–15 keeps the Timer value set on the component.
		switch(PlayerPrefs.GetInt("Level"))
		{
		case 0: Timer=60;break;
		case 1: Timer=70;break;
		case 2: Timer=80;break;
		case 3: Timer=90;break;
		case 4: Timer=100;break;
		case 5: Timer=110;break;
		case 6: Timer=130;break;
		case 7: Timer=150;break;
		case 8: Timer=180;break;
		case 9: Timer=200;break;
		case 10: Timer=220;break;
		case 11: Timer=240;break;
		case 12: Timer=260;break;
		case 13: Timer=280;break;
		case 14: Timer=300;break;
		case 15: Timer=320;break;
		}

		// The event uses the 1-based level number, so Level 0 logs "Level1 : Started".
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level"+(PlayerPrefs.GetInt("Level")+1)+" : Started");

		// The excavator loads the truck from the start, in a level that has one.
		if (PlayerPrefs.GetInt("Level") < Escavtor.Length && Escavtor[PlayerPrefs.GetInt("Level")])
			StartCoroutine(RototeExc());

    }
	
	// Update is called once per frame
	void Update () {
		// The time limit runs down while the level is played; flag is set once it is complete.
		if (donePressed && !Paused && !LF && flag == 0) {
			// Frame time is subtracted, so Timer is in seconds; reaching zero raises failedBool,
			// which is handled a few lines down in the same frame.
			Timer -= Time.deltaTime;
			if (Timer <= 0)
				failedBool = true;
		}

		// Sets LF, which stops the countdown above and blocks the completion branch. Timer is
		// pinned below zero, and failedBool is cleared at the end, so this runs once per failure.
		if(failedBool){
			LF=true;
			GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
			Debug.LogError("Level Failed");
			Timer=-0.1f;
			GamePlay.SetActive(false);

            if (LF) {
				GODialog.SetActive(true);
				levelFailedSound.Play();
			}
			StartCoroutine(Dialog());
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level"+(PlayerPrefs.GetInt("Level")+1)+" : Failed");
			failedBool=false;
        }

        if (FindObjectOfType<ArrowPointer> () != null) {
			// This branch handles the level being completed. LC is set to true inside it and cleared
			// again by Dialog, so flag, set below, lets the completion work run only once.
			if (FindObjectOfType<ArrowPointer> ().CheckPoint == 0 && !LF && !Paused && !LC && flag == 0) {
				Debug.LogError ("LC =True");

                LC = true;
                StartCoroutine (Dialog ());
				BusCam.SetActive (false);
				GameObject.FindWithTag ("Player").GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ;
				GamePlay.SetActive (false);

				if (flag == 0) {
					GameObject.Find ("Arrow").GetComponentInChildren<MeshRenderer> ().enabled = false;
					flag = 1;
                }

                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level" + (PlayerPrefs.GetInt("Level") + 1) + " : Completed");

                // Unlocks the next level only when that raises LevelLock and the level is below
                // 10. For example, finishing Level 4 with LevelLock 2 stores 5.
                if (PlayerPrefs.GetInt("LevelLock") < PlayerPrefs.GetInt("Level") + 1 && PlayerPrefs.GetInt("Level") < 10) {
                    PlayerPrefs.SetInt("LevelLock", PlayerPrefs.GetInt("Level") + 1);
                }

                // Level 9 hides the Next button, so BtnNext cannot move past it.
                if (PlayerPrefs.GetInt("Level") == 9) {
                    nxtBtn.SetActive(false);
                }

            } else if (FindObjectOfType<ArrowPointer> ().CheckPoint == FindObjectOfType<ArrowPointer> ().finishPoint.Length - 1 && !LF && !Paused && !LC && !check) {
				Debug.LogError ("GamePlay false");
				GamePlay.SetActive (false);
				check = true;
			}



		}else if(Paused && !LC && !LF)
		{
            GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
			Debug.LogError("pasued");
			GamePlay.SetActive(false);
			PauseDialog.SetActive(true);
        }else if (!Paused)
		{
            Time.timeScale = 1;
			PauseDialog.SetActive(false);
        }
		else if(!LC && !LF && !Paused)
		{
            GamePlay.SetActive(true);
			LCDialog.SetActive(false);
			PauseDialog.SetActive(false);
			LCDialog.SetActive(true);
        }
		else	if (FindObjectOfType<ArrowPointer> ().CheckPoint != 0 && !LF && !Paused && !LC) {
			Debug.LogError ("GamePlay false");
			GamePlay.SetActive (false);
 			}

        // A revive waits until BtnRevive has set Revive and the rewarded video sets
        // AdManager.reviveVideoWatched. It then resets the time limit with the same table as Start
        // and clears the failure state.
        if (Revive && AdManager.reviveVideoWatched) {
            switch (PlayerPrefs.GetInt("Level")) {
                case 0:
                    Timer = 60;
                    break;
                case 1:
                    Timer = 70;
                    break;
                case 2:
                    Timer = 80;
                    break;
                case 3:
                    Timer = 90;
                    break;
                case 4:
                    Timer = 100;
                    break;
                case 5:
                    Timer = 110;
                    break;
                case 6:
                    Timer = 130;
                    break;
                case 7:
                    Timer = 150;
                    break;
                case 8:
                    Timer = 180;
                    break;
                case 9:
                    Timer = 200;
                    break;
                case 10:
                    Timer = 220;
                    break;
                case 11:
                    Timer = 240;
                    break;
                case 12:
                    Timer = 260;
                    break;
                case 13:
                    Timer = 280;
                    break;
                case 14:
                    Timer = 300;
                    break;
                case 15:
                    Timer = 320;
                    break;
            }
            GODialog.SetActive(false);
            Revive = false;
            AdManager.reviveVideoWatched = false;
            LF = false;
            // If the bike has fallen, it is moved back to LevelManager.bikePos and its drive
            // buttons are shown again; otherwise only the gameplay UI returns.
            if (FindObjectOfType<bikeFinishCheck>().bikeFallen)
            {
                FindObjectOfType<LevelManager>().bikeObj = GameObject.FindWithTag("bike").GetComponent<Transform>();
                FindObjectOfType<LevelManager>().bikeObj.position = FindObjectOfType<LevelManager>().bikePos.position;
                FindObjectOfType<LevelManager>().bikeObj.rotation = FindObjectOfType<LevelManager>().bikePos.rotation;

                if (bikeFwdBtn != null)
                {
                    bikeFwdBtn.SetActive(true);
                }
                if (bikeBwdBtn != null)
                {
                    bikeBwdBtn.SetActive(true);
                }
            }
            else
            {
                GamePlay.SetActive(true);
            }

            
        }
		
	}
	IEnumerator wait()
	{
        yield return new WaitForSeconds (0.2f);
	}

	/// <summary>
	/// Hides the mission details, shows the distance image and gameplay UI, and starts the
	/// countdown through donePressed.
	/// </summary>
	public void onDone()
	{
		DistanceImage.SetActive (true);
		missionDetailBox.SetActive (false);
		GamePlay.SetActive (true);
		donePressed = true;
	}
	/// <summary>
	/// Only starts the rewarded ad and marks the request; the revive itself happens later, in
	/// Update.
	/// </summary>
	public void BtnRevive()
	{
		
		AD.ShowUnityRewardedAd ();
		Revive = true;
		FindObjectOfType<bikeFinishCheck> ().toCheck = true;


	}

	/// <summary>
	/// FreezeAll stops the player body while paused; BtnResume releases every constraint.
	/// </summary>
	public void BtnPause()
	{
        Paused=true;
		GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		GamePlay.SetActive (false);
		PauseDialog.SetActive (true);
    }

	/// <summary>
	/// A retry costs one fuel and reloads the current scene; with no fuel left, it goes to the main
	/// menu instead.
	/// </summary>
	public void BtnRetry()
	{
        if (FuelScript.Fuel > 0) {
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().enabled = true;
			FuelScript.Fuel--;
			AD.ShowUnityAds ();
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}
		else
			BtnMenu ();
    }
	public void BtnMenu()
	{
        SceneManager.LoadScene ("MainMenu");
		AD.ShowUnityAds ();
    }
	/// <summary>
	/// Advances the saved Level before loading, so the new scene's Start uses the next time limit.
	/// With no fuel, nothing happens.
	/// </summary>
	public	void BtnNext()
	{
        if (FuelScript.Fuel > 0) {
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().enabled = true;
			FuelScript.Fuel--;
			AD.ShowUnityAds();
			PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level") + 1);
			SceneManager.LoadScene("GamePlay");
		}
    }

	public void BtnResume()
	{
        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		Time.timeScale=1;
		Paused=false;
		GamePlay.SetActive(true);
		PauseDialog.SetActive(false);
    }

	/// <summary>
	/// Indexed by the saved Level, like the check in Start that guards this call. After 3 seconds
	/// it enables Rotate, and one second later it sets the Drop animation flag.
	/// </summary>
	public IEnumerator RototeExc()
	{
		yield return new WaitForSeconds(3);
		Escavtor[PlayerPrefs.GetInt("Level")].GetComponent<Rotate>().enabled=true;
		yield return new WaitForSeconds(1);
		EscavatorAnim[PlayerPrefs.GetInt("Level")].SetBool("Drop",true);
	}

	/// <summary>
	/// Does nothing unless LC is set. Clearing LC here lets the completion branch in Update test LC
	/// again, but flag keeps it from running twice.
	/// </summary>
	public IEnumerator Dialog()
	{
        yield return new WaitForSeconds (3);
		if (LC) {
			LC = false;
			LCDialog.SetActive (true);
			levelCompleteSound.Play ();
            // The Facebook prompt shows until fbStatus is set. The Twitter prompt shows only after
            // that.
            if (PlayerPrefs.GetInt("fbStatus")==0)

            {
                fbRing.SetActive (true);
                fbCoins.SetActive (true);

			LeanTween.scaleX (fbRing, 1.2f, 0.5f).setLoopPingPong ();
			LeanTween.scaleY (fbRing, 1.2f, 0.5f).setLoopPingPong ();


            }
            if (PlayerPrefs.GetInt("fbStatus")==1 && PlayerPrefs.GetInt("twitterStatus")==0)
            {
                twitterRing.SetActive (true);
                twitterCoins.SetActive (true);

                LeanTween.scaleX (twitterRing, 1.2f, 0.5f).setLoopPingPong ();
                LeanTween.scaleY (twitterRing, 1.2f, 0.5f).setLoopPingPong ();
            }
			// The reward grows with the level: (Level+1)*100, so completing Level 4 adds 500
			// coins.
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + (PlayerPrefs.GetInt ("Level") + 1) * 100);
			// Level 3 shows the rating dialog at once, with the reward highlight only if
			// rateTutorial is 0. Levels 6 and 9 show it after a one-second delay.
			if(PlayerPrefs.GetInt("Level")==3){
				rateDialog.SetActive (true);
				if(PlayerPrefs.GetInt("rateTutorial")==0){
					img.SetActive (true);
					getCoins.SetActive (true);
					LeanTween.scaleX (img, 1.2f, 0.5f).setLoopPingPong ();
					LeanTween.scaleY (img, 1.2f, 0.5f).setLoopPingPong ();
				}
			}
			if (PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 9) {
				StartCoroutine( rateDisplay ());
			}

		}


        StopCoroutine (Dialog ());
	}

	IEnumerator rateDisplay()
	{
        yield return new WaitForSeconds (1);
		rateDialog.SetActive (true);
    }

	/// <summary>
	/// The 50-coin bonus is given only while rateTutorial is 0, and setRateUsTutorialStatus is
	/// called alongside it.
	/// </summary>
	public void onRateUsYes(){
        Application.OpenURL (urlString);
		if (PlayerPrefs.GetInt("rateTutorial")==0) {
			GameData.setRateUsTutorialStatus ();
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 50);
		}
		rateDialog.SetActive (false);
		img.SetActive (false);
		getCoins.SetActive (false);
    }

	public void onRateUsNo(){
        rateDialog.SetActive (false);
    }

	public void onRateUsLater(){
        rateDialog.SetActive (false);
    }

	public void FB(){
        Application.OpenURL ("https://www.facebook.com/SampleGamesPage");
		fbRing.SetActive (false);
		fbCoins.SetActive (false);
		// 25 coins the first time only, while fbStatus is still 0.
		if (PlayerPrefs.GetInt ("fbStatus")==0) {
			GameData.setFbStatus ();
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 25);
		}
    }
	
	public void Twiter(){
        Application.OpenURL ("https://twitter.com/SampleGamesPage");
		twitterRing.SetActive (false);
		twitterCoins.SetActive (false);
		// Matches the condition under which Dialog showed the Twitter prompt, so the coins come
		// only after the Facebook step.
		if (PlayerPrefs.GetInt ("fbStatus")==1 && PlayerPrefs.GetInt ("twitterStatus") == 0) {
			GameData.setTwitterStatus ();
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 25);
		}
    }

	/// <summary>
	/// Records the Facebook step as done without any coins, so the prompt does not show again.
	/// </summary>
	public void fbBack(){
        GameData.setFbStatus ();
		fbRing.SetActive (false);
		fbCoins.SetActive (false);
    }

	public void twitterBack(){
        GameData.setTwitterStatus ();
		twitterCoins.SetActive (false);
		twitterRing.SetActive (false);
    }
	/// <summary>
	/// Translate uses the bike's local axes; each call moves it by input units.
	/// </summary>
	public void bikeFwd(float input){
        bike.transform.Translate (Vector3.forward * input);
	}
	public void bikeBwd(float input){
        bike.transform.Translate (Vector3.back * input);
	}
}
