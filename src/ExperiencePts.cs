/*
 * Makes sure a saved curLvl key exists, setting it to 0 if missing, and caches this object's Text
 * component.
 */
using UnityEngine;


using UnityEngine.UI;




public class ExperiencePts : MonoBehaviour {

	public bool	_startCounter;

	public float _rewards;		

	public float _earnedRewards;

	public Text	 _thistext;



	void Awake () 

	{

		if (!PlayerPrefs.HasKey("curLvl")) {

			PlayerPrefs.SetInt("curLvl", 0);

		}

		_thistext = gameObject.GetComponent<Text>();

	}
}
