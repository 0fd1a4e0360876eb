/*
 * Moves a character toward a target transform and steps it along chains of TriggerNext waypoints,
 * setting the SinglePlayer animation clip as it goes. StartPassage or the P key picks the starting
 * target from the player's ManagerOnTruck, using FollowDrop instead of Follow when FollowOnDrop is
 * set; the O key toggles following. LateUpdate faces and moves toward the target. OnTriggerEnter
 * advances to each waypoint's Next, or parents the character to the final object and stops.
 */
using UnityEngine;

public class SObjController : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Units per second passed to MoveTowards.
    /// </summary>
    public float speed = 20;
    public bool FollowOn;
    public bool FollowOnDrop;
    public bool debugOn;
    /// <summary>
    /// Distance left to the target, recomputed on each followed frame.
    /// </summary>
    float dis;
    void Start()
    {
        // Needs a SinglePlayer on the same object; the character starts on clip 2.
        GetComponent<SinglePlayer>().ClipNum = 2;

    }

    // Update is called once per frame
    void LateUpdate()
    {

        if (Input.GetKeyDown(KeyCode.O))
        {
            FollowOn = !FollowOn;
        }
        if (Input.GetKeyDown(KeyCode.P))
        {


            if (!FollowOnDrop)
            {
                // Falls back to the player's own transform when the chosen follow point is unset.
                if (PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().Follow)
                {
                    target = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().Follow.transform;
                }else
                {
                    target =PlayManager.instance.playerIns.transform;
                }
            }
            else
            {
                if (PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop)
                {
                    target = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop.transform;
                }else
                {
                    target=PlayManager.instance.playerIns.transform;
                }
                
            }
           

        }
        if (FollowOn)
        {
            if (target)
            {
                transform.LookAt(target);
                FollowPath();

                dis = Vector3.Distance(transform.position, target.transform.position);

                // Only an exact arrival, where MoveTowards has landed on the target, takes this
                // branch.
                if (dis <= 0)
                {

                   

                    // A target without TriggerNext is a final spot: the character snaps to it,
                    // stops following and is removed 5 s later. At a waypoint it snaps but keeps
                    // following.
                    if (!target.GetComponent<TriggerNext>())
                    {
                        GetComponent<SinglePlayer>().ClipNum = 5;
                        transform.position = target.position;
                        transform.rotation =target.rotation;
                        FollowOn = false;
                        Destroy(gameObject,5f);

                    }
                    else
                    {
                        GetComponent<SinglePlayer>().ClipNum = 5;
                        transform.position = target.position;
                        transform.rotation = target.rotation;


                    }


                }
                // Runs on every followed frame, so at a waypoint its ClipTrigg replaces the clip 5
                // set above.
                if (target)
                {
                    if (target.GetComponent<TriggerNext>())
                    {
                        GetComponent<SinglePlayer>().ClipNum = target.GetComponent<TriggerNext>().ClipTrigg;

                    }

                }

            }




        }

        // Once the mission is no longer active, the character is scheduled for removal 20 s later.
        if (!PlayManager.instance.MissionActive)
        {

            Destroy(gameObject,20f);
        }


    }

    public void FollowPath()
    {
        // MoveTowards never overshoots. At speed 20 and a 0.02 s frame the step is 0.4 units, so a
        // remaining gap of 0.3 is closed exactly and dis becomes zero.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
    }
    private void OnTriggerEnter(Collider other)
    {

        if (debugOn)
        {
            print("Sobj msg " + other.name);


        }
        // Objects named "Follow" pass this check without a TriggerNext; they count as a final stop.
        if (other.gameObject.name == "Follow" || other.gameObject.GetComponent<TriggerNext>())
        {
            // Uses the current target's clip, read before target moves on below.
            if (target.GetComponent<TriggerNext>())
            {
                GetComponent<SinglePlayer>().ClipNum = target.GetComponent<TriggerNext>().ClipTrigg;

            }
            // Chains to Next when present. Otherwise the character attaches to the entered object
            // so it moves with it, and following ends.
            if (other.GetComponent<TriggerNext>() != null && other.GetComponent<TriggerNext>().Next)
            {
                target = other.GetComponent<TriggerNext>().Next.transform;

            }
            else
            {
                transform.parent = other.gameObject.transform;
                FollowOn = false;

            }





        }
    }

    /// <summary>
    /// Unlike the P key, this has no fallback, so the chosen follow point must be assigned.
    /// </summary>
    public void StartPassage()
    {

        if (!FollowOnDrop)
        {
            target = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().Follow.transform;
        }
        else
        {
            target = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop.transform;
        }

        FollowOn = true;
    }
}
