/*
 * Ends a delivery and plays the results screen. JobDoneTrigger hides the active mission slot,
 * stops the timer and formats the time taken, then starts levelFinishRoutine. That coroutine
 * unlocks the next mission, adds XP and sets the level in PlayerPrefs, and feeds each bonus or
 * charge row a value to count up, staggered by short waits. The net revenue is then added to the
 * saved money.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NewDropPoint : MonoBehaviour
{
    public static NewDropPoint instance;
    public NewUIManager _uimng;
    public NewGameManager _gmngInst;
    public TImerScript _tmInst;
    public TotalTImeBonus _toytymBonus;
    public DistanceBonus _dstb;
    public JobMoneyBonus _jbInst;
    public TotalRevenueBonus _toRb;
    public GoodDamageCharges _gdch;
    public TrafficViolationCharges _traffcVic;
    public TotalRevenueBonus _totalrvnInst;
    public ExperiencePts _experInts;
    public Text _levelText;
    public Text _exPointsTextRty, _timetakentextminutes, _distancetakentext;
    public int _xpthisMission;
    float timeBonus, trafficPenalty, goodsDamagePenalty, jobMoneyBonus, distanceBonus;
    private void Awake()
    {
        instance = this;
    }

    public void JobDoneTrigger()
    {
        
        PlayManager.instance.MissionUiTrigger();
        // MissionNum is the slot that AcceptClickButton turned on, with its city × 6 offset.
        PlayManager.instance.Mission[PlayManager.instance.MissionNum].SetActive(false);
        
        // These values are computed again in levelFinishRoutine after the complete panel is
        // enabled, and the coroutine's values are the ones shown.
        timeBonus = _uimng.CalculateTimeBonus();
        trafficPenalty = _uimng.trafficViolationPenalty();
        goodsDamagePenalty = _uimng.GoodsDamageCharges();
        jobMoneyBonus = _uimng.JobMoneyBonus();
        distanceBonus = _uimng.TDistanceBonus();

        _tmInst.startCounter = false;
        float FinalTime = _tmInst._thetimetaken;
        // At 60 seconds or more the value is truncated to whole minutes, so 135 s shows "2 mins".
        // Under a minute it is rounded by "f0", so 42.6 s shows "43 secs".
        if (FinalTime >= 60f)
        {
            FinalTime = (int)(FinalTime / 60f);
            _timetakentextminutes.text = FinalTime.ToString("f0") + " mins";
        }
        else
        {
            _timetakentextminutes.text = FinalTime.ToString("f0") + " secs";
        }

        _distancetakentext.text = "90" + " km";
        PlayManager.instance.MissionRoadText.text= _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex].CityName+" - "+ _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex].CouriorCity;
        PlayManager.instance.TravelPassangerText.text = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex].CouriorType;
        StartCoroutine(levelFinishRoutine());
    }
    public IEnumerator levelFinishRoutine()
    {
        UnlockNextMission();
        _uimng.DisableStartButtons();
        // The short waits stagger the panel and each counter row so they appear one after another.
        yield return new WaitForSeconds(0.25f);
        _uimng.LevelCompletePannelEnable();
        timeBonus = _uimng.CalculateTimeBonus();
        trafficPenalty = _uimng.trafficViolationPenalty();
        goodsDamagePenalty = _uimng.GoodsDamageCharges();
        jobMoneyBonus = _uimng.JobMoneyBonus();
        distanceBonus = _uimng.TDistanceBonus();
        EarnedXpPoints();
        XpPointsAndLevelUp();
        _exPointsTextRty.text = PlayerPrefs.GetInt("xpPoints").ToString();
        _levelText.text = "Level " + PlayerPrefs.GetInt("curLvl").ToString();
        yield return new WaitForSeconds(0.05f);
        _toytymBonus._earnedRewards = timeBonus;
        _toytymBonus._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        _dstb._earnedRewards = distanceBonus;
        _dstb._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        _experInts._earnedRewards = _xpthisMission;
        _experInts._startCounter = true;
        yield return new WaitForSeconds(1.15f);
        _jbInst._earnedRewards = jobMoneyBonus;
        _jbInst._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        // GetDamageFine runs before GoodsDamage is read, so the goods row uses PlayManager's value
        // and not goodsDamagePenalty.
        PlayManager.instance.GetDamageFine();
        _gdch._earnedRewards = PlayManager.instance.GoodsDamage;
        _gdch._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        _traffcVic._earnedRewards = trafficPenalty;
        _traffcVic._startCounter = true;
        yield return new WaitForSeconds(0.15f);
        // Net revenue is the three bonuses minus the two charges. For example, (100 + 50 + 200) −
        // (30 + 20) = 300.
        _totalrvnInst._earnedRewards = (_toytymBonus._earnedRewards + _dstb._earnedRewards + _jbInst._earnedRewards) - (_gdch._earnedRewards + _traffcVic._earnedRewards);
        _totalrvnInst._startCounter = true;
        PlayManager.instance.Gold = PlayerPrefs.GetInt("MyMoney");
        // The float total is truncated to an int before it is added to the saved "MyMoney" value.
        PlayManager.instance.Gold = PlayManager.instance.Gold + (int)_totalrvnInst._earnedRewards;
        PlayerPrefs.SetInt("MyMoney", PlayManager.instance.Gold);
        
    }
    /// <summary>
    /// XP is read from the current city's mission list.
    /// </summary>
    public void EarnedXpPoints()
    {
        // The final XP is the mission's XP less the fraction PlayManager.xp of it. For example, 50
        // XP with xp 0.2 loses 10 and gives 40; the int cast truncates any fraction. The result is
        // also kept in _xpthisMission for the XP counter row.
        float earnedXP = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex]._expPoints;
        float reduceXP = ReducedXpPoints(earnedXP);
        float finalXpEarned = earnedXP - reduceXP;
       
        _xpthisMission = (int)(finalXpEarned) ;
        int _pointsEarned = PlayerPrefs.GetInt("xpPoints") + _xpthisMission;
        PlayerPrefs.SetInt("xpPoints", _pointsEarned);
    }
    /// <summary>
    /// Returns the amount to subtract, not the fraction, so the caller subtracts it directly.
    /// </summary>
    public float ReducedXpPoints(float _earnedXP)
    {
        float _xpPer = PlayManager.instance.xp;
        float _reduceXP = _earnedXP * _xpPer;
        return _reduceXP;
    }
    public void UnlockNextMission()
    {
        // Mission indexes 0–3 unlock the next mission's key, so the highest index this can unlock
        // is 4. Index 4 and above unlock nothing.
        if (_gmngInst._currMissionIndex < 4)
        {
            int _keyToUnlock = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex + 1]._keyIndex;
            // MissionButtonScript only checks that the key exists, so storing 1 is enough to
            // unlock the next button.
            PlayerPrefs.SetInt(_keyToUnlock.ToString(), 1);
        }
    }
    public void XpPointsAndLevelUp()
    {
        // The total XP is mapped to a level through fixed bands; for example, 750 falls in
        // 700–1199 and gives level 3. Below 100 or at 15000 and above no branch matches and
        // "curLvl" is left as it was, and an unset key reads as 0.
        if (PlayerPrefs.GetInt("xpPoints") >= 100 && PlayerPrefs.GetInt("xpPoints") < 300)
        {
            PlayerPrefs.SetInt("curLvl", 1);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 300 && PlayerPrefs.GetInt("xpPoints") < 700)
        {
            PlayerPrefs.SetInt("curLvl", 2);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 700 && PlayerPrefs.GetInt("xpPoints") < 1200)
        {
            PlayerPrefs.SetInt("curLvl", 3);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 1200 && PlayerPrefs.GetInt("xpPoints") < 1800)
        {
            PlayerPrefs.SetInt("curLvl", 4);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 1800 && PlayerPrefs.GetInt("xpPoints") < 2500)
        {
            PlayerPrefs.SetInt("curLvl", 5);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 2500 && PlayerPrefs.GetInt("xpPoints") < 3300)
        {
            PlayerPrefs.SetInt("curLvl", 6);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 3300 && PlayerPrefs.GetInt("xpPoints") < 4200)
        {
            PlayerPrefs.SetInt("curLvl", 7);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 4200 && PlayerPrefs.GetInt("xpPoints") < 5200)
        {
            PlayerPrefs.SetInt("curLvl", 8);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 5200 && PlayerPrefs.GetInt("xpPoints") < 6300)
        {
            PlayerPrefs.SetInt("curLvl", 9);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 6300 && PlayerPrefs.GetInt("xpPoints") < 7500)
        {
            PlayerPrefs.SetInt("curLvl", 10);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 7500 && PlayerPrefs.GetInt("xpPoints") < 8800)
        {
            PlayerPrefs.SetInt("curLvl", 11);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 8800 && PlayerPrefs.GetInt("xpPoints") < 10200)
        {
            PlayerPrefs.SetInt("curLvl", 12);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 10200 && PlayerPrefs.GetInt("xpPoints") < 11700)
        {
            PlayerPrefs.SetInt("curLvl", 13);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 11700 && PlayerPrefs.GetInt("xpPoints") < 13300)
        {
            PlayerPrefs.SetInt("curLvl", 14);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 13300 && PlayerPrefs.GetInt("xpPoints") < 15000)
        {
            PlayerPrefs.SetInt("curLvl", 15);
        }

    }
}
