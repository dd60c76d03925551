/*
 * Runs the main menu. On start it shows one tutorial pointer at a time (play, then settings, then
 * more games), driven by PlayerPrefs flags. It also fills in default prefs, hides BtnLevels
 * entries up to LevelLock, and after two seconds shows an ad. Each frame, Update rebuilds the
 * truck lock, buy and select buttons from coins and the unlock flags. It also refreshes the coin
 * text, the visible truck, the control icon and the mute state, and applies a fuel refill once a
 * rewarded video is done. Button handlers write PlayerPrefs, switch dialogs, or load scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour {



	public GameObject MenuDialog;
	public GameObject LevelDialog;
	public GameObject SettingsDialog;
	public GameObject BtnSoundOn;
	public GameObject BtnSoundOff,RefillDialog;
	
	public GameObject CarSelection,BtnLock,BtnSelect,BtnBuy;
	
	/// <summary>
	/// Lets the rewarded-video refill apply only once per menu load.
	/// </summary>
	bool RefillE=true;

	public AdManager AD;

	public AudioClip BtnClick;
	public GameObject[] BtnLevels;
	AudioSource source;
	public GameObject[] Ctrls;
	
	/// <summary>
	/// The selected truck, from 1 to 3; Update maps it to Trucks[TruckNum-1].
	/// </summary>
	public int TruckNum;
	public GameObject[] Trucks;
	
	
	
	public Text txtCoins,txtPrice;


	public GameObject playBtnPointer, settingPointer, moreGamesPointer;
	public Button Settings, MoreGames;

	// Use this for initialization
	IEnumerator Start () {

		if (PlayerPrefs.GetInt("moreGamesStatus")==1)
        {
			moreGamesPointer.SetActive (false);
        }
		
		source = GetComponent<AudioSource>();
		// On a first launch, only the play pointer shows and Settings and MoreGames stay disabled.
		// BtnPlay sets FirstTime to 1 so the next visit moves on to the settings pointer.
		if (PlayerPrefs.GetInt ("FirstTime") == 0) {
			playBtnPointer.SetActive (true);

			LeanTween.scaleX (playBtnPointer, 1.2f, 0.5f).setLoopPingPong ();
			LeanTween.scaleY (playBtnPointer, 1.2f, 0.5f).setLoopPingPong ();

			Settings.enabled = false;
			MoreGames.enabled = false;
		} else {
			playBtnPointer.SetActive (false);
			Settings.enabled = true;
			MoreGames.enabled = true;

			if (PlayerPrefs.GetInt ("settingStatus") == 0) {
				settingPointer.SetActive (true);

				LeanTween.scaleX (settingPointer, 1.2f, 0.5f).setLoopPingPong ();
				LeanTween.scaleY (settingPointer, 1.2f, 0.5f).setLoopPingPong ();
			} else {
				settingPointer.SetActive (false);
			
				if (PlayerPrefs.GetInt ("moreGamesStatus") == 0) {
					moreGamesPointer.SetActive (true);

					LeanTween.scaleX (moreGamesPointer, 1.2f, 0.5f).setLoopPingPong ();
					LeanTween.scaleY (moreGamesPointer, 1.2f, 0.5f).setLoopPingPong ();
				} else {
					moreGamesPointer.SetActive (false);

				}
			}
			
		}

		
		if (!PlayerPrefs.HasKey ("Sound"))
			PlayerPrefs.SetInt ("Sound", 1);
		
		if(!PlayerPrefs.HasKey ("LevelLock"))
			PlayerPrefs.SetInt ("LevelLock", 0);
		
		if(!PlayerPrefs.HasKey ("Coins"))
			PlayerPrefs.SetInt ("Coins", 0);
		
		if(!PlayerPrefs.HasKey ("Truck2Lock"))
			PlayerPrefs.SetInt ("Truck2", 1);
		
		if(!PlayerPrefs.HasKey ("Truck3Lock"))
			PlayerPrefs.SetInt ("Truck3", 1);
		
		// Starts at 1, so entry 0 is never changed. Entries up to LevelLock are deactivated; for
		// example, LevelLock 3 hides 1–3 and shows 4 and up.
		for(int i=1;i<BtnLevels.Length;i++)
		{
			if(i<=PlayerPrefs.GetInt("LevelLock"))
				BtnLevels[i].SetActive(false);
			else
				BtnLevels[i].SetActive(true);
		}
		
		
		
		
		AD = FindObjectOfType<AdManager> ();
		
		// Start is a coroutine, so the ad call waits two seconds after the menu opens.
		yield return new WaitForSeconds (2);
		AD.ShowChartboost ();



	}
	
	
	// Update is called once per frame
	void Update () {
		
		
		
		// Truck 2 costs 500 and truck 3 costs 800 while locked. For example, with 600 coins, truck
		// 2 shows Buy and truck 3 shows Lock with the price 800. The final else covers truck 1 and
		// unlocked trucks.
		if(PlayerPrefs.GetInt ("Truck2Lock")==0 && TruckNum==2 && PlayerPrefs.GetInt ("Coins") < 500){
			BtnLock.SetActive (true);
			BtnSelect.SetActive (false);
			BtnBuy.SetActive (false);
			txtPrice.enabled = true;
			txtPrice.text="500";
		}
		else	if(PlayerPrefs.GetInt ("Truck2Lock")==0 && TruckNum==2 && PlayerPrefs.GetInt ("Coins") >= 500){
			BtnLock.SetActive (false);
			BtnSelect.SetActive (false);
			BtnBuy.SetActive (true);
			txtPrice.enabled = false;
		}
		else	if(PlayerPrefs.GetInt ("Truck3Lock")==0 && TruckNum==3 && PlayerPrefs.GetInt ("Coins") < 800){
			BtnLock.SetActive (true);
			BtnSelect.SetActive (false);
			BtnBuy.SetActive (false);
			txtPrice.enabled = true;
			txtPrice.text="800";
		}
		else	if(PlayerPrefs.GetInt ("Truck3Lock")==0 && TruckNum==3 && PlayerPrefs.GetInt ("Coins") >= 800){
			BtnLock.SetActive (false);
			BtnSelect.SetActive (false);
			BtnBuy.SetActive (true);
			txtPrice.enabled = false;
		}
		else{
			BtnLock.SetActive (false);
			BtnSelect.SetActive (true);
			BtnBuy.SetActive (false);
			txtPrice.enabled = false;
		}
		
		
		txtCoins.text=PlayerPrefs.GetInt ("Coins").ToString();
		
		// GetKeyDown is true only on the frame the key goes down, so one press steps one truck. It
		// wraps within 1–3.
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			TruckNum--;
			if(TruckNum < 1)
				TruckNum=3;
		}
		if(Input.GetKeyDown(KeyCode.RightArrow)){
			TruckNum++;
			if(TruckNum > 3)
				TruckNum=1;
		}
		// Saved every frame, so the choice is stored whichever way TruckNum changed.
		PlayerPrefs.SetInt ("CurrentTruck", TruckNum);
		
		for(int i=0;i <= Trucks.Length-1;i++){
			if(i == TruckNum-1)
				Trucks[i].SetActive (true);
			else
				Trucks[i].SetActive (false);
		}
		
		// Expects three Ctrls entries matching Control values 0 (buttons), 1 (tilt) and 2
		// (steering) set by the handlers below.
		for(int i=0;i<=2;i++){
			if(i == PlayerPrefs.GetInt ("Control"))
				Ctrls[i].SetActive (true);
			else
				Ctrls[i].SetActive (false);
		}
		if(PlayerPrefs.GetInt ("Sound")==1)
		{
			BtnSoundOn.SetActive (true);
			BtnSoundOff.SetActive (false);
			source.mute = false;
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().mute = false;
		}
		else
		{
			BtnSoundOn.SetActive (false);
			BtnSoundOff.SetActive (true);
			source.mute = true;
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().mute = true;
		}
		
		// Runs once after the RefillEngery ad: it sets Fuel to 10, copies it into FuelScript.Fuel,
		// and clears the shared flag.
		if (AdManager.reviveVideoWatched && RefillE) {
			RefillDialog.SetActive (false);
			PlayerPrefs.SetInt ("Fuel", 10);
			FuelScript.Fuel = PlayerPrefs.GetInt ("Fuel");
			RefillDialog.SetActive (false);
			RefillE = false;
			AdManager.reviveVideoWatched = false;
			Debug.LogError ("Refilled");
		}
		
	}
	public void SoundOn(){
		
		PlayerPrefs.SetInt ("Sound", 0);
	}
	public void SoundOff(){source.PlayOneShot(BtnClick);
		PlayerPrefs.SetInt ("Sound", 1);
	}
	public void BtnLBack(){source.PlayOneShot(BtnClick);
		LevelDialog.SetActive (false);
		MenuDialog.SetActive (true);
	}
	public void BtnPlay(){source.PlayOneShot(BtnClick);
		PlayerPrefs.SetInt ("FirstTime", 1);
		SceneManager.LoadScene ("LoadingScene");}
	
	public void moreGames(){
		AD.getMoreGames ();
		GameData.setMoreGamesStatus ();
		moreGamesPointer.SetActive (false);
	}
	public void BtnSettings(){
		if (PlayerPrefs.GetInt ("settingStatus") == 0) {
			GameData.setSettingsStatus ();
			settingPointer.SetActive (false);
		}
		source.PlayOneShot(BtnClick);
		MenuDialog.SetActive (false);
		SettingsDialog.SetActive (true);
	}
	public void BtnLevel(int LvlNum){
		

		
		// Starting a level costs one fuel; with none left, the refill dialog opens instead.
		if (FuelScript.Fuel > 0) {
			FuelScript.Fuel--;
			source.PlayOneShot(BtnClick);
			PlayerPrefs.SetInt("Level",LvlNum);
			SceneManager.LoadScene("LoadingScene");
		}
		else
		{
			RefillDialog.SetActive(true);
		}
		
	}
	
	public void BtnBack(){ source.PlayOneShot(BtnClick);
		SettingsDialog.SetActive (false);
		MenuDialog.SetActive (true);
	}
	public void SteeringCtrl(){
		PlayerPrefs.SetInt ("Control", 2);source.PlayOneShot(BtnClick);
		SettingsDialog.SetActive (false);
		MenuDialog.SetActive (true);
	}
	
	public void TiltingCtrl(){
		PlayerPrefs.SetInt ("Control", 1);source.PlayOneShot(BtnClick);
		SettingsDialog.SetActive (false);
		MenuDialog.SetActive (true);
	}
	
	public void ButtonsCtrl(){
		PlayerPrefs.SetInt ("Control", 0);source.PlayOneShot(BtnClick);
		SettingsDialog.SetActive (false);
		MenuDialog.SetActive (true);
	}
	public void RefillEngery(){
		
		AD.ShowUnityRewardedAd ();
		
		
	}
	public void RefillBack(){
		RefillDialog.SetActive (false);
	}
	
	public void NextTruck(){
		TruckNum++;
		if(TruckNum > 3)
			TruckNum=1;
	}
	public void PrevTruck(){
		TruckNum--;
		if(TruckNum < 1)
			TruckNum=3;
	}
	
	public void CarSelect(){source.PlayOneShot(BtnClick);
		
		CarSelection.SetActive (false);
		LevelDialog.SetActive (true);
		AD.ShowInterstial ();
		
	}
	
	/// <summary>
	/// Update shows BtnBuy only when the coins cover the price, so this just deducts the price and
	/// sets the unlock flag.
	/// </summary>
	public void btnBuy(){
		if(TruckNum == 2){
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 500);
			PlayerPrefs.SetInt ("Truck2Lock",1);
		}
		else if(TruckNum == 3){
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 800);
			PlayerPrefs.SetInt ("Truck3Lock",1);
		}
		
	}
}
