/*
 * Acts as a waypoint or seat holder. Characters entering its trigger are recorded in Passanger and
 * are either snapped onto SittingPosition slots (Sit) or sent walking to them (StopDrop). The list
 * is cleared on enable, on disable and when the last child leaves, and rendering visibility
 * toggles the component's enabled flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerNext : MonoBehaviour
{
	/// <summary>
	/// The waypoint SObjController moves to after entering this trigger; null ends the chain.
	/// </summary>
	public GameObject Next;

	public bool Sit;
	public List<GameObject> SittingPosition;
	public List<GameObject> Passanger;
	public bool Wait;
	public bool StopDrop;
	public bool VisibleOptimize;
	/// <summary>
	/// Clip number SObjController passes to SinglePlayer while this object is its target.
	/// </summary>
	public int ClipTrigg = 1;
	public  int count;


	private void OnEnable()
	{
		if (VisibleOptimize)
		{
			Debug.Log("Enable Clear Data");

		}
		Passanger.Clear();
	}
	private void OnDisable()
	{
		if (VisibleOptimize)
		{
			Debug.Log("Disable Clear Data");
		}
		   Passanger.Clear();
    }
	private void OnBecameInvisible()
	{
		this.enabled = false;
		if (VisibleOptimize)
		{
			Debug.Log("OnBecameInvisible object");
		}
	}

	private void OnTransformChildrenChanged()
	{
		if (this.transform.childCount == 0)
		{
			Passanger.Clear();
		}
	}

	private void OnBecameVisible()
	{
		this.enabled = true;
		if (VisibleOptimize)
		{
			Debug.Log("OnBecameVisible object");
		}
	}
	/// <summary>
	/// With VisibleOptimize set, the list is not replaced here and trigger handling is skipped
	/// entirely.
	/// </summary>
	void Start()
	{
		if (!VisibleOptimize)
		{
			count = 0;
			Passanger = new List<GameObject>();
		}
	}

	

	private void OnTriggerEnter(Collider other)
	{
		
			if (!VisibleOptimize)
			{
			if (other.gameObject.GetComponent<SinglePlayer>() && !Passanger.Contains(other.gameObject))
			{
				if (Sit)
				{
					// Slots fill in entry order, and when all are taken the list restarts with the
					// newcomer. With five seats, the fifth arrival fills them and the sixth leaves
					// one entry.
					if (Passanger.Count < SittingPosition.Count)
					{
						Passanger.Add(other.gameObject);
					}
					else
					{
						Passanger.Clear();
						Passanger.Add(other.gameObject);

					}
					// Entry i takes seat i; the list never exceeds SittingPosition.Count, so the
					// index stays in range.
					for (int i = 0; i < Passanger.Count; i++)
					{
						Passanger[i].gameObject.transform.position = SittingPosition[i].transform.position;
						Passanger[i].gameObject.transform.rotation = SittingPosition[i].transform.rotation;
					}
					// Five seated passengers switch to the passenger camera and the next page;
					// with fewer than five seats this never happens.
					if (Passanger.Count == 5)
					{
						PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().PassangerViewShow = false;
						PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().DoorOn = false;
						FindObjectOfType<RCCCamManager>().PassangerCamera();
						UIAnimation.instance.HomeToPage();


					}
				}
			}
			// An object already added by the Sit branch above is skipped here by the Contains
			// check.
			if (other.gameObject.GetComponent<SObjController>() && !Passanger.Contains(other.gameObject))
			{

				if (StopDrop)
				{
					if (Passanger.Count < SittingPosition.Count)
					{
						Passanger.Add(other.gameObject);
						

					}
					else
					{
						Passanger.Clear();
						Passanger.Add(other.gameObject);


					}
					for (int i = 0; i < Passanger.Count; i++)
					{


						// Walkers get their seat as a new target instead of being moved there
						// directly.
						Passanger[i].GetComponent<SObjController>().target = SittingPosition[i].transform;
					}


				}


			}
		}
		

	}
}
