/*
 * Completes a delivery when a vehicle stops on this drop point. Wheel colliders tagged WheelObj
 * are counted as they enter and leave, and StopBus holds only while at least four are inside. If
 * the mainTruck collider then stays here with its speed rounding to zero, a coach bus job releases
 * the passengers and switches to the passenger camera, while other jobs need an active trailer.
 * Both paths finish the job, destroy the minimap item and destroy this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DropPoinTrigger : MonoBehaviour {


    public bl_MiniMapItem instance;
    public bool StopBus;
    public int WheelCount;
	// Use this for initialization
	void Start () {
        WheelCount = 0;
        StopBus = false;
	}

    void OnEnable()
    {
        // Resetting on enable and disable clears any wheels counted during an earlier activation.
        WheelCount = 0;
    }

    void OnDisable()
    {
        WheelCount = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("WheelObj"))
        {
            WheelCount++;
        }
        // With three wheels inside, StopBus stays false; any collider that enters recomputes it.
        if (WheelCount >= 4)
        {

            StopBus = true;
        }
        else
            StopBus = false;
    }

    void OnTriggerStay(Collider other)

    {
        //if bus ad come to drop point
        if (StopBus == true)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                //if vehicle is stop
                if (Mathf.Round(PlayManager.instance.speed) == 0)
                {
                    if (PlayManager.instance.CoachBusActive)
                    {
                        DropPassangerCall();
                        NewDropPoint.instance.JobDoneTrigger();
                        PlayManager.instance.PlayerHolt();
                        PlayManager.instance.MissionActive = false;
                        instance.DestroyItem(true);
                        PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().PassangerViewShow = true;
                        PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().DoorOn = true;
                        FindObjectOfType<RCCCamManager>().PassangerCamera();
                        Destroy(this.gameObject);
                    }
                    else
                    {
                        // Non-bus jobs need the player's trailer to be active; without it,
                        // stopping here does nothing.
                        if (PlayManager.instance.playerIns.GetComponent<TrailerManager>().Trailer.activeInHierarchy)
                        {
                            NewDropPoint.instance.JobDoneTrigger();
                            PlayManager.instance.PlayerHolt();
                            PlayManager.instance.MissionActive = false;
                            instance.DestroyItem(true);
                            Destroy(this.gameObject);
                        }

                    }
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("WheelObj"))
        {
            WheelCount--;
        }
        if (WheelCount >= 4)
        {

            StopBus = true;
        }
        else
            StopBus = false;
    }
    /// <summary>
    /// Unparents every SObjController and switches the truck from its Follow target to the two drop
    /// targets. It then sets FollowOnDrop on each controller and starts its passage, and finally
    /// empties every passenger slot in PlayManager.
    /// </summary>
    void DropPassangerCall()
    {
        foreach(SObjController look in FindObjectsOfType<SObjController>())
        {
           look.transform.parent = null;
        }
        PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().Follow.SetActive(false);
        PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop.SetActive(true);
        PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop1.SetActive(true);

        foreach (SObjController look in FindObjectsOfType<SObjController>())
        {
            look.transform.parent = null;
            look.FollowOnDrop = true;
            look.StartPassage();
        }
      


        for(int i =0; i< PlayManager.instance.PassangerNum.Length;i++)
        {
            PlayManager.instance.PassangerNum[i] = null ;
        }

    }
}
