/*
 * Shows a damage charge as dollar text on this object's Text component. The absolute value is
 * shown, so a negative charge appears without its minus sign. The counter flag moves the shown
 * value to the earned value.
 */
using UnityEngine;


using UnityEngine.UI;




public class GoodDamageCharges : MonoBehaviour {

	public bool	_startCounter;

	public float _rewards;		

	public float _earnedRewards;

	public Text	 _thistext;

	public bool _dbgTest;



	// Use this for initialization

	void Start () 

	{

		_thistext = gameObject.GetComponent<Text>();



	}



	// Update is called once per frame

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

		// Mathf.Abs makes a charge of -120 show as $120.
		_thistext.text ="$"+Mathf.Abs( _rewards).ToString();

	}

}
