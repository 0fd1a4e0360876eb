/*
 * Holds the shared mission state as a singleton: the per-city mission lists, the current city set
 * by MissionSelectTrigger, and the current mission index set by a mission button click. Awake
 * seeds default PlayerPrefs values on first run, including the unlock keys that
 * MissionButtonScript checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NewGameManager : MonoBehaviour
{
    public static NewGameManager instance;
    /// <summary>
    /// Prefab spawned at the chosen mission's drop point when a mission is accepted.
    /// </summary>
    public GameObject _dropPoint;
    public List<GameLevels> _gmMissionsLevels = new List<GameLevels>();
    public int _currMissionIndex;
    public float _trafficTickets, _goodsDamage, _xpPoints;
    public int _currentCityNo;
    public Collider[] _trailersTriggersandColliders;

    private void Awake()
    {
        instance = this;

        // Each default is written only if the key is missing, so saved progress is never reset.
        if (!PlayerPrefs.HasKey("crTruck"))
            PlayerPrefs.SetInt("crTruck", 0);
        if (!PlayerPrefs.HasKey("xpPoints"))
            PlayerPrefs.SetInt("xpPoints", 0);




        // These listed keys start unlocked. A mission button whose missionkey matches one of them
        // shows as available from the first run.
        if (!PlayerPrefs.HasKey("3"))
        {
            PlayerPrefs.SetInt("3", 1);
        }
        if (!PlayerPrefs.HasKey("5"))
        {
            PlayerPrefs.SetInt("5", 1);
        }
        if (!PlayerPrefs.HasKey("17"))
        {
            PlayerPrefs.SetInt("17", 1);
        }
        if (!PlayerPrefs.HasKey("23"))
        {
            PlayerPrefs.SetInt("23", 1);
        }
        if (!PlayerPrefs.HasKey("41"))
        {
            PlayerPrefs.SetInt("41", 1);
        }
        if (!PlayerPrefs.HasKey("43"))
        {
            PlayerPrefs.SetInt("43", 1);
        }
        if (!PlayerPrefs.HasKey("61"))
        {
            PlayerPrefs.SetInt("61", 1);
        }
        if (!PlayerPrefs.HasKey("67"))
        {
            PlayerPrefs.SetInt("67", 1);
        }

    }


}
