/*
 * Watches a stopping zone for the truck's wheels, and once at least four are inside and the truck
 * has come to rest, opens that city's mission selection and then switches itself off.
 */
using UnityEngine;

public class MissionSelectTrigger : MonoBehaviour
{
    public int _currentCityIndex;
    public bool StopBus;
    public int WheelCount;
    void Start()
    {

        // The count is also reset in OnEnable and OnDisable, so deactivating the zone after a stop
        // means it starts from zero when it is turned back on.
        WheelCount = 0;
        StopBus = false;
    }
    private void OnEnable()
    {
        WheelCount = 0;
    }
    private void OnDisable()
    {
        WheelCount = 0;
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("WheelObj"))
        {
            WheelCount = WheelCount + 1;
           
        }
        // Any collider entering re-evaluates the flag, but only wheel colliders change the count.
        if (WheelCount >= 4)
        {
            StopBus = true;
        }
        else
        {
            StopBus = false;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (StopBus)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                // Rounding means a speed of 0.4 counts as stopped and 0.6 does not.
                if (Mathf.Round(PlayManager.instance.speed) == 0)
                {
                    
                    // The city is set first because the accept and mission-button code read
                    // _currentCityNo from here.
                    NewGameManager.instance._currentCityNo = _currentCityIndex;
                    PlayManager.instance.MissionPanelActivate();
                    PlayManager.instance.currentMissionTrigger = this.gameObject;
                    PlayManager.instance.PlayerHolt();
                    PlayManager.instance.JobStatus();
                    NewAcceptButtonScript.instance.CurrCityMission();
                    // Turning itself off stops further stay callbacks from opening the panel
                    // again.
                    this.gameObject.SetActive(false);
                    
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("WheelObj"))
        {
            WheelCount = WheelCount - 1;
        }
        if (WheelCount >= 4)
        {
            StopBus = true;
        }
        else
        {
            StopBus = false;
        }
    }
}
