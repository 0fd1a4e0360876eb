/*
 * Shows stat bars for the selected truck: CurTruck maps PlayManager's CurrentTruck to speed,
 * pickup and handling levels and TruckFeatures lights that many objects in each array. Update only
 * tracks the index, so CurTruck has to be called again to refresh the bars.
 */
using UnityEngine;

public class TruckConfig : MonoBehaviour 
{
	
    public GameObject[] speed;
    public GameObject[] pickup;
    public GameObject[] handling;
    public int SpeedL;
    public int PickupL;
    public int HandlingL;

    int truck;


    // Use this for initialization
    void Start () 
	{
		truck = PlayManager.instance.CurrentTruck;
        CurTruck();
	}
	
	// Update is called once per frame
	void Update () 
	{
		truck = PlayManager.instance.CurrentTruck;
	}
	
    public void CurTruck()
    {
        // Indices outside 0 to 3 keep the previous levels; truck 2, for example, shows 4 speed, 3
        // pickup and 4 handling bars.
        if (truck == 0)
        {
            SpeedL = 2;
            PickupL = 5;
            HandlingL = 3;
        }
        else if (truck == 1)
        {
            SpeedL = 3;
            PickupL = 4;
            HandlingL = 3;
        }
        else if (truck == 2)
        {
            SpeedL = 4;
            PickupL = 3;
            HandlingL = 4;
        }
        else if (truck == 3)
        {
            SpeedL = 5;
            PickupL = 4;
            HandlingL = 5;
        }
        TruckFeatures();
    }

    void TruckFeatures()
    {
        foreach(GameObject i in speed)
        {
            i.SetActive(false);
        }
        foreach (GameObject i in pickup)
        {
            i.SetActive(false);
        }
        foreach(GameObject i in handling)
        {
            i.SetActive(false);
        }

        // Each array needs at least five entries, the highest level set above.
        for (int i =0; i < SpeedL; i++)
        {
            speed[i].SetActive(true);
        }
        for (int i = 0; i < PickupL; i++)
        {
            pickup[i].SetActive(true);
        }
        for (int i = 0; i < HandlingL; i++)
        {
            handling[i].SetActive(true);
        }
    }
}
