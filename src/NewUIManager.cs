/*
 * Drives the truck game's menus and mission results. It publishes itself through a static
 * instance, finds the scene's reward counters and game manager in Start, and offers button
 * handlers. Mission data is read from _gmInstance._gmMissionsLevels, indexed by the current city
 * and current mission, so those indices must be valid before the charge and bonus methods run. The
 * control mode is kept in the PlayerPrefs key "con" (0 for buttons, 1 for steering wheel) and is
 * reapplied to the car after a pause. Coroutines sequence the loading panel, the truck swap and
 * camera retargeting with short waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.SocialPlatforms;

public class NewUIManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach this manager before Start runs; a later instance
	/// overwrites an earlier one.
	/// </summary>
	public static NewUIManager instance;

	public NewGameManager  _gmInstance;

	public GameObject        _lvlSelectPropmt;
	public GameObject[]          _garageAttributesPannel;
	public GameObject         _currTruck;
	public GameObject       _loadingPannel;
	
	public Text             _totalTimeBonus;
	public Text             _totalDistancePoints;
	public Text             _jobMoney;
	public Text             _goodDamagedCharges;
	public Text             _trafficViolations;
	public Text             _totalRevenue;

	public TrafficViolationCharges _trafficInstance;
	public GoodDamageCharges       _goodsDamage;
	public TotalTImeBonus         _tymBonusInstance;
	public JobMoneyBonus          _jbInstance;
	public DistanceBonus         _distInstance;

	public GameObject      _conCompltPannel;

	public Sprite[]       _swipeInages;
	public GameObject        _steeringButtons;
	public GameObject        _buttonsCOntrols;

	public GameObject    _homscrTruck;
	public Text  _truckText;
	public Sprite _buySprite;
	public Sprite _selectSprite;
	public GameObject _priceTag;
	public GameObject _cashText;
	public GameObject _homeScreenPannel;
	public int currentSelectdTruck;
	public Text     _truckNameText;

	public Transform  _truckInstantiatePosition;

	public GameObject  _garagePannelUIObject;
	public GameObject  _currentMissionTriggerPoint;

	public GameObject  _levelCompletePannelFinishScreen;
	public TotalRevenueBonus       _totRvInstance;


	
	

	public TImerScript _tymResetInstance;
	private void Awake()
	{
		instance=this;
	}
	// Use this for initialization
	void Start () {

		// These lookups run in Start, after every object's Awake, and each takes the first active
		// match in the scene; a missing object leaves its field null.
		_gmInstance       = FindObjectOfType<NewGameManager>();
		_trafficInstance  = FindObjectOfType<TrafficViolationCharges>();
		_goodsDamage      = FindObjectOfType<GoodDamageCharges>();
		_tymBonusInstance = FindObjectOfType<TotalTImeBonus>();
		_jbInstance       = FindObjectOfType<JobMoneyBonus>();
		_distInstance     = FindObjectOfType<DistanceBonus>();
		_conCompltPannel  = GameObject.FindGameObjectWithTag("contractsPage");
		_totRvInstance    =FindObjectOfType<TotalRevenueBonus>();
		_tymResetInstance  =FindObjectOfType<TImerScript>();
		// Runs HomeScreen half a second later by name, so the method must keep that exact name.
		Invoke("HomeScreen",0.5f);

	}

	/// <summary>
	/// Takes the first car controller in the scene as the current truck and starts its engine; with
	/// no car spawned, currTruck is null.
	/// </summary>
	public void StartEngine(){
		RCCCarControllerV2 currTruck=FindObjectOfType<RCCCarControllerV2>();
		_currTruck=currTruck.gameObject;
		currTruck.engineRunning=true;
	}

	/// <summary>
	/// Hides the mission start marker and its first child, then fills five mission buttons from the
	/// current city's mission list.
	/// </summary>
	public void LevelSelectScreenPrompt(){
		var startPoint=GameObject.FindGameObjectWithTag("MissionStartPoint");
		startPoint.SetActive(false);
		var dropPoints=startPoint.transform.GetChild(0).gameObject;
		dropPoints.SetActive(false);
		int missionIndex=0;

		// i walks the button children while missionIndex walks missions. Child 4 shows mission 0
		// and child 8 shows mission 4, so the city needs at least five missions and the prompt at
		// least nine children.
		for(int i=4;i<=8;i++){

			// The title Text sits three levels under the button, and the cash Text is one level
			// below the title.
			_lvlSelectPropmt.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<Text>().text=_gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[missionIndex]._shipMentTitle;
			_lvlSelectPropmt.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Text>().text=_gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[missionIndex]._cashPoints.ToString();

			_lvlSelectPropmt.transform.GetChild(i).GetComponent<MissionButtonScript>().missionkey=_gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[missionIndex]._keyIndex;
			// Runs after missionkey is assigned for this button, so it sees the current mission's
			// key.
			_lvlSelectPropmt.transform.GetChild(i).GetComponent<MissionButtonScript>().LockUnlockMission();

			missionIndex+=1;


		}




	}

	/// <summary>
	/// Toggles the immediate-mode GUI.enabled, which greys out OnGUI controls drawn afterwards; it
	/// does not touch uGUI components.
	/// </summary>
	public void EnableStartButtons(){
		GUI.enabled=true;
	}
	public void DisableStartButtons(){
		GUI.enabled=false;
	}

	/// <summary>
	/// The bonus is the time limit minus the time taken, rounded to a whole number. A limit of 120
	/// with 95.4 taken gives 24.6, returned as 25; finishing over the limit gives a negative value.
	/// </summary>
	public float CalculateTimeBonus(){
		float timeLimit=_gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_gmInstance._currMissionIndex]._timers;
		var timer=FindObjectOfType<TImerScript>();
		float playerCompletionTimeTaken=timer._thetimetaken;
		float timeBonus=Mathf.RoundToInt(timeLimit-playerCompletionTimeTaken);
		return  timeBonus;
	}

	public float trafficViolationPenalty() {
		// Each ticket costs 250, so 3 tickets give 750 and zero tickets give 0.
		float tickets = _gmInstance._trafficTickets;
		float totalViolationCharges = tickets*250;


		return totalViolationCharges;
	}

	public float GoodsDamageCharges(){

		// The charge is the job's cash scaled by GoodsDamage: 1000 cash with 0.2 damage gives 200.
		float healthDown = PlayManager.instance.GoodsDamage;
		float jobCash = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_gmInstance._currMissionIndex]._cashPoints;
		float damageCharges =jobCash*healthDown;

		// A zero charge counts as a clean drop. The first clean drop ever only creates the counter
		// at 0, so the counter first reads 3 on the fourth clean drop.
		if(damageCharges==0){

			if(!PlayerPrefs.HasKey("SecuredDrop")){

				PlayerPrefs.SetInt("SecuredDrop",0);

			}
			else{
				int securedDrops=PlayerPrefs.GetInt("SecuredDrop");
				securedDrops+=1;
				PlayerPrefs.SetInt("SecuredDrop",securedDrops);
				// From 3 on, each clean drop reports again until a report succeeds.
				if(PlayerPrefs.GetInt("SecuredDrop")>=3){
					if(!PlayerPrefs.HasKey("Secured")||PlayerPrefs.GetInt("Secured")==0){
						// The flag is set inside the callback only on success, and only when a
						// user is signed in.
						if(Social.localUser.authenticated){
							Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER",100d,(bool success)=>{
								if(success) PlayerPrefs.SetInt("Secured",1);
							});

						}

					}
				}

			}
		}

		return damageCharges;
	}

	public float JobMoneyBonus(){
		// The job bonus is the mission's full cash value, the same figure GoodsDamageCharges
		// scales.
		float JobCash = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_gmInstance._currMissionIndex]._cashPoints;
		return JobCash;

	}

	public float TDistanceBonus(){

		// A fixed amount, independent of the distance driven.
		return 200;
	}

	public void LevelCompletePannelEnable(){

	}

	public void EnableLoadingPannel(){

		_loadingPannel.SetActive(true);

	}

	public void DisableLoadingPannel(){

		_loadingPannel.SetActive(false);


	}

	/// <summary>
	/// Pausing turns off the car's steering-wheel mode and greys out GUI controls;
	/// ContinuePauseButton reverses both.
	/// </summary>
	public void PausePannel(){
		DisableSteeringCOntrols();

		DisableStartButtons();

	}

	public void ContinuePauseButton(){

		EnableStartButtons();
		GUI.enabled=true;
		// Restores the saved control mode rather than always re-enabling the steering wheel.
		SteeringOrButtons();

	}

	public void SteeringSelect(){

		
		// Saves steering-wheel mode. _swipeInages needs at least four sprites: 1 and 2 are shown
		// in this mode, 0 and 3 in button mode.
		PlayerPrefs.SetInt("con",1);

		_steeringButtons.GetComponent<Image>().sprite=_swipeInages[1];
		_buttonsCOntrols.GetComponent<Image>().sprite=_swipeInages[2];
	

	}

	public void ButtonControl(){

		PlayerPrefs.SetInt("con",0);

		_steeringButtons.GetComponent<Image>().sprite=_swipeInages[0];
		_buttonsCOntrols.GetComponent<Image>().sprite=_swipeInages[3];

	}

	/// <summary>
	/// Both this method and DisableSteeringCOntrols act on the first car controller found, so with
	/// several cars only that one changes.
	/// </summary>
	public void EnableSteeringControls(){
		var carControl=FindObjectOfType<RCCCarControllerV2>();
		carControl.steeringWheelControl=true;

	}
	public void DisableSteeringCOntrols(){

		var carControl=FindObjectOfType<RCCCarControllerV2>();
		carControl.steeringWheelControl=false;
	}

	public void SteeringOrButtons(){

		// A missing key reads as 0, so button mode is the default; values other than 0 and 1
		// change nothing.
		if(PlayerPrefs.GetInt("con")==0){
			DisableSteeringCOntrols();
		
		}
		else if(PlayerPrefs.GetInt("con")==1){

			EnableSteeringControls();

		}
	}

	/// <summary>
	/// Clears every reward counter so the next result screen starts from zero, removes the
	/// delivered load, reactivates the mission trigger and points the camera back at the truck.
	/// </summary>
	public void ContinueLevelCOmplete(){
		var destroyOldTruck=GameObject.FindGameObjectWithTag("loadedTruck");
		_trafficInstance._rewards=0;
		_trafficInstance._earnedRewards=0;
		_goodsDamage._rewards=0;
		_goodsDamage._earnedRewards=0;
		_tymBonusInstance._earnedRewards=0;
		_tymBonusInstance._rewards=0;

		_jbInstance._earnedRewards=0;
		_jbInstance._rewards=0;

		_distInstance._earnedRewards=0;
		_distInstance._rewards=0;

		
		// DestroyImmediate removes the load within this frame rather than at the end of the frame.
		DestroyImmediate(destroyOldTruck);

		// The camera follows the grandparent of the mainTruck-tagged object, not the tagged object
		// itself.
		var customiser=GameObject.FindGameObjectWithTag("mainTruck").transform.parent;
		var customiserBase=customiser.transform.parent;
		GameObject truck =customiserBase.gameObject;

		_currentMissionTriggerPoint.SetActive(true);

		RCCCarCamera carCam=FindObjectOfType<RCCCarCamera>();
		carCam.playerCar=truck.transform;

		StartCoroutine(ContinueButtonLevelCOmpleteRoutine());






	}

	/// <summary>
	/// Removes the finished mission's drop point. At 1.4 s it hides loading, re-enables GUI and
	/// hides the finish screen; at 3.2 s it shows the finish screen again and resets the timer.
	/// </summary>
	public IEnumerator ContinueButtonLevelCOmpleteRoutine(){

		_tymBonusInstance._rewards=0;
		_tymBonusInstance._earnedRewards=0;
		NewDropPoint dropPoint=FindObjectOfType<NewDropPoint>();
		DestroyImmediate(dropPoint.gameObject);

		yield return  new WaitForSeconds(1.4f);
		_loadingPannel.SetActive(false);
		EnableStartButtons();
		_levelCompletePannelFinishScreen.SetActive(false);
		yield return  new WaitForSeconds(1.8f);

		_levelCompletePannelFinishScreen.SetActive(true);
		_tymResetInstance.ResetTImer();




	}

	public void HomeScreen(){
	}


	public  void Drive(){
		StartCoroutine(DriveRoutine());

	}

	/// <summary>
	/// Shows the loading panel, swaps the camera target from the home-screen truck to the drivable
	/// truck's root, then enables GUI 0.18 s after hiding the panel.
	/// </summary>
	public IEnumerator  DriveRoutine(){
		_loadingPannel.SetActive(true);
		_homscrTruck=GameObject.FindGameObjectWithTag("homeScr");
		yield return  new WaitForSeconds(0.12f);
		// Destroyed only after the first wait, so the loading panel is already active by then.
		DestroyImmediate(_homscrTruck);
		RCCCarCamera carCam=FindObjectOfType<RCCCarCamera>();
		var customiser=GameObject.FindGameObjectWithTag("mainTruck").transform.parent;
		var customiserBase=customiser.transform.parent;



		GameObject truck=customiserBase.gameObject;
		carCam.playerCar=truck.transform;

		_loadingPannel.SetActive(false);

		yield return new WaitForSeconds(0.18f);
		EnableStartButtons();




	}
}
