/*
 * Drives the truck's passenger door and its goods-damage handling, and exposes itself through a
 * static instance set in Awake. Each late update moves the door toward the open or closed marker,
 * chosen by DoorOn, at DoorSpeed units per second. With AutoDoor on during an active mission, it
 * opens the door unless the last passenger's clip number is 4 or 5. During a mission, each
 * collision contact lowers the goods damage slider by one, and at zero it shows panel 19.
 */
using UnityEngine;
using DG.Tweening;

public class ManagerOnTruck : MonoBehaviour 
{
    public static ManagerOnTruck instance;

    public Collision Body;
    public Transform InView;
    public GameObject MirrorObject;
    public GameObject PassangerView;
    public bool PassangerViewShow;
    public Transform[] StartView;

    public GameObject Driver;

    public GameObject Follow;
    public GameObject FollowDrop;
    public GameObject FollowDrop1;

    public GameObject Door;
    public GameObject DoorOpen;
    public GameObject DoorClose;
    public bool DoorOn;
    public bool AutoDoor;
    public float DoorSpeed = 1f; 
    void Awake()
    {
        instance = this;
    }
    void LateUpdate()
    {

        // MoveTowards never overshoots, so the door stops exactly on the marker. At DoorSpeed 1
        // and 60 fps, it moves about 0.017 units a frame.
        if (DoorOn)
            Door.transform.position = Vector3.MoveTowards(Door.transform.position, DoorOpen.transform.position ,DoorSpeed * Time.deltaTime);
        else
            Door.transform.position = Vector3.MoveTowards(Door.transform.position, DoorClose.transform.position, DoorSpeed * Time.deltaTime);


        if (AutoDoor)
        {
            if (PlayManager.instance.MissionActive)
            {
                // The length check keeps the read of the last index in range when the array is
                // empty.
                if (PlayManager.instance.PassangerNum.Length > 0)
                {
                    if (PlayManager.instance.PassangerNum[0])
                    {
                        if (PlayManager.instance.PassangerNum[PlayManager.instance.PassangerNum.Length - 1].GetComponent<SinglePlayer>().ClipNum == 4 || PlayManager.instance.PassangerNum[PlayManager.instance.PassangerNum.Length - 1].GetComponent<SinglePlayer>().ClipNum == 5)
                        {
                        }
                        else
                        {
                            DoorOn = true;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Flips the target position only; LateUpdate then moves the door there over the following
    /// frames.
    /// </summary>
    public void DoorActiveCall()
    {
        DoorOn = !DoorOn;
    }
    void OnCollisionEnter(Collision other)
    {
        
            foreach (ContactPoint point in other.contacts)
            {

                // Damage is applied once for each contact point, so a single collision with three
                // contacts lowers the slider by three.
                if (PlayManager.instance.MissionActive)
                {
                    if (PlayManager.instance.GoodsDamageSlider.value > 0f)
                    {
                        PlayManager.instance.GoodsDamageSlider.value--;
                    }
                    else if (PlayManager.instance.GoodsDamageSlider.value <= 0f)
                    {
                        PlayManager.instance.GoodsDamageSlider.value = 0f;
                        PlayManager.instance.PanelSettings(19);
                    }

                }
                Debug.DrawRay(point.point, point.normal, Color.white);
            }

        
    }
}
