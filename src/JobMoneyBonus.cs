/*
 * Shows the job money bonus as dollar text on this object's Text component. Setting _startCounter
 * copies _earnedRewards into _rewards and then clears the flag.
 */
using UnityEngine;


using UnityEngine.UI;




public class JobMoneyBonus : MonoBehaviour {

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
			
			// When _rewards is below the target, it jumps there this frame. The next frame takes
			// the else branch and clears _startCounter, so the count finishes over two frames.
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

		_thistext.text ="$"+ _rewards.ToString();

	}

}
