/*
 * Drives one mission button in a selection list, showing its title and cost and a locked or
 * unlocked look, and on click copies its mission's details into shared text fields. Start finds
 * the shared detail texts by tag and the NewGameManager, then calls LockUnlockMission half a
 * second later. LockUnlockMission decides the look from PlayerPrefs. Mission data always comes
 * from NewGameManager._gmMissionsLevels[city]._missions[_missionIndex]. A click records
 * _missionIndex as the manager's _currMissionIndex and enables the shared accept button through
 * NewAcceptButtonScript.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MissionButtonScript : MonoBehaviour
{
    public static MissionButtonScript instance;
    public Text _shipmentTitles, _costs, _destination, _product, _distance, _timetext;
    public Image LockImage, SelectImage;
    public Sprite Lock, UnLock;
    public NewGameManager _gmInstance;
    public bool clickableTrue;
    public float missionkey;
    public int missionNumber;
    public Button _thisbutton;
    [Header("Mission Related")]
    public int _currentCity;
    public int _currentMission;
    public int _missionIndex;
    [HideInInspector] public NewAcceptButtonScript _nwaccptbtnInstance;

    private void Awake()
    {
        // Every button runs this, so the static field ends up holding whichever button woke last.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

        // Each button starts in the locked look until the delayed LockUnlockMission call sets the
        // real state.
        LockImage.sprite = Lock;
        LockImage.enabled = true;
        SelectImage.enabled = false;

        _thisbutton = gameObject.GetComponent<Button>();

        _destination = GameObject.FindGameObjectWithTag("Destination").GetComponent<Text>();
        _product = GameObject.FindGameObjectWithTag("Product").GetComponent<Text>();
        _distance = GameObject.FindGameObjectWithTag("distance").GetComponent<Text>();
        _timetext = GameObject.FindGameObjectWithTag("timetex").GetComponent<Text>();

        _gmInstance = GameObject.FindObjectOfType<NewGameManager>();
        Invoke("LockUnlockMission", 0.5f);

        _thisbutton.onClick.AddListener(ClickFunction);
        // LockUnlockMission has not run yet, so this only reaches the accept button if
        // clickableTrue was already set in the Inspector.
        ChangeColorGreen();
    }
    public void LockUnlockMission()
    {
        _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
        _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
        // Only the presence of the key is checked, not its value, so any stored value unlocks the
        // button. The key is the float's string form, so a missionkey of 3 is looked up as "3".
        // These are the keys seeded in NewGameManager.Awake and written by
        // NewDropPoint.UnlockNextMission.
        if (PlayerPrefs.HasKey(missionkey.ToString()))
        {
            clickableTrue = true;
            
            // Child index 3 is the button's lock overlay object, so this layout depends on the
            // prefab's child order.
            this.gameObject.transform.GetChild(3).gameObject.SetActive(false);
            this.gameObject.GetComponent<Button>().interactable = true;
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = UnLock;
            LockImage.enabled = false;
            SelectImage.enabled = true;

        }
        else if (!PlayerPrefs.HasKey(missionkey.ToString()))
        {
            this.gameObject.transform.GetChild(3).gameObject.SetActive(true);
            clickableTrue = false;
            this.gameObject.GetComponent<Button>().interactable = false;
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = Lock;
            LockImage.enabled = true;
            SelectImage.enabled = false;
        }
        // Runs after the per-key branch and wins over it, so a value of 1 unlocks every button
        // whatever its own key says.
        if (PlayerPrefs.HasKey("unlockAllJobs"))
        {
            if (PlayerPrefs.GetInt("unlockAllJobs") == 1)
            {
                clickableTrue = true;

                this.gameObject.transform.GetChild(3).gameObject.SetActive(false);
                this.gameObject.GetComponent<Button>().interactable = true;
                _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
                _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
                LockImage.sprite = UnLock;
                LockImage.enabled = false;
                SelectImage.enabled = true;
            }
        }
    }
    void ClickFunction()
    {
        
        // The city comes from the manager on every click, replacing the Inspector value, so the
        // details follow the city the player last stopped in.
        _currentCity = NewGameManager.instance._currentCityNo;
        if (clickableTrue)
        {
           
            _destination.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._destination;
            _product.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._product;
            _distance.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._distance;
            _timetext.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._time;
            // NewAcceptButtonScript.AcceptClickButton later reads this index to pick the drop
            // point, timer and mission slot.
            _gmInstance._currMissionIndex = _missionIndex;

            ChangeColorGreen();

        }
        // Title and cost are refreshed even when the button is locked.
        _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
        _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
    }
    public void ChangeColorGreen()
    {
        if (clickableTrue)
        {
            // CurrCityMission only makes the accept button interactable, so a locked button leaves
            // it untouched.
            NewAcceptButtonScript.instance.CurrCityMission();
        }
    }
    public void ChangeColorWhite()
    {
        if (clickableTrue)
        {
        }
    }


}
/// <summary>
/// Serialized data for one mission, edited in the Inspector. From this code, _dropPoint's position
/// places the spawned drop marker, _timers gives the time limit and fuel slider maximum, _keyIndex
/// names the PlayerPrefs key that unlocks the mission, and _expPoints and _cashPoints give the XP
/// and the displayed cost.
/// </summary>
[System.Serializable]
public class Missions
{
    public Transform _pickUpPoint, _dropPoint;
    public float _timers;
    public int _trailerIndex, _keyIndex;
    public float _expPoints;
    public float _cashPoints;
    public int _cityNo;
    public string _shipMentTitle, _destination, _product, _time, _distance, CouriorCompany, CityName, CouriorType, CouriorCity, ShowDistance, ShowTime;
}
