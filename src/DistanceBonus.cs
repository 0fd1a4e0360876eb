/*
 * Shows a reward amount as dollar text on this object's Text component, and brings the shown value
 * up to the earned value when the counter or debug flag is set.
 */
using UnityEngine;


using UnityEngine.UI;


public class DistanceBonus : MonoBehaviour {

	public bool	_startCounter;

	public float _rewards;		

	public float _earnedRewards;

	public Text	 _thistext;

	public bool _dbgTest;



	// Use this for initialization

	void Start () 

	{

		_thistext = gameObject.GetComponent<Text>();

	
		Debug.Log("$");

	}


	void Update () 

	{

		if(_dbgTest == true)
		{

			_dbgTest=false;

			_rewards = _earnedRewards;

			_thistext.text =_rewards.ToString();

		}

		if(_startCounter == true)
		{

			if(_rewards < _earnedRewards)
			{
				_rewards = _earnedRewards;
			}
			else if(_rewards >= _earnedRewards)
			{
				_rewards = _earnedRewards;
				_startCounter = false;
			}
		}

		// This runs every frame, so it replaces the plain text written by the debug branch.
		_thistext.text ="$"+ _rewards.ToString();

	}

}
