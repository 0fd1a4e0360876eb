/*
 * Runs the UI and session flow of a driving and delivery game across the Home, garage and PlayOne
 * scenes, from one MonoBehaviour that other scripts reach through the static instance. Start
 * restores saved choices from PlayerPrefs, such as the spawn point, truck, tutorial flag, money
 * and purchase flags, and then picks a panel layout. LateUpdate polls the player vehicle every
 * frame for engine state, speed and steering mode, and in PlayOne it runs the mission checks for
 * distance, fines and fuel and the camera-dependent HUD. PanelSettings is the central layout
 * switch: it hides every panel first and then shows one numbered set, so a caller that needs other
 * panels kept visible must re-show them afterwards. Mission data is read from NewGameManager by
 * current city and mission index, and the vehicle in use is found by the Player tag, so
 * PlayerUpdate must run again whenever the active truck changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class PlayManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever PlayManager woke last; most methods here and elsewhere
    /// go through it instead of a direct reference.
    /// </summary>
    public static PlayManager instance;
    public GameObject[] PassangerNum;
    public int PassangerCount;
    public Text MissionRoadText, TravelPassangerText;

    public GameObject PassangerBoardPanel;

    public GameObject[] MissionTrigger;

    public Text InfoTitleText;

    [Separator("UI Settings")]
    public GameObject JobPanel;
    public GameObject TimerPanel, MiniMap, MiniButton, PlayPanel, CompletePanel, PausePanel, ExitPanel, SettingPanel, InfoPanel, StorePanel,
    HomeGarage, GarageMiddlePanel, GoodsPanel, TimeOutPanel, ProfileTopPanel, ProfileBottomPanel, TruckPanel, TrailerPanel, GearBack, GearForward;

    public GameObject GBI, GFI, SettingBack, FinePanel, GoodsInfoPanel;

    public bool cangoreverse;
    public GameObject PassLightOB;
    public Sprite PassLightOn, PassLightOff;

    public GameObject CityMapPanel, LoadingScreen;

    private float seconds = 60f;
    public Slider EffectSlider, MusicSlider;


    public GameObject LeftIn, RightIn;
    public GameObject HeadLight_On_UI, EngineStart_UI, HandBrake_UI;
    public Slider FuelSlider;
    public GameObject SteerOn, TouchOn, AccelerometerOn;

    public GameObject Meter1, Meter2, Meter3, Meter4, Meter5, MinMapObj, MapTransform;

    [Separator("Scene Settings")]
    private RCCCamManager CamManager;
    private RCCCameraOrbit CamOrbit;
    [Separator("Map Settings")]
    public GameObject[] Mission;
    public GameObject[] PickPoints;

    [Separator("PlayerXP Settings")]
    public float xp;
    public float GoodsDamage;

    public float NewDistace;

    public Image PlayerImage;
    public Sprite PlayerGuestImage;
    public Text PlayerNameText, NameText, PriceText, DistaceText, SpeedText, GoldText, SpeedFineText, GoodsFineText, GoodsInfoText;
    public string PlayerName;



    public string[] TruckName;


    /// <summary>
    /// Holds the cargo condition during a job; AcceptMission fills it to its maximum, PanelSettings
    /// case 19 reads it against zero, and GetDamageFine turns its value into a fine or bonus.
    /// </summary>
    public Slider GoodsDamageSlider;
    /// <summary>
    /// Price per truck index, parallel to TruckName and playerTruck; a price of 0 marks a truck as
    /// owned, and CheckTruckPrefs mirrors these values into the Truck0..Truck4 keys.
    /// </summary>
    public int[] TruckPrice;

    public float speed, InCityLimit, OutCityLimit;
    /// <summary>
    /// Player money; the saved value under MyMoney replaces this default as soon as GetGold runs,
    /// and speed fines can take it down to 0 but not below.
    /// </summary>
    public int Gold = 200;
    public float[] speedlimit = { 50f, 50f, 50f, 50f, 80f };
    /// <summary>
    /// Last speed fine charged; GetSpeedFine sets it to 100 or 500 and also prints it on the fine
    /// panel.
    /// </summary>
    public float CurruntFine = 100f;
    //FUEL
    public int fuelTank = 100;

    public GameObject BuyInGarage, PriceTextButton, QualityPanel;
    public Button DriveButton;

    [Separator("Coach Bus Setup")]
    public Boolean CoachBusActive = true;
    /// <summary>
    /// Mirrors the gear button chosen in GearChange: true while the forward icon is visible, false
    /// for reverse.
    /// </summary>
    public Boolean GearUp = true;

    /// <summary>
    /// Written to the Preview key before a scene load: 1 when leaving Home or garage, 0 when
    /// reloading from a play scene.
    /// </summary>
    public int ShowPreview = 1;

    /// <summary>
    /// 1 means the tutorial steps are triggered; it starts at 1 and is replaced by the saved
    /// Tutorial value once that key exists.
    /// </summary>
    public int TutorialOn = 1;

    [Separator("Real Time Settings")]
    public GameObject playerIns;

    public float MapHight_T = 1;
    [Separator("Real Time Settings")]
    public GameObject SpawnPoint;
    public string InCityFine = "Regular speed limit = 50 KMPH\nTotal Fine = 500 $", OutCityFine = "Regular speed limit = 80 KMPH\nTotal Fine = 1000 $";
    /// <summary>
    /// Indexed by the SpawnPoint pref, which CitySelected writes; every index saved there must
    /// exist in this array.
    /// </summary>
    public GameObject[] SpawnPoints;
    /// <summary>
    /// Mission trigger turned back on after a job is finished or declined, so the player can start
    /// another job.
    /// </summary>
    public GameObject currentMissionTrigger;
    /// <summary>
    /// One object per truck, indexed by CurrentTruck; CurrentSelectTruck keeps exactly the selected
    /// one active.
    /// </summary>
    public GameObject[] playerTruck;
    /// <summary>
    /// Indexed by the current city number, not by trailer number.
    /// </summary>
    public GameObject[] PlayerTrailer;
    /// <summary>
    /// Selection indexes for trailer and truck; the Next and Prev methods wrap them around their
    /// array bounds.
    /// </summary>
    public int CurrentTrailer, CurrentTruck;
    public int MissionNum;
    /// <summary>
    /// True while a job is running; it gates fines, fuel, distance readout, goods info and the
    /// quality panel.
    /// </summary>
    public bool MissionActive;
    /// <summary>
    /// True only between PanelSettings(4) and GameContinue, while time is stopped for the pause
    /// menu.
    /// </summary>
    public bool PauseGame;


    /// <summary>
    /// Camera view number read by CheckCamView and StartCameraUI: 6 hides the meters and driver
    /// model, 1 hides the whole HUD.
    /// </summary>
    public int CameraCount;
    public int dropCount;
    /// <summary>
    /// Minimap anchors put back when the map leaves full screen.
    /// </summary>
    private Vector2 MapMin, MapMax;
    /// <summary>
    /// Indicator state: each side flag drives its blinking lights, and turnBothOn marks the hazard
    /// mode set by TurnBothOn.
    /// </summary>
    private bool turnLeftOn, turnRightOn, turnBothOn, EngineStartOn;
    /// <summary>
    /// Remembers whether the info panel is open, because every PanelSettings call hides that panel
    /// before case 11 decides.
    /// </summary>
    private bool InfoPanelON;
    /// <summary>
    /// Latch so the accelerator tutorial step fires only once after the engine first runs; Start
    /// clears it.
    /// </summary>
    private bool AccelActive;
    /// <summary>
    /// Scene mode number copied from the ThisScene pref.
    /// </summary>
    private int ActiveScene;
    /// <summary>
    /// Record that a fine was already charged in the current speeding episode; both are cleared
    /// when speed drops back to 100 or below.
    /// </summary>
    private bool SpeedLimitFifty, SpeedLimitEighty;

    [Separator("Tutorial Settings")]
    public GameObject TutorialPanel, StartTut, AcceleratorTut, TrailerTut, MapTut, NewTut;

    [Separator("Achievements Setup")]
    public bool firstCargoKey;
    public bool FirstSpeedKey;
    public bool FiveKey;
    public bool TenKey;

    public bool TwoCargoKey;
    public bool FiveCargoKey;
    public bool FourCityKey;
    public bool FirstPerchaseKey;
    public bool ThreeNoDamageKey;

    public bool TwoCityCargo;
    public bool SecondSpeedKey;

    [Separator("Job Settings")]
    public Text[] CourierCompany;
    public Text[] CourierName, CourierType, TypeName, CourierDest, CourierTime, CostText;
    public Text CityNameText;
    public string CityName;
    public string[] CurCityName;
    public Image[] TrailerImage;
    public Sprite[] TrailerSprite;

    [Separator("Start Camera Setup")]
    public Transform[] T1;
    public Transform[] T2;
    public Transform[] T3, T4;

    [Separator("Purchase Setup")]
    public GameObject SpacialOfferButton;
    public GameObject SpacialOfferPanel;
    public Text SpacialOfferTimer;

    public GameObject unclockTrucksButton, unclockJobsButton;
    public Button unclockJobsButton2, unclockTrucksButton2, unclockTrucksButton3;

    public GameObject NoCoinPromptPanel, IAPSuccesPrompt;

    public bool AdAvailable;
    /// <summary>
    /// Steering-wheel control is wanted; LateUpdate turns the wheel on only while this is true and
    /// the pause panel is hidden.
    /// </summary>
    public bool SteeringGet;

    private float timetaken;
    private float minutes;
    private GameObject Driver;

    /// <summary>
    /// Runs before any Start, so other scripts can use instance from their own Start; the gear
    /// state is reset to forward.
    /// </summary>
    private void Awake()
    {
        instance = this;
        GearUp = true;
    }

    /// <summary>
    /// Restores saved state and builds the opening layout for the current scene, then places the
    /// player and fills the job list. The order matters: the panels must be laid out before the
    /// truck is selected, and the player must be found before spawning and JobStatus.
    /// </summary>
    void Start()
    {
        // Shows or hides the purchase buttons for this scene and creates the purchase keys with 0
        // when they are missing.
        SpacialPurchaseCheck();

        ExitPanel.SetActive(false);
        LoadingScreen.SetActive(false);

        // Makes the hand-brake object active but with its image hidden; HandBreackButton uses that
        // image state as the brake flag, so this starts the brake released.
        if (!HandBrake_UI.activeInHierarchy)
        {
            HandBrake_UI.SetActive(true);
            HandBrake_UI.GetComponent<Image>().enabled = false;
        }
        // A missing ThisScene key is created as 0, the garage layout mode.
        if (!PlayerPrefs.HasKey("ThisScene"))
        {
            ActiveScene = 0;
            PlayerPrefs.SetInt("ThisScene", ActiveScene);
        }
        else
        {
            ActiveScene = PlayerPrefs.GetInt("ThisScene");
        }
        // A missing SpawnPoint key starts at index 0; otherwise the saved index picks the spawn
        // object.
        if (!PlayerPrefs.HasKey("SpawnPoint"))
        {
            SpawnPoint = SpawnPoints[0];
            PlayerPrefs.SetInt("SpawnPoint", 0);
        }
        else
        {
            int spawnNum = PlayerPrefs.GetInt("SpawnPoint");
            SpawnPoint = SpawnPoints[spawnNum];
        }
        // Lays out panels from the saved mode: 1 gives the driving HUD, 2 the profile view,
        // anything else the garage.
        if (ActiveScene == 1)
        {
            PanelSettings(1);
        }
        else if (ActiveScene == 2)
        {
            PanelSettings(16);
        }
        else
        {
            PanelSettings(0);
        }
        // Each PanelSettings call first hides every panel, so this scene-name choice replaces the
        // layout chosen just above.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            PanelSettings(16);
        }
        else if (SceneManager.GetActiveScene().name == "garage")
        {
            PanelSettings(0);
        }
        else
        {
            PanelSettings(1);
        }

        // The saved truck index falls back to 0 and is saved when missing; it must still fit
        // playerTruck.
        if (!PlayerPrefs.HasKey("ThisTruck"))
        {
            CurrentTruck = 0;
            PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
            CurrentTruck = PlayerPrefs.GetInt("ThisTruck");
        }
        else
        {
            CurrentTruck = PlayerPrefs.GetInt("ThisTruck");
        }

        // First run stores the default tutorial flag; later runs take the saved one.
        if (!PlayerPrefs.HasKey("Tutorial"))
        {

            PlayerPrefs.SetInt("Tutorial", TutorialOn);
        }
        else
        {
            TutorialOn = PlayerPrefs.GetInt("Tutorial");
        }


        // Needed before CurrentSelectTruck and PlayerUpdate, which both work on the tagged
        // vehicle.
        playerIns = GameObject.FindGameObjectWithTag("Player");
        CurrentSelectTruck();
        GetMapTartget();
        GameContinue();
        PlayerUpdate();
        GetPlayerProfile();

        if (SceneManager.GetActiveScene().name == "garage")
        {
        }
        else if (SceneManager.GetActiveScene().name == "Home")
        {
            // In Home the displayed name comes from the name key, replacing the one
            // GetPlayerProfile set from PlayerName.
            PlayerName = PlayerPrefs.GetString("name");
            PlayerNameText.text = PlayerName;
        }

        AccelActive = false;
        // In PlayOne every pick point and its minimap icon is shown, and the vehicle is moved to
        // the saved spawn point.
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PickPointActive(0, 1);
            int PSpawn = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[PSpawn].transform.position;
            playerIns.transform.rotation = SpawnPoints[PSpawn].transform.rotation;
        }

        // Clears the speeding record so the first overspeed of the session is charged.
        SpeedLimitFifty = false;
        SpeedLimitEighty = false;

        // JobStatus reads the current city's missions from NewGameManager, which must already be
        // set up.
        JobStatus();
    }
    /// <summary>
    /// Per-frame polling after the vehicle has moved: engine icon, tutorial trigger, truck price
    /// panel, speed, steering mode, mission checks and camera HUD.
    /// </summary>
    void LateUpdate()
    {
        // The engine flag is read only in PlayOne; in other scenes it keeps its last value.
        if (SceneManager.GetActiveScene().name == "PlayOne" && playerIns != null)
        {
            EngineStartOn = playerIns.GetComponent<RCCCarControllerV2>().engineRunning;
        }
        // While the engine runs the engine icon is shown, except under the pause panel.
        if (EngineStartOn)
        {
            if (PausePanel.activeInHierarchy)
            {
                EngineStart_UI.GetComponent<Image>().enabled = false;
            }
            else
            {
                EngineStart_UI.SetActive(true);
                EngineStart_UI.GetComponent<Image>().enabled = true;
            }
            // The accelerator tutorial step is requested once, guarded by AccelActive.
            if (TutorialOn == 1 && !AccelActive)
            {
                AccelActive = true;
                TutorialSetting(2);
            }
        }
        else
        {
            EngineStart_UI.GetComponent<Image>().enabled = false;
        }
        // Prices and buy buttons are refreshed every frame while the truck panel is open.
        if (TruckPanel.activeInHierarchy)
        {
            CheckTruckPrice();
        }


        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (playerIns != null)
            {
                speed = playerIns.GetComponent<RCCCarControllerV2>().speed;
            }

            // Steering-wheel input is allowed only when the wheel is the chosen control and the
            // game is not paused.
            if (SteeringGet)
            {
                if (!PausePanel.activeInHierarchy)
                {
                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
                }
                else
                {
                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                }
            }
            else
            {
                playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            }

            // Fines, distance, fuel and the camera-dependent HUD are updated only in PlayOne.
            CheckMissionStatus();
            CheckCamView();
        }
    }

    /// <summary>
    /// Flips the reverse flag on each call.
    /// </summary>
    public void getDirection()
    {
        cangoreverse = !cangoreverse;
    }

    /// <summary>
    /// Applies the saved control scheme: 1 is steering wheel, 2 touch buttons, 3 accelerometer. The
    /// matching icon is shown, and in PlayOne the vehicle's steering mode and SteeringGet are set
    /// to match.
    /// </summary>
    public void CheckControls()
    {
        if (PlayerPrefs.HasKey("ControlsSet"))
        {
            int conNum = PlayerPrefs.GetInt("ControlsSet");
            if (conNum == 1)
            {
                SteerOn.SetActive(true);
                TouchOn.SetActive(false);
                AccelerometerOn.SetActive(false);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
                    playerIns.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;

                    SteeringGet = true;
                }
            }
            else if (conNum == 2)
            {
                SteerOn.SetActive(false);
                TouchOn.SetActive(true);
                AccelerometerOn.SetActive(false);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {

                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                    playerIns.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;

                    SteeringGet = false;
                }
            }
            else if (conNum == 3)
            {
                SteerOn.SetActive(false);
                TouchOn.SetActive(false);
                AccelerometerOn.SetActive(true);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;

                    playerIns.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                    SteeringGet = false;
                }
            }
        }
        else
        {
            // A missing key is saved as 2, touch, but the icons and vehicle are not changed on
            // this call; the next call applies it.
            PlayerPrefs.SetInt("ControlsSet", 2);
        }
    }

    public void showMyAchievement()
    {

    }

    /// <summary>
    /// Deletes every saved key, including money, truck prices, controls and purchase flags; the
    /// next Start recreates the defaults.
    /// </summary>
    public void ResetSaveData()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Data Reset Done");
    }
    public void MoreGames(string AppLink)
    {
        Application.OpenURL(AppLink);
    }
    /// <summary>
    /// Makes the main camera clear to plain black instead of its sky.
    /// </summary>
    public void SceneOne()
    {
        Camera.main.clearFlags = CameraClearFlags.SolidColor;
        Camera.main.backgroundColor = Color.black;
    }
    /// <summary>
    /// Marks mode 1 and loads build index 1 behind the loading screen; coming from Home or garage,
    /// the preview flag is saved as 1.
    /// </summary>
    public void SceneTwo()
    {
        PlayerPrefs.SetInt("ThisScene", 1);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        LoadingScreen.SetActive(true);
        StartCoroutine("LoadingImage");
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            instance.ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        // Loads synchronously by build index, so the order of scenes in the build settings decides
        // what opens.
        SceneManager.LoadScene(1);

    }
    /// <summary>
    /// Shows an ad, then reloads build index 2 with mode 2; leaving a play scene also ends the
    /// current job and saves preview 0.
    /// </summary>
    public void PauseRetry()
    {
        chart_Ads.chart_AdsInstance.ShowAds();
        PlayerPrefs.SetInt("ThisScene", 2);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            MissionActive = false;
        }
        LoadingScreen.SetActive(true);
        StartCoroutine("LoadingImage");
        // Preview is 1 when coming from the menus and 0 when reloading from gameplay.
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            instance.ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        else
        {
            instance.ShowPreview = 0;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Same steps as PauseRetry without the ad.
    /// </summary>
    public void SceneThree()
    {
        PlayerPrefs.SetInt("ThisScene", 2);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            MissionActive = false;
        }
        LoadingScreen.SetActive(true);
        StartCoroutine("LoadingImage");
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            instance.ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        else
        {
            instance.ShowPreview = 0;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        SceneManager.LoadScene(2);
    }
    /// <summary>
    /// Animates the loading screen's first three children as steps: all hidden, then one, two and
    /// three shown, over 1, 1, 2 and 1 seconds. The loading screen needs at least three children.
    /// </summary>
    IEnumerator LoadingImage()
    {
        LoadingScreen.transform.GetChild(0).gameObject.SetActive(false);
        LoadingScreen.transform.GetChild(1).gameObject.SetActive(false);
        LoadingScreen.transform.GetChild(2).gameObject.SetActive(false);
        // These waits use scaled time, so they stall while Time.timeScale is 0.
        yield return new WaitForSeconds(1);
        LoadingScreen.transform.GetChild(0).gameObject.SetActive(true);
        LoadingScreen.transform.GetChild(1).gameObject.SetActive(false);
        LoadingScreen.transform.GetChild(2).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        LoadingScreen.transform.GetChild(0).gameObject.SetActive(true);
        LoadingScreen.transform.GetChild(1).gameObject.SetActive(true);
        LoadingScreen.transform.GetChild(2).gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        LoadingScreen.transform.GetChild(0).gameObject.SetActive(true);
        LoadingScreen.transform.GetChild(1).gameObject.SetActive(true);
        LoadingScreen.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        // Starts a fresh copy of itself, so the five-second cycle repeats while this component
        // keeps running coroutines.
        StartCoroutine("LoadingImage");
    }
    /// <summary>
    /// Starts a new run through the same path as SceneTwo.
    /// </summary>
    public void Retry()
    {
        SceneTwo();
    }

    /// <summary>
    /// Returns to driving after a finished job: hides the quality panel, restores the minimap,
    /// re-enables the mission trigger and releases the vehicle. It then drops the trailer, shows
    /// all pick points, switches the camera back and turns the mission triggers on again.
    /// </summary>
    public void MissionContinue()
    {
        UIAnimation.instance.CompleteToGame();

        QualityPanel.SetActive(false);


        MiniMap.SetActive(true);
        MiniButton.SetActive(true);
        // The trigger must be active again so another job can be picked up.
        instance.currentMissionTrigger.SetActive(true);
        instance.PlayerHoltGo();
        // Moves the selected truck to where the old player was and hides the city's trailer.
        TrailerUnload();
        if (TutorialOn == 1)
        {
            TutorialSetting(5);
        }
        // done is 1, so every pick point is shown rather than a single one.
        PickPointActive(0, 1);
        // GetGoodsInfo toggles the goods panel, so its result depends on whether the panel was
        // already open.
        GetGoodsInfo();
        playerIns.GetComponent<ManagerOnTruck>().PassangerViewShow = false;
        playerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
        // Leaves the passenger view flags cleared before switching the camera.
        FindObjectOfType<RCCCamManager>().PassangerCamera();

        // Only has an effect in coach-bus mode.
        MissionSelectActive(true);


    }

    /// <summary>
    /// Shows the job-complete screen, hides the minimap, drops the trailer outside coach-bus mode
    /// and blocks the accept button. It then updates the saved drop counters.
    /// </summary>
    public void MissionUiTrigger()
    {
        UIAnimation.instance.CompleteJob();
        MiniMap.SetActive(false);
        MiniButton.SetActive(false);
        if (!CoachBusActive)
        {
            playerIns.GetComponent<TrailerManager>().TrailerOff();
        }
        // Keeps a new job from being accepted while the completion screen is up.
        NewAcceptButtonScript.instance.ThisButton.interactable = false;

        // On the first drop the counters only create their keys with 0. Later calls save the
        // value plus one and keep it in dropCount. The second block overwrites the first result.
        if (!PlayerPrefs.HasKey("DropCount"))
        {

            PlayerPrefs.SetInt("DropCount", 0);
        }
        else
        {

            dropCount = PlayerPrefs.GetInt("DropCount") + 1;
            PlayerPrefs.SetInt("DropCount", dropCount);
        }
        if (!PlayerPrefs.HasKey("DropCountCity"))
        {

            PlayerPrefs.SetInt("DropCountCity", 0);
        }
        else
        {

            dropCount = PlayerPrefs.GetInt("DropCountCity") + 1;
            PlayerPrefs.SetInt("DropCountCity", dropCount);
        }
    }

    /// <summary>
    /// Puts the vehicle back at the saved spawn point.
    /// </summary>
    public void RetryTransform()
    {
        SpawnOnStart();
    }
    /// <summary>
    /// Resumes time and clears the paused flag; every route out of a pause or menu calls it.
    /// </summary>
    public void GameContinue()
    {
        Time.timeScale = 1;
        PauseGame = false;
    }
    /// <summary>
    /// Shows an ad, resumes time, saves mode 0 and plays the fade backwards before loading the Home
    /// build index 0 asynchronously behind the loading screen.
    /// </summary>
    public void HomeCall()
    {
        chart_Ads.chart_AdsInstance.ShowAds();
        GameContinue();
        PlayerPrefs.SetInt("ThisScene", 0);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");

        // The fade runs backwards while the next scene loads.
        UIAnimation.instance.FadePanel.DOPlayBackwards();


        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
        }

        if (ActiveScene == 1 && TutorialOn == 0)
        {
            TutorialSetting(6);
        }

        LoadingScreen.SetActive(true);
        StartCoroutine("LoadingImage");
        // Build index 0 is loaded asynchronously, so this frame's code still finishes first.
        SceneManager.LoadSceneAsync(0);
    }
    /// <summary>
    /// Same path to build index 0 as HomeCall, without the ad.
    /// </summary>
    public void Levelcomp_HomeCall()
    {
        GameContinue();
        PlayerPrefs.SetInt("ThisScene", 0);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");

        UIAnimation.instance.FadePanel.DOPlayBackwards();


        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
        }

        if (ActiveScene == 1 && TutorialOn == 0)
        {
            TutorialSetting(6);
        }

        LoadingScreen.SetActive(true);
        StartCoroutine("LoadingImage");
        SceneManager.LoadSceneAsync(0);
    }

    /// <summary>
    /// Saves the ChartBoostOn flag as 1, then quits the application.
    /// </summary>
    public void QuitGame()
    {
        PlayerPrefs.SetInt("ChartBoostOn", 1);
        Application.Quit();
    }
    public void Gamelink()
    {
    }
    /// <summary>
    /// Closes the exit prompt and replays the UIAnimation transition for the current screenNum,
    /// then hides the setting fade, restores the steering wheel when it is the saved control, and
    /// resumes time.
    /// </summary>
    public void ExitToGame()
    {
        ExitPanel.SetActive(false);
        UIAnimation.instance.DoReset();
        // screenNum 0 and 2 both go store to garage, 1 goes garage to store, 3 to the city map, 4
        // to the job page and 5 to the completion screen; other values run no transition.
        if (UIAnimation.instance.screenNum == 0)
        {
            UIAnimation.instance.StoreToGarage();
        }
        else if (UIAnimation.instance.screenNum == 1)
        {
            UIAnimation.instance.GarageToStore();
        }
        else if (UIAnimation.instance.screenNum == 2)
        {
            UIAnimation.instance.StoreToGarage();
        }
        else if (UIAnimation.instance.screenNum == 3)
        {
            UIAnimation.instance.GarageToCityMap();
        }
        else if (UIAnimation.instance.screenNum == 4)
        {
            UIAnimation.instance.GameToJobPage();
        }
        else if (UIAnimation.instance.screenNum == 5)
        {
            UIAnimation.instance.CompleteJob();
        }
        UIAnimation.instance.FadeSettingPanel.gameObject.SetActive(false);
        UIAnimation.instance.FadeSettingPanel.DOPlayBackwards();
        // SteeringGet is restored only in PlayOne and only for control scheme 1.
        if (SceneManager.GetActiveScene().name == "PlayOne" && PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            SteeringGet = true;
        }
        GameContinue();
    }

    void SaveDataCheck()
    {
        if (!PlayerPrefs.HasKey("MyMoney"))
        {
        }

        if (!PlayerPrefs.HasKey("Tutorial"))
        {
        }


        for (int i = 0; i < TruckPrice.Length; i++)
        {
            string TruckKey = string.Empty;
            if (i == 0)
            {
                TruckKey = "Truck0";
            }
            else if (i == 1)
            {
                TruckKey = "Truck1";
            }
            else if (i == 2)
            {
                TruckKey = "Truck2";
            }
            else if (i == 3)
            {
                TruckKey = "Truck3";
            }
            if (!PlayerPrefs.HasKey(TruckKey))
            {
            }
        }
    }

    /// <summary>
    /// Shows the saved PlayerName, or Guest when none is saved, then loads money.
    /// </summary>
    void GetPlayerProfile()
    {
        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            PlayerName = "Guest";
            PlayerNameText.text = PlayerName;
        }
        else
        {
            PlayerName = PlayerPrefs.GetString("PlayerName");
            PlayerNameText.text = PlayerName;
        }
        GetGold();
    }
    /// <summary>
    /// Reads money from MyMoney into Gold and the money text; a missing key is first saved as 200.
    /// </summary>
    public void GetGold()
    {
        if (!PlayerPrefs.HasKey("MyMoney"))
        {
            Gold = 200;
            PlayerPrefs.SetInt("MyMoney", Gold);
            Gold = PlayerPrefs.GetInt("MyMoney");
            GoldText.text = Gold.ToString();
        }
        else
        {
            Gold = PlayerPrefs.GetInt("MyMoney");
            GoldText.text = Gold.ToString();
        }
    }
    /// <summary>
    /// Adds to money, saves it, and then reloads it through GetGold so the field, the pref and the
    /// text match. Example: Gold 200 plus 150 saves 350.
    /// </summary>
    public void GetMoreGold(int money)
    {
        Gold += money;
        PlayerPrefs.SetInt("MyMoney", Gold);
        GetGold();
    }
    /// <summary>
    /// Saves the current Gold and shows it, without reading the pref back.
    /// </summary>
    public void SetGold()
    {
        PlayerPrefs.SetInt("MyMoney", Gold);
        GoldText.text = Gold.ToString();
    }

    /// <summary>
    /// Refreshes the name, price and buy controls for the selected truck from saved prices. Driving
    /// is enabled when the price is 0, when the ad-remove purchase is set and the truck is named
    /// bus5, or when all trucks are unlocked.
    /// </summary>
    void CheckTruckPrice()
    {
        if (TruckPanel.activeInHierarchy)
        {
            GetGold();
            // Loads saved prices over TruckPrice, so a truck bought in an earlier session reads as
            // 0.
            CheckTruckPrefs(false);

            NameText.text = TruckName[CurrentTruck];
            PriceText.text = "$ " + TruckPrice[CurrentTruck].ToString();
            // A non-zero price means not owned: the buy button shows and driving is disabled.
            if (TruckPrice[CurrentTruck] != 0)
            {
                BuyInGarage.SetActive(true);
                PriceTextButton.SetActive(true);
                DriveButton.interactable = false;
            }
            else
            {
                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;
            }
            // These later checks run after the price check and override it when they apply.
            if (PlayerPrefs.GetInt("AdRemove") == 1)
            {
                if (TruckName[CurrentTruck] == "bus5")
                {
                    BuyInGarage.SetActive(false);
                    PriceTextButton.SetActive(false);
                    DriveButton.interactable = true;
                }
            }
            if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
            {
                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;
            }
        }
    }
    /// <summary>
    /// Buys the selected truck when money covers its price; otherwise the no-coins prompt opens.
    /// Example: Gold 500 and price 300 leave Gold 200 and price 0.
    /// </summary>
    public void BuyTruck()
    {
        if (Gold >= TruckPrice[CurrentTruck])
        {
            Gold = Gold - (TruckPrice[CurrentTruck]);
            // Price 0 is the owned marker that CheckTruckPrice and the saved keys rely on.
            TruckPrice[CurrentTruck] = 0;
            SetGold();
            // Saves every price, including the new 0, under its Truck key.
            CheckTruckPrefs(true);
        }
        else
        {
            NoCoinPromptPanel.SetActive(true);
        }
    }

    /// <summary>
    /// With true it writes each TruckPrice entry to its Truck key. With false it creates missing
    /// keys from the current prices and otherwise loads the saved price into the array. Keys exist
    /// for indexes 0 through 4.
    /// </summary>
    void CheckTruckPrefs(bool CheckOn)
    {
        if (CheckOn)
        {
            // Both branches of the key check write the price, so on this path the saved value
            // always matches the array.
            for (int i = 0; i < TruckPrice.Length; i++)
            {
                string TruckKey = "";
                if (i == 0)
                {
                    TruckKey = "Truck0";
                }
                else if (i == 1)
                {
                    TruckKey = "Truck1";
                }
                else if (i == 2)
                {
                    TruckKey = "Truck2";
                }
                else if (i == 3)
                {
                    TruckKey = "Truck3";
                }
                else if (i == 4)
                {
                    TruckKey = "Truck4";
                }
                if (!PlayerPrefs.HasKey(TruckKey))
                {
                    PlayerPrefs.SetInt(TruckKey, TruckPrice[i]);
                }
                else
                {
                    PlayerPrefs.SetInt(TruckKey, TruckPrice[i]);
                }
            }
        }
        else
        {
            // The read path keeps an owned truck at 0, because the saved 0 replaces the price set
            // in the inspector.
            for (int i = 0; i < TruckPrice.Length; i++)
            {
                string TruckKey = string.Empty;
                if (i == 0)
                {
                    TruckKey = "Truck0";
                }
                else if (i == 1)
                {
                    TruckKey = "Truck1";
                }
                else if (i == 2)
                {
                    TruckKey = "Truck2";
                }
                else if (i == 3)
                {
                    TruckKey = "Truck3";
                }
                else if (i == 4)
                {
                    TruckKey = "Truck4";
                }
                if (!PlayerPrefs.HasKey(TruckKey))
                {
                    PlayerPrefs.SetInt(TruckKey, TruckPrice[i]);
                }
                else
                {
                    // The saved price wins over the array value.
                    TruckPrice[i] = PlayerPrefs.GetInt(TruckKey);
                }
            }
        }
    }



    /// <summary>
    /// In PlayOne the minimap follows the tagged player object.
    /// </summary>
    public void GetMapTartget()
    {

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            bl_MiniMap.instance.m_Target = GameObject.FindGameObjectWithTag("Player");
        }
    }
    /// <summary>
    /// Hands the vehicle choice to RCCCarChange.
    /// </summary>
    public void PlayGame()
    {
        RCCCarChange.instance.SelectClick();
    }
    /// <summary>
    /// In PlayOne, centres the minimap's anchors while full screen and puts back MapMin and MapMax
    /// otherwise.
    /// </summary>
    public void MapClick()
    {
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (bl_MiniMap.isFullScreen)
            {
                MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            }
            else
            {
                MiniMap.GetComponent<RectTransform>().anchorMin = MapMin;
                MiniMap.GetComponent<RectTransform>().anchorMax = MapMax;
            }
        }
    }

    /// <summary>
    /// Toggles between the forward and reverse gear icons, using which icon is visible as the
    /// current gear, and records the result in GearUp.
    /// </summary>
    public void GearChange()
    {
        if (GFI.activeInHierarchy)
        {
            GBI.SetActive(true);
            GFI.SetActive(false);
            instance.GearUp = false;
        }
        else
        {
            GBI.SetActive(false);
            GFI.SetActive(true);
            instance.GearUp = true;
        }
    }

    /// <summary>
    /// Closes the job page and resumes play: time back to 1, vehicle released and steering restored
    /// for scheme 1. When the job panel was open the minimap returns and the mission trigger comes
    /// back after ten seconds.
    /// </summary>
    public void DeclineMission()
    {
        Time.timeScale = 1f;
        PlayerHoltGo();
        if (JobPanel.gameObject.activeInHierarchy)
        {
            MiniMap.SetActive(true);
            MiniButton.SetActive(true);
            // The delay gives the player time to leave the trigger before it can offer the job
            // again.
            StartCoroutine(MissionTriggerActive());
        }

        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            SteeringGet = true;
        }
        UIAnimation.instance.JobPageToGame();
    }

    /// <summary>
    /// Waits ten seconds of scaled time, then re-enables the current mission trigger.
    /// </summary>
    IEnumerator MissionTriggerActive()
    {
        yield return new WaitForSeconds(10);
        currentMissionTrigger.SetActive(true);
        StopCoroutine(MissionTriggerActive());
    }

    /// <summary>
    /// Starts a job: asks for the tutorial step, fills the cargo condition slider, shows the
    /// quality panel, swaps the job page for the driving HUD and attaches the mission's trailer.
    /// </summary>
    public void AcceptMission()
    {
        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            SteeringGet = true;
        }
        TutorialSetting(3);
        GoodsDamageSlider.maxValue = 100;
        // A larger truck index gives more damage headroom. Example: truck 2 gives a maximum of 150
        // + 2 * 20 = 190, and the slider starts full at 190.
        GoodsDamageSlider.maxValue = 150 + CurrentTruck * 20;
        GoodsDamageSlider.value = GoodsDamageSlider.maxValue;
        QualityPanel.SetActive(true);
        if (JobPanel.gameObject.activeInHierarchy)
        {
            JobPanel.SetActive(false);
            MiniMap.SetActive(true);
            MiniButton.SetActive(true);
            PlayPanel.SetActive(true);
            MinMapObj.SetActive(true);
        }
        // The trailer comes from the current city and mission set in NewGameManager.
        ActiveOnMissionTrailer();
        UIAnimation.instance.JobPageToGame();
    }

    /// <summary>
    /// Opens the job page from driving: steering-wheel input stops and the minimap hides, unless
    /// the job panel is already open.
    /// </summary>
    public void MissionPanelActivate()
    {
        SteeringGet = false;
        if (!JobPanel.gameObject.activeInHierarchy)
        {
            MiniMap.SetActive(false);
            MiniButton.SetActive(false);
            UIAnimation.instance.GameToJobPage();
        }
    }
    /// <summary>
    /// Looks up the trailer number of the current mission and gives that trailer to the current
    /// city's trailer object; in coach-bus mode nothing is attached.
    /// </summary>
    void ActiveOnMissionTrailer()
    {
        int CityIndex = NewGameManager.instance._currentCityNo;
        int MissionIndex = NewGameManager.instance._currMissionIndex;
        int TrailerNum = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[MissionIndex]._trailerIndex;
        if (!CoachBusActive)
        {
            PlayerTrailer[CityIndex].GetComponent<TrailerManager>().GetTrailer(TrailerNum);
        }
    }

    #region Tutorial
    /// <summary>
    /// Every call, whatever num is, hides the tutorial panel and each tutorial step object.
    /// </summary>
    public void TutorialSetting(int num)
    {
        TutorialPanel.SetActive(false);
        StartTut.SetActive(false);
        AcceleratorTut.SetActive(false);
        TrailerTut.SetActive(false);
        MapTut.SetActive(false);
        NewTut.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Central layout switch. It first hides every panel and shows SettingBack, then shows one
    /// numbered set. Cases 3, 12, 17 and 25, and numbers not listed, leave everything hidden.
    /// Several cases also change Time.timeScale, so callers rely on it for pausing and resuming.
    /// </summary>
    public void PanelSettings(int Num)
    {
        PlayPanel.SetActive(false);
        TimerPanel.SetActive(false);
        MiniMap.SetActive(false);
        MiniButton.SetActive(false);
        GoodsPanel.SetActive(false);
        TimeOutPanel.SetActive(false);
        PausePanel.SetActive(false);
        SettingPanel.SetActive(false);
        InfoPanel.SetActive(false);
        StorePanel.SetActive(false);
        CompletePanel.SetActive(false);
        HomeGarage.SetActive(false);
        GarageMiddlePanel.SetActive(false);
        JobPanel.SetActive(false);
        ProfileTopPanel.SetActive(false);
        ProfileBottomPanel.SetActive(false);
        FinePanel.SetActive(false);
        GoodsInfoPanel.SetActive(false);
        CityMapPanel.SetActive(false);
        LoadingScreen.SetActive(false);
        MinMapObj.SetActive(false);
        SettingBack.SetActive(true);
        TruckPanel.SetActive(false);
        TrailerPanel.SetActive(false);
        // 0 is the garage, 1 the driving HUD, 4 pause, 6 and 20 time out, 7 and 19 goods, 11 info
        // toggle, 13 to 15 control schemes, 16 profile, 22 refuel, 23 extra time, 24 city map and
        // 26 the loading screen.
        switch (Num)
        {
            case 0:
                HomeGarage.SetActive(true);
                GarageMiddlePanel.SetActive(true);
                ProfileTopPanel.SetActive(true);
                ProfileBottomPanel.SetActive(true);
                break;
            case 1:

                // The quality panel shows in driving layouts only while a job is active.
                if (TutorialOn == 1)
                {
                    TutorialSetting(1);
                }
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }
                MinMapObj.SetActive(true);
                PlayPanel.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                MiniButton.SetActive(true);
                break;
            // These cases only clear the screen.
            case 3:
                break;
            case 4:
                // Stops time for the pause menu; GameContinue undoes it.
                Time.timeScale = 0;
                PauseGame = true;
                SettingPanel.SetActive(true);
                SettingBack.SetActive(false);
                PausePanel.SetActive(true);
                break;
            case 5:
                SettingPanel.SetActive(true);
                break;
            case 6:
                Time.timeScale = 0;
                TimeOutPanel.SetActive(true);
                break;
            case 7:
                Time.timeScale = 0;
                GoodsPanel.SetActive(true);
                break;
            case 8:
                UIAnimation.instance.CompleteJob();
                break;
            case 9:
                JobPanel.SetActive(true);
                break;
            case 10:
                StorePanel.SetActive(true);
                break;
            case 11:
                // The reset above always hides InfoPanel, so InfoPanelON is what makes repeated
                // calls open and close it.
                if (!InfoPanelON)
                {
                    InfoPanelON = true;
                    InfoPanel.SetActive(true);
                }
                else
                {
                    InfoPanelON = false;
                    InfoPanel.SetActive(false);
                }
                GarageMiddlePanel.SetActive(true);
                HomeGarage.SetActive(true);
                ProfileTopPanel.SetActive(true);
                ProfileBottomPanel.SetActive(true);
                break;
            case 12:
                break;
            case 13:
                // Saves the scheme that CheckControls will apply on later loads.
                PlayerPrefs.SetInt("ControlsSet", 1);
                SettingPanel.SetActive(true);
                // While paused the pause panel stays up and SettingBack stays hidden; otherwise
                // the settings-back layout is used.
                if (PauseGame)
                {
                    SettingBack.SetActive(false);
                    PausePanel.SetActive(true);
                }
                else
                {
                    SettingBack.SetActive(true);
                    PausePanel.SetActive(false);
                }
                SteerOn.SetActive(true);
                TouchOn.SetActive(false);
                AccelerometerOn.SetActive(false);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
                    SteeringGet = true;
                }
                break;
            case 14:
                PlayerPrefs.SetInt("ControlsSet", 2);
                SettingPanel.SetActive(true);
                if (PauseGame)
                {
                    SettingBack.SetActive(false);
                    PausePanel.SetActive(true);
                }
                else
                {
                    SettingBack.SetActive(true);
                    PausePanel.SetActive(false);
                }
                SteerOn.SetActive(false);
                TouchOn.SetActive(true);
                AccelerometerOn.SetActive(false);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {

                    playerIns.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                    playerIns.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;

                }
                SteeringGet = false;
                break;
            case 15:
                PlayerPrefs.SetInt("ControlsSet", 3);
                SettingPanel.SetActive(true);
                if (PauseGame)
                {
                    SettingBack.SetActive(false);
                    PausePanel.SetActive(true);
                }
                else
                {
                    SettingBack.SetActive(true);
                    PausePanel.SetActive(false);
                }
                SteerOn.SetActive(false);
                TouchOn.SetActive(false);
                AccelerometerOn.SetActive(true);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                }
                break;
            // Shows the profile bar; in Home the truck panel is toggled as well.
            case 16:
                ProfileTopPanel.SetActive(true);
                if (SceneManager.GetActiveScene().name == "Home")
                {
                    TruckPanelC();
                }
                break;
            case 17:
                break;
            case 18:
                SettingPanel.SetActive(true);
                break;
            case 19:
                // During a job with the slider at 0 or below, time stops and steering input ends;
                // with no job, time runs and the quality panel hides.
                if (MissionActive)
                {
                    if (instance.GoodsDamageSlider.value <= 0)
                    {
                        Time.timeScale = 0;
                        SteeringGet = false;
                        QualityPanel.SetActive(true);
                    }
                }
                else
                {
                    Time.timeScale = 1;
                    QualityPanel.SetActive(false);
                }
                GoodsPanel.SetActive(true);
                PlayPanel.SetActive(true);
                MiniMap.SetActive(true);
                MiniButton.SetActive(true);
                MinMapObj.SetActive(true);
                break;
            case 20:
                // During a job time stops on time-out; outside a job it keeps running.
                if (MissionActive)
                {
                    Time.timeScale = 0;
                    QualityPanel.SetActive(true);
                }
                else
                {
                    Time.timeScale = 1;
                    QualityPanel.SetActive(false);
                }
                TimeOutPanel.SetActive(true);
                PlayPanel.SetActive(true);
                MinMapObj.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                MiniButton.SetActive(true);
                break;
            case 21:
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }

                PlayPanel.SetActive(true);
                MinMapObj.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                MiniButton.SetActive(true);
                break;
            case 22:
                Time.timeScale = 1;
                // Refuels by half the slider's range; Unity's Slider clamps to its maximum.
                // Example: maximum 100 and value 70 gives 120, shown as 100.
                float fuelnum = FuelSlider.maxValue / 2;
                FuelSlider.value += fuelnum;
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }

                PlayPanel.SetActive(true);
                MinMapObj.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                MiniButton.SetActive(true);
                break;
            case 23:
                Time.timeScale = 1;
                // Gives a quarter of the mission's timer value back to the timer. Example: a timer
                // of 8 sets minutes to 2.
                float NewtimeSett = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._timers;
                NewtimeSett = NewtimeSett / 4;
                TImerScript.instance.minutes = NewtimeSett;
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }

                PlayPanel.SetActive(true);
                TimerPanel.SetActive(true);

                MinMapObj.SetActive(true);
                MiniMap.SetActive(true);
                MiniButton.SetActive(true);
                break;
            case 24:
                CityMapPanel.SetActive(true);
                break;
            case 25:
                break;
            // Shows only the loading screen.
            case 26:

                LoadingScreen.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// While a job runs the fuel slider rises by the frame's delta time, about one unit per second,
    /// and is held at its maximum once above it.
    /// </summary>
    public void GetFuel()
    {
        if (MissionActive)
        {
            if (instance.FuelSlider.value <= instance.FuelSlider.maxValue)
            {
                instance.FuelSlider.value += Time.deltaTime;
            }
            else
            {
                instance.FuelSlider.value = instance.FuelSlider.maxValue;
            }
        }
    }
    /// <summary>
    /// During a job shows the distance from the player to the mission drop point, converted from
    /// world units; the speed text is updated in every case.
    /// </summary>
    void GetDistance()
    {
        if (MissionActive)
        {
            Transform Position = playerIns.transform;
            Transform MissionPosition = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._dropPoint;
            float DistanceFromPlayer = Vector3.Distance(Position.position, MissionPosition.position);
            NewDistace = DistanceFromPlayer;
            if (DistanceFromPlayer >= 250)
            {
                // 250 units and more show as km at 250 units per km. Example: 1000 units gives 4
                // km.
                NewDistace = (int)DistanceFromPlayer / 250f;
                DistaceText.text = Mathf.Round(NewDistace).ToString() + " km";
            }
            else
            {
                // Below 250 units the distance is shown as metres at 4 metres per unit, the same
                // scale as the km above, so 249 units reads "996 m" and 250 units reads "1 km".
                NewDistace = (int)DistanceFromPlayer * 4f;
                DistaceText.text = Mathf.Round(NewDistace).ToString() + " m";
            }
        }
        else
        {
        }
        // Speed comes from the vehicle reading taken in LateUpdate.
        SpeedText.text = Mathf.Round(speed).ToString() + " Km/h";
    }

    /// <summary>
    /// Fines and fuel apply only during a job; the distance and speed readout runs in both cases.
    /// </summary>
    void CheckMissionStatus()
    {
        if (MissionActive)
        {
            GetSpeedFine();
            GetDistance();
            GetFuel();
        }
        else
        {
            GetDistance();
        }
    }

    /// <summary>
    /// Turns the cargo condition into GoodsDamage as a percentage of the job's cash minus that
    /// cash. Example: cash 1000 and slider 150 give 500; slider 80 gives -200.
    /// </summary>
    public void GetDamageFine()
    {
        float jobCash = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._cashPoints;
        float fine = (GoodsDamageSlider.value * jobCash) / 100;
        // A slider at exactly 100 gives 0.
        fine -= jobCash;
        GoodsDamage = fine;
        // A result of 0 counts one careful delivery under Cautious5; the first such delivery only
        // creates the key with 0.
        if (GoodsDamage == 0)
        {
            if (!PlayerPrefs.HasKey("Cautious5"))
            {
                PlayerPrefs.SetInt("Cautious5", 0);
            }
            else
            {
                PlayerPrefs.SetInt("Cautious5", PlayerPrefs.GetInt("Cautious5") + 1);
            }
        }
    }
    /// <summary>
    /// During a job, charges one fine per speeding episode: 100 for a speed above 100 up to 110,
    /// and 500 above 110. The fine panel stays up until speed drops to 100 or below, which clears
    /// the panel and the speeding flags.
    /// </summary>
    void GetSpeedFine()
    {
        if (MissionActive)
        {
            if (speed > 100 && speed <= 110)
            {
                // While the fine panel is already shown nothing here changes, so moving from the
                // 100 band into the higher band does not charge again.
                if (!FinePanel.activeInHierarchy)
                {
                    // Money is taken only when neither speeding flag is set, which is the first
                    // entry after speed dropped.
                    if (SpeedLimitFifty == false && SpeedLimitEighty == false)
                    {
                        CurruntFine = 100;
                        // Money cannot go below zero. Example: Gold 80 with a 100 fine leaves Gold
                        // 0.
                        if (Gold >= CurruntFine)
                        {
                            Gold -= (int)CurruntFine;
                        }
                        else
                        {
                            Gold = 0;
                        }


                        PlayerPrefs.SetInt("MyMoney", Gold);
                        if (speed > 70)
                        {
                        }
                    }

                    SpeedLimitFifty = true;
                    SpeedLimitEighty = false;
                    FinePanel.SetActive(true);
                    // The panel prints the InCityLimit field, not the 100 threshold used above.
                    SpeedFineText.text = "Regular speed limit = " + InCityLimit + " KMPH\n" + "Total Fine = " + CurruntFine + " $";
                }
            }
            else if (speed > 110)
            {
                if (!FinePanel.activeInHierarchy)
                {

                    if (SpeedLimitEighty == false && SpeedLimitFifty == false)
                    {
                        CurruntFine = 500;
                        if (Gold >= CurruntFine)
                        {
                            Gold -= (int)CurruntFine;
                        }
                        else
                        {
                            Gold = 0;
                        }

                        PlayerPrefs.SetInt("MyMoney", Gold);
                    }
                    SpeedLimitFifty = false;
                    SpeedLimitEighty = true;
                    FinePanel.SetActive(true);
                    SpeedFineText.text = "Regular speed limit = " + OutCityLimit + " KMPH\n" + "Total Fine = " + CurruntFine + " $";
                }
            }
            else
            {
                // Below the threshold the panel closes and the next overspeed is charged again.
                SpeedLimitFifty = false;
                SpeedLimitEighty = false;
                FinePanel.SetActive(false);
                SpeedFineText.text = "No Mission Active Now";
            }
        }

        if (speed >= 100)
        {
        }
    }

    /// <summary>
    /// Toggles the goods info panel and, during a job, fills it with the current mission's
    /// distance, time, type and cities; with no job the panel is hidden.
    /// </summary>
    public void GetGoodsInfo()
    {
        if (!GoodsInfoPanel.activeInHierarchy)
        {
            GoodsInfoPanel.SetActive(true);
        }
        else
        {
            GoodsInfoPanel.SetActive(false);
        }

        // The toggle above runs first, so this branch fills text even when the toggle just closed
        // the panel.
        if (MissionActive)
        {

            if (MissionActive == true)
            {
                int CityIndex = NewGameManager.instance._currentCityNo;
                int MissionIndex = NewGameManager.instance._currMissionIndex;
                string Type = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[MissionIndex].CouriorType;
                string InfoText;
                string CarCity = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[MissionIndex].CouriorCity;

                string ShowDistance = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[MissionIndex].ShowDistance;
                string ShowTime = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[MissionIndex].ShowTime;
                string City = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[MissionIndex].CityName;

                InfoText = "Distance = " + ShowDistance + "\n" + "Time = " + ShowTime + "\n" + Type;
                InfoTitleText.text = City + "-" + CarCity;
                GoodsInfoText.text = InfoText;
            }
        }
        else
        {
            GoodsInfoPanel.SetActive(false);
        }
    }



    /// <summary>
    /// Flips the vehicle's headlights and shows the headlight icon to match.
    /// </summary>
    public void HeadLightON()
    {
        playerIns.GetComponent<RCCCarControllerV2>().headLightsOn = !playerIns.GetComponent<RCCCarControllerV2>().headLightsOn;
        if (playerIns.GetComponent<RCCCarControllerV2>().headLightsOn)
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = true;
        }
        else
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Toggles the left indicator, turns the right and hazard flags off, and starts a blinking
    /// coroutine.
    /// </summary>
    public void TurnLeft()
    {
        turnLeftOn = !turnLeftOn;
        turnRightOn = false;
        turnBothOn = false;
        StartCoroutine("IndecatorOn");
    }
    /// <summary>
    /// Toggles the right indicator, turns the left and hazard flags off, and starts a blinking
    /// coroutine.
    /// </summary>
    public void TurnRight()
    {
        turnRightOn = !turnRightOn;
        turnLeftOn = false;
        turnBothOn = false;
        StartCoroutine("IndecatorOn");
    }
    /// <summary>
    /// Toggles hazard mode and sets both sides to match, so one call turns both on and the next
    /// turns both off.
    /// </summary>
    public void TurnBothOn()
    {
        if (!turnBothOn)
        {
            turnBothOn = !turnBothOn;
            turnLeftOn = true;
            turnRightOn = true;
        }
        else
        {
            turnBothOn = !turnBothOn;
            turnLeftOn = false;
            turnRightOn = false;
        }
        StartCoroutine("IndecatorOn");
    }
    /// <summary>
    /// Picks a branch once, from the flags at start, and blinks the matching lights and icons. Each
    /// cycle is 0.5 seconds on and then 0.5 seconds off, so the flag is checked only after the off
    /// phase.
    /// </summary>
    IEnumerator IndecatorOn()
    {
        // Hazard mode repeats while turnLeftOn stays true.
        if (turnLeftOn && turnRightOn)
        {
            do
            {
                yield return new WaitForSeconds(.5f);
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightLeft)
                {
                    pl.SetActive(true);
                }
                LeftIn.GetComponent<Image>().enabled = true;
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightRight)
                {
                    pl.SetActive(true);
                }
                RightIn.GetComponent<Image>().enabled = true;
                yield return new WaitForSeconds(.5f);
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightLeft)
                {
                    pl.SetActive(false);
                }
                LeftIn.GetComponent<Image>().enabled = false;
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightRight)
                {
                    pl.SetActive(false);
                }
                RightIn.GetComponent<Image>().enabled = false;
            } while (turnLeftOn);
        }
        else if (turnLeftOn && !turnRightOn)
        {
            do
            {
                yield return new WaitForSeconds(.5f);
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightLeft)
                {
                    pl.SetActive(true);
                }
                LeftIn.GetComponent<Image>().enabled = true;
                yield return new WaitForSeconds(.5f);
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightLeft)
                {
                    pl.SetActive(false);
                }
                LeftIn.GetComponent<Image>().enabled = false;
            } while (turnLeftOn);
        }
        else if (turnRightOn && !turnLeftOn)
        {
            do
            {
                yield return new WaitForSeconds(.5f);
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightRight)
                {
                    pl.SetActive(true);
                }
                RightIn.GetComponent<Image>().enabled = true;
                yield return new WaitForSeconds(.5f);
                foreach (GameObject pl in playerIns.GetComponent<LightManager>().LightRight)
                {
                    pl.SetActive(false);
                }
                RightIn.GetComponent<Image>().enabled = false;
            } while (turnRightOn);
        }
    }
    /// <summary>
    /// Saves the chosen city's spawn index; Start and SpawnOnStart use it on the next placement.
    /// </summary>
    public void CitySelected(int num)
    {
        SpawnPoint = SpawnPoints[num];
        PlayerPrefs.SetInt("SpawnPoint", num);
    }
    #region MINIMAP
    /// <summary>
    /// Same anchor switch as MapClick, without the scene check.
    /// </summary>
    public void MiniMapCall()
    {
        if (bl_MiniMap.isFullScreen)
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);

        }
        else
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = MapMin;
            MiniMap.GetComponent<RectTransform>().anchorMax = MapMax;

        }
    }
    #endregion

    #region Player Settings
    /// <summary>
    /// Re-finds the tagged vehicle and, in PlayOne, points the minimap, camera and car-change slot
    /// 0 at it; needed after any truck swap.
    /// </summary>
    public void PlayerUpdate()
    {
        playerIns = GameObject.FindGameObjectWithTag("Player");

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            bl_MiniMap.instance.m_Target = playerIns;
            RCCCarCamera.instance.playerCar = playerIns.transform;
            RCCCarChange.instance.vehicles[0] = playerIns.GetComponent<RCCCarControllerV2>();
        }
    }
    /// <summary>
    /// Sets the vehicle's Rigidbody to kinematic, so physics stops moving it.
    /// </summary>
    public void PlayerHolt()
    {
        instance.playerIns.GetComponent<Rigidbody>().isKinematic = true;
    }
    /// <summary>
    /// Gives the vehicle back to physics.
    /// </summary>
    public void PlayerHoltGo()
    {
        instance.playerIns.GetComponent<Rigidbody>().isKinematic = false;
    }
    /// <summary>
    /// Uses the brake icon's visibility as the brake state; each call flips it.
    /// </summary>
    public void HandBreackButton()
    {
        if (!HandBrake_UI.GetComponent<Image>().enabled)
        {
            HandBrake_UI.GetComponent<Image>().enabled = true;
            // Freezes position but not rotation, which holds the vehicle in place.
            playerIns.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
        }
        else
        {
            HandBrake_UI.GetComponent<Image>().enabled = false;
            playerIns.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
    }

    /// <summary>
    /// Keeps the old vehicle's pose, re-finds the player, freezes it and moves the selected truck
    /// to that pose, then releases it after half a second.
    /// </summary>
    public void TrailerLoad()
    {

        var oldPlayer = playerIns;
        PlayerUpdate();

        PlayerHolt();
        playerTruck[CurrentTruck].transform.position = oldPlayer.transform.position;
        playerTruck[CurrentTruck].transform.rotation = oldPlayer.transform.rotation;
        if (TutorialOn == 1)
        {
            TutorialSetting(4);
        }
        // The short hold keeps the moved truck still while physics settles.
        Invoke("HoltGo", .5f);
    }
    void HoltGo()
    {
        PlayerHoltGo();
    }

    /// <summary>
    /// Moves the selected truck to the previous player pose and hides the current city's trailer.
    /// </summary>
    public void TrailerUnload()
    {
        var oldPlayer = playerIns;
        PlayerUpdate();
        playerTruck[CurrentTruck].transform.position = oldPlayer.transform.position;
        playerTruck[CurrentTruck].transform.rotation = oldPlayer.transform.rotation;
        PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(false);
    }
    /// <summary>
    /// Steps to the next trailer and wraps to 0 after the last. Example: with 4 loaders, index 3
    /// becomes -1 and the recursive call gives 0.
    /// </summary>
    public void TrailerNext()
    {
        if (!CoachBusActive)
        {
            if (CurrentTrailer < playerIns.GetComponent<TrailerManager>().PlayerLoader.Length - 1)
            {
                CurrentTrailer++;
                playerIns.GetComponent<TrailerManager>().GetTrailer(CurrentTrailer);
            }
            else
            {
                CurrentTrailer = -1;
                TrailerNext();
            }
        }
    }
    /// <summary>
    /// Steps back and wraps to the last trailer from 0: setting Length makes the recursive call
    /// land on Length - 1.
    /// </summary>
    public void TrailerPre()
    {
        if (!CoachBusActive)
        {
            if (CurrentTrailer > 0)
            {
                CurrentTrailer--;
                playerIns.GetComponent<TrailerManager>().GetTrailer(CurrentTrailer);
            }
            else
            {
                CurrentTrailer = playerIns.GetComponent<TrailerManager>().PlayerLoader.Length;
                TrailerPre();
            }
        }
    }
    /// <summary>
    /// Stores the index and, outside coach-bus mode, turns the trailer on and selects it.
    /// </summary>
    public void TrailerSet(int Num)
    {

        CurrentTrailer = Num;
        if (!CoachBusActive)
        {
            playerIns.GetComponent<TrailerManager>().TrailerOn();
            playerIns.GetComponent<TrailerManager>().GetTrailer(CurrentTrailer);
        }
    }

    /// <summary>
    /// Cycles forward through the trucks and wraps to 0 after the last one, through the same -1
    /// then recurse step as TrailerNext.
    /// </summary>
    public void TruckNext()
    {
        if (CurrentTruck < playerTruck.Length - 1)
        {
            CurrentTruck++;
            CurrentSelectTruck();
        }
        else
        {
            CurrentTruck = -1;
            TruckNext();
        }
    }
    /// <summary>
    /// Cycles backward and wraps from 0 to the last truck.
    /// </summary>
    public void TruckPrev()
    {
        if (CurrentTruck > 0)
        {
            CurrentTruck--;
            CurrentSelectTruck();
        }
        else
        {
            CurrentTruck = playerTruck.Length;
            TruckPrev();
        }
    }

    /// <summary>
    /// Deactivates every truck, activates the selected one and saves its index as ThisTruck, then
    /// re-finds the player; outside coach-bus mode it reapplies the current trailer.
    /// </summary>
    public void CurrentSelectTruck()
    {
        foreach (GameObject truck in playerTruck)
        {
            truck.SetActive(false);
        }
        PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
        playerTruck[CurrentTruck].SetActive(true);
        // Only the selected truck is active at this point, so the tag search returns it.
        playerIns = GameObject.FindGameObjectWithTag("Player");
        if (!CoachBusActive)
        {
            playerIns.GetComponent<TrailerManager>().GetTrailer(CurrentTrailer);
        }
    }

    /// <summary>
    /// Toggles the truck panel; outside Home, opening it also respawns the vehicle.
    /// </summary>
    public void TruckPanelC()
    {
        if (TruckPanel.activeInHierarchy)
        {
            // PanelSettings(1) hides the truck panel during its reset and shows the driving HUD
            // instead.
            PanelSettings(1);
        }
        else
        {
            TruckPanel.SetActive(true);
            if (SceneManager.GetActiveScene().name != "Home")
            {
                SpawnOnStart();
            }
        }
    }
    public void TrailerPanelC()
    {
        TrailerPanel.SetActive(true);

    }
    /// <summary>
    /// Closes truck and trailer choice, shows the driving HUD and refreshes the player reference to
    /// the chosen truck.
    /// </summary>
    public void TruckPanelDone()
    {
        TruckPanel.SetActive(false);
        PlayPanel.SetActive(true);
        MiniMap.SetActive(true);
        MiniButton.SetActive(true);
        TrailerPanel.SetActive(false);
        PlayerUpdate();
    }
    /// <summary>
    /// In PlayOne, done 0 shows only pick point num with its map icon; any other value shows all of
    /// them.
    /// </summary>
    public void PickPointActive(int num, int done)
    {
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (done == 0)
            {
                foreach (GameObject pick in PickPoints)
                {
                    pick.SetActive(false);
                    pick.GetComponentInChildren<bl_MiniMapItem>().HideItem();
                }
                PickPoints[num].SetActive(true);
                PickPoints[num].GetComponentInChildren<bl_MiniMapItem>().ShowItem();
            }
            else
            {
                foreach (GameObject pick in PickPoints)
                {
                    pick.SetActive(true);
                    pick.GetComponentInChildren<bl_MiniMapItem>().ShowItem();
                }
            }
        }
    }
    /// <summary>
    /// Moves the vehicle to the saved spawn point. In PlayOne it also freezes the vehicle, resumes
    /// time, shows the driving HUD and releases it one second later.
    /// </summary>
    public void SpawnOnStart()
    {
        if (playerIns)
        {
            // Switches the reference to the selected truck object only when a player was already
            // set.
            playerIns = playerTruck[CurrentTruck];
        }
        else
        {
        }
        if (SpawnPoint)
        {
            int CitySpawn = PlayerPrefs.GetInt("SpawnPoint");
            SpawnPoint = SpawnPoints[CitySpawn];
        }
        else
        {
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            int PSpawn = PlayerPrefs.GetInt("SpawnPoint");

            playerIns.transform.position = SpawnPoints[PSpawn].transform.position;
            playerIns.transform.rotation = SpawnPoints[PSpawn].transform.rotation;
            // Held kinematic so the teleport is not disturbed by physics.
            PlayerHolt();
            Time.timeScale = 1;
            PanelSettings(1);
            // Time was just set to 1, so this one-second Invoke runs.
            Invoke("PlayerHoltGo", 1);
        }
        else
        {
            int PSpawn = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[PSpawn].transform.position;
            playerIns.transform.rotation = SpawnPoints[PSpawn].transform.rotation;
        }
    }
    /// <summary>
    /// Shows every pick point without touching their map icons.
    /// </summary>
    public void PickPointsActive()
    {
        foreach (GameObject pick in PickPoints)
        {
            pick.SetActive(true);
        }
    }

    #endregion
    /// <summary>
    /// Plays the horn through the vehicle's SoundManager.
    /// </summary>
    public void HornPlay()
    {
        playerIns.GetComponent<SoundManager>().PlayHorn();
    }

    /// <summary>
    /// Runs every frame in PlayOne. View 6 hides the five meters and the driver model; any other
    /// view shows the minimap, meters and driver while not paused and the play panel is visible.
    /// </summary>
    public void CheckCamView()
    {
        if (CameraCount == 6)
        {
            Meter1.SetActive(false);
            Meter2.SetActive(false);
            Meter3.SetActive(false);
            Meter4.SetActive(false);
            Meter5.SetActive(false);
            if (playerIns.GetComponent<ManagerOnTruck>().Driver.activeInHierarchy)
            {
                playerIns.GetComponent<ManagerOnTruck>().Driver.SetActive(false);
            }
        }
        else
        {
            if (!PauseGame)
            {
                if (instance.PlayPanel.activeInHierarchy)
                {
                    MiniMap.SetActive(true);
                    MiniButton.SetActive(true);
                    Meter1.SetActive(true);
                    Meter2.SetActive(true);
                    Meter3.SetActive(true);
                    Meter4.SetActive(true);
                    Meter5.SetActive(true);
                    if (!playerIns.GetComponent<ManagerOnTruck>().Driver.activeInHierarchy)
                    {
                        playerIns.GetComponent<ManagerOnTruck>().Driver.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// View 1 clears the whole screen through the empty layout case 25; other views use the driving
    /// HUD.
    /// </summary>
    public void StartCameraUI()
    {
        if (CameraCount == 1)
        {
            PanelSettings(25);
        }
        else
        {
            PanelSettings(1);
        }
    }

    /// <summary>
    /// Fills each job row from the current city's missions: trailer picture, cities, cargo type,
    /// distance, time and pay. The city's mission list needs at least as many entries as there are
    /// rows.
    /// </summary>
    public void JobStatus()
    {
        int CityIndex = NewGameManager.instance._currentCityNo;

        for (int i = 0; i < CourierCompany.Length; i++)
        {
            // A mission's trailer number picks its sprite, so TrailerSprite must cover every
            // trailer index used.
            TrailerImage[i].sprite = TrailerSprite[NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i]._trailerIndex];
        }

        for (int i = 0; i < CourierCompany.Length; i++)
        {
            CourierCompany[i].text = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i].CouriorCity;
            CourierName[i].text = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i].CityName;
            CourierType[i].text = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i].CouriorType;

            TypeName[i].text = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i].CouriorCity;
            CourierDest[i].text = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i].ShowDistance;
            CourierTime[i].text = NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i].ShowTime;

            CostText[i].text = "$" + NewGameManager.instance._gmMissionsLevels[CityIndex]._missions[i]._cashPoints.ToString();
        }
        // The station title takes the city name by the current city number.
        CityName = CurCityName[NewGameManager.instance._currentCityNo];
        CityNameText.text = "BUS STATION - " + CityName;
    }

    /// <summary>
    /// Per scene, shows or hides the purchase buttons from the saved flags: ad removal in garage,
    /// all trucks in Home, and all jobs and all trucks in PlayOne. Missing flags are saved as 0 and
    /// their buttons shown.
    /// </summary>
    public void SpacialPurchaseCheck()
    {
        if (SceneManager.GetActiveScene().name == "garage")
        {
            if (PlayerPrefs.HasKey("AdRemove"))
            {
                if (PlayerPrefs.GetInt("AdRemove") == 1)
                {
                    SpacialOfferButton.SetActive(false);
                }
                else
                {
                    SpacialOfferButton.SetActive(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt("AdRemove", 0);
                SpacialOfferButton.SetActive(true);
            }
        }
        if (SceneManager.GetActiveScene().name == "Home")
        {
            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    unclockTrucksButton.SetActive(false);
                }
                else
                {
                    unclockTrucksButton.SetActive(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllTruck", 0);
                unclockTrucksButton.SetActive(true);
            }
        }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (PlayerPrefs.HasKey("unlockAllJobs"))
            {
                if (PlayerPrefs.GetInt("unlockAllJobs") == 1)
                {
                    unclockJobsButton.SetActive(false);
                    unclockJobsButton2.interactable = false;
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    unclockJobsButton2.interactable = true;
                }
            }
            else
            {
                PlayerPrefs.SetInt("unlockAllJobs", 0);
                unclockJobsButton.SetActive(true);
                unclockJobsButton2.enabled = true;
            }

            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    unclockTrucksButton2.interactable = false;
                    unclockTrucksButton3.interactable = false;
                }
                else
                {
                    unclockTrucksButton2.interactable = true;
                    unclockTrucksButton3.interactable = true;
                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllTruck", 0);
                unclockTrucksButton2.enabled = true;
                unclockTrucksButton3.enabled = true;
            }
        }
    }

    /// <summary>
    /// Toggles the special offer panel; in PlayOne it rechecks the purchase buttons.
    /// </summary>
    public void spacialOfferCall()
    {
        if (SpacialOfferPanel.activeInHierarchy)
        {
            SpacialOfferPanel.SetActive(false);
        }
        else
        {
            SpacialOfferPanel.SetActive(true);
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            SpacialPurchaseCheck();
        }
    }

    /// <summary>
    /// Runs each mission button's own lock check, then unlocks any button whose lock image is still
    /// showing: it becomes clickable, its lock child is hidden and its title and cost are filled
    /// from mission data.
    /// </summary>
    public void UnclockAllJobs()
    {
        MissionButtonScript[] missionButtons = FindObjectsOfType<MissionButtonScript>();
        foreach (MissionButtonScript mbs in missionButtons)
        {
            // Its own check runs first, so the forced unlock below only covers buttons it left
            // locked.
            mbs.LockUnlockMission();
            if (mbs.LockImage.enabled)
            {
                mbs.clickableTrue = true;
                mbs.transform.GetChild(3).gameObject.SetActive(false);
                mbs.transform.gameObject.GetComponent<Button>().interactable = true;
                mbs._shipmentTitles.text = mbs._gmInstance._gmMissionsLevels[mbs._currentCity]._missions[mbs._missionIndex]._shipMentTitle;
                mbs._costs.text = mbs._gmInstance._gmMissionsLevels[mbs._currentCity]._missions[mbs._missionIndex]._cashPoints.ToString();
                mbs.LockImage.sprite = mbs.UnLock;
                mbs.LockImage.enabled = false;
                mbs.SelectImage.enabled = true;
            }
        }
    }

    /// <summary>
    /// Closes the no-coins prompt and goes to the store.
    /// </summary>
    public void PromptToStore()
    {
        NoCoinPromptPanel.SetActive(false);
        UIAnimation.instance.GarageToStore();
    }

    /// <summary>
    /// Toggles the purchase success prompt.
    /// </summary>
    public void SuccessPromtCall()
    {
        if (IAPSuccesPrompt.activeInHierarchy)
        {
            IAPSuccesPrompt.SetActive(false);
        }
        else
        {
            IAPSuccesPrompt.SetActive(true);
        }
    }

    /// <summary>
    /// Only in coach-bus mode sets every mission trigger to active; in trailer mode the triggers
    /// are not changed.
    /// </summary>
    public void MissionSelectActive(bool active)
    {
        if (CoachBusActive)
        {
            if (active)
            {
                foreach (GameObject g in MissionTrigger)
                {
                    g.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject g in MissionTrigger)
                {
                    g.SetActive(false);
                }
            }
        }
    }
}
