/*
 * Trigger on a trailer pickup point: when the main truck drives in, it hides the point's parent
 * and tells PlayManager to load and attach trailer Number. In coach-bus mode it first spawns
 * PassangerCount random passengers at the spawn points, starts every SObjController's boarding,
 * switches to the passenger camera and rewinds the home page tweens; otherwise Number is read from
 * the parent TrailerManager.
 */
using UnityEngine;
using DG.Tweening;


public class SelectTrailerTriggerScript : MonoBehaviour 
{
	public int Number;

	#region PASSANGER SPAWNING

	public GameObject[] Passanger;
	public GameObject[] SpawnPoint;
	int PassCount;
	public int PassangerCount = 5;

	#endregion

	void OnTriggerEnter(Collider other)
	{
		if(PlayManager.instance.CoachBusActive)
		{
			if (other.gameObject.CompareTag("mainTruck"))
			{
				PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().Follow.SetActive(true);
				PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop.SetActive(false);
				PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().FollowDrop1.SetActive(false);
				PassCount = 0;
				// SpawnPoint and PlayManager.PassangerNum need at least PassangerCount entries,
				// since both are indexed by the same counter.
				while(PassCount < PassangerCount)
				{
					// Range(int, int) excludes its upper bound, so Length lets every Passanger
					// prefab be picked.
					PlayManager.instance.PassangerNum[PassCount] = Instantiate(Passanger[Random.Range(0, Passanger.Length)], SpawnPoint[PassCount].transform.position, SpawnPoint[PassCount].transform.rotation); 
					PassCount++;
				}
                foreach(SObjController i in FindObjectsOfType<SObjController>())
                {
					i.FollowOnDrop = false;
					i.GetComponent<SinglePlayer>().ClipNum = 2;
					i.StartPassage();
                }
				PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().PassangerViewShow = true;
				FindObjectOfType<RCCCamManager>().PassangerCamera();
				foreach(DOTweenAnimation i in UIAnimation.instance.HomePage)
				{
                    if (!i.gameObject.activeInHierarchy)
                    {
						i.gameObject.SetActive(true);
                    }
					i.DOPlayBackwards();
				}
			}
		}
		else
		{
			// Runs for any collider entering, before the tag check below, so TrailerSet gets the
			// parent's current trailer index.
			Number = this.gameObject.transform.parent.gameObject.GetComponent<TrailerManager>().CurrentTrailer;
		}
		
		
		if (other.gameObject.CompareTag("mainTruck"))
		{
            this.gameObject.transform.parent.gameObject.SetActive(false); 
			PlayManager.instance.TrailerLoad();
			PlayManager.instance.TrailerSet(Number);			
		}

	}
}
