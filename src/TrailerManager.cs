/*
 * Switches a truck trailer between two configurations: CurrentTrailer picks which PlayerLoader
 * object is shown, and 0 selects wheelsActive1 and Com1 while any other value selects
 * wheelsActive2 and Com2. Start applies the current setting and hides Trailer; GetTrailer changes
 * the index and reapplies it.
 */
using UnityEngine;

public class TrailerManager : MonoBehaviour 
{
	[Separator("Trailer Settings")]
	public GameObject Trailer;
	public GameObject[] PlayerLoader;
	public GameObject[] wheelsActive1;
	public GameObject[] wheelsActive2;
	public GameObject Com1;
	public GameObject Com2;

    public int CurrentTrailer ;


	#region SYSTEM METHOD

	// Use this for initialization
	void Start () 
	{
		TrailerActive();
		TrailerOff();
	}
	#endregion
	#region AI TRAILER CONTRAL

	public void TrailerOn()
	{
		Trailer.SetActive(true);
	}

	public void TrailerOff()
	{
		Trailer.SetActive(false);
	}

	public void GetTrailer(int num)
	{
		CurrentTrailer = num;
		TrailerActive();
	}


	void TrailerActive()
	{
		foreach(GameObject i in PlayerLoader )
		{
			i.SetActive(false);
		}

		if(CurrentTrailer == 0)
		{
			foreach(GameObject i in wheelsActive1 )
			{
				i.SetActive(true);
			}
			foreach(GameObject i in wheelsActive2 )
			{
				i.SetActive(false);
			}
		}
		else
		{
			foreach(GameObject i in wheelsActive1 )
			{
				i.SetActive(false);
			}
			foreach(GameObject i in wheelsActive2 )
			{
				i.SetActive(true);
			}
		}
		
		// Only a Player-tagged manager moves the trailer's centre of mass.
		if(this.gameObject.tag == ("Player"))
		{
			if(CurrentTrailer == 0)
			{
				Trailer.GetComponent<RCCTruckTrailer>().COM = Com1.transform;
			}
			else 
			{
				Trailer.GetComponent<RCCTruckTrailer>().COM = Com2.transform;
			}
		}
		// CurrentTrailer must index PlayerLoader, which was cleared above so one loader stays
		// active.
		PlayerLoader[CurrentTrailer].SetActive(true);
	}
	#endregion
}
