/*
 * Handles the accept button, which starts the chosen mission. It stays non-interactable until
 * CurrCityMission enables it. On click it reads the city and mission index held by NewGameManager,
 * spawns the drop marker, sets the timer, and turns on one mission object and the matching trailer
 * through PlayManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NewAcceptButtonScript : MonoBehaviour
{
    public static NewAcceptButtonScript instance;
    public NewGameManager GMinstance;
    public NewUIManager _uimng;
    public TImerScript _tyminstance;
    public Button ThisButton;

    private void Awake()
    {
        // Each key is seeded with 0 only when it does not exist yet, so saved values are kept.
        if (!PlayerPrefs.HasKey("cash"))
            PlayerPrefs.SetFloat("cash", 0);
        if (!PlayerPrefs.HasKey("xpoints"))
            PlayerPrefs.SetFloat("xpoints", 0);

        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        GMinstance = NewGameManager.instance;
        _uimng = FindObjectOfType<NewUIManager>();
        _tyminstance = FindObjectOfType<TImerScript>();
        gameObject.GetComponent<Button>().onClick.AddListener(AcceptClickButton);
        // Stays disabled until a mission trigger or a mission button calls CurrCityMission.
        ThisButton.interactable = false;
    }
    public void CurrCityMission()
    {
        
        ThisButton.interactable = true;
    }
    public void AcceptClickButton()
    {
        // The timer is looked up again on each click, rather than relying on the reference cached
        // in Start.
        _tyminstance = FindObjectOfType<TImerScript>();
        Instantiate(GMinstance._dropPoint,GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._dropPoint.position,Quaternion.identity);
        // The mission's _timers value sets the countdown, and it also becomes the fuel slider's
        // maximum further down.
        _tyminstance.ConvertSecondsToMinutes(GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._timers);
        
        // All mission objects are hidden first so that exactly one is active after the branch
        // below.
        foreach (GameObject obj in PlayManager.instance.Mission)
        {
            obj.SetActive(false);
        }
        
        PlayManager.instance.MissionSelectActive(false);


        
        // Each city owns six consecutive slots in PlayManager.Mission, so the slot is city × 6 +
        // mission index. For example, city 2 and mission 3 give slot 15. A city number above 3
        // turns on no slot and leaves MissionNum unchanged.
        if (GMinstance._currentCityNo == 0)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex].SetActive(true);
            PlayManager.instance.PickPointActive(0, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex;
           
        }
        else if (GMinstance._currentCityNo == 1)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex+ 6].SetActive(true);
            PlayManager.instance.PickPointActive(1, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 6;

        }
        else if (GMinstance._currentCityNo == 2)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 12].SetActive(true);
            PlayManager.instance.PickPointActive(2, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 12;

        }
        else if (GMinstance._currentCityNo == 3)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 18].SetActive(true);
            PlayManager.instance.PickPointActive(3, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 18;

        }
        PlayManager.instance.AcceptMission();
        PlayManager.instance.PlayerHoltGo();

        // One trailer per city, indexed directly by the city number.
        PlayManager.instance.PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(true);

        PlayManager.instance.MissionActive = true;
        PlayManager.instance.FuelSlider.maxValue = GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._timers;
        // The timer is started last, after the limit and mission state are in place.
        _tyminstance.startCounter = true;
        
    }
}
