/*
 * Mission countdown shown on this object's Text: ConvertSecondsToMinutes loads a time, setting
 * startCounter starts it, and Update ticks it down, borrowing minutes into seconds and calling
 * PlayManager.PanelSettings(20) when it reaches zero during a mission. It also totals elapsed time
 * in _thetimetaken, and forces the display to 00 : 00 whenever no mission is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TImerScript : MonoBehaviour 
{
	public static TImerScript instance;
	private void Awake()  
	{
		instance = this;
	}
	public Text timerText;

	public bool startCounter;
	public float goTimer;
	public int realSeconds;
	public float seconds;
	public float minutes;

	private float ms;

	public bool once = true;
	public NewUIManager _uimng;
	public float _thetimetaken;




	private void Start()
	{
		timerText = gameObject.GetComponent<Text>();
		_uimng = FindObjectOfType<NewUIManager>();
	}



	// Update is called once per frame
	void Update () 
	{


		if (startCounter)
		{
			if (seconds > 0f)
			{
				seconds -= Time.deltaTime;
				_thetimetaken += Time.deltaTime;
				ms = ((int)(seconds * 1000)) % 1000;
			}
			else if (seconds == 0f || seconds < 0f)
			{
				if (minutes > 0f)
				{
					// Adds 60 to the overshoot below zero, so no time is lost; a minute boundary
					// briefly shows ":60" as the seconds round.
					seconds += 60f;
					minutes -= 1f;
				}
				else if (minutes == 0f)
				{
					startCounter = false;
					timerText.text = ("00" + " : " + "00");

					if (PlayManager.instance.MissionActive)
					PlayManager.instance.PanelSettings(20);
				}
			}
			if (!PlayManager.instance.MissionActive)
			{
				startCounter = false;
				timerText.text = ("00" + " : " + "00");
			}
		}

		if (minutes < 10 && seconds >= 9.5f)
		{
			// The 9.5 cut-off matches the rounding of "f0": 9.4 shows as 09 while 9.6 rounds to 10
			// and needs no padding.
			timerText.text = ("0" + minutes.ToString() + " : " + seconds.ToString("f0"));
		}
		else if (minutes > 9 && seconds < 9.5f)
		{
			timerText.text = (minutes.ToString() + " : " + "0" + seconds.ToString("f0"));
		}
		else if (minutes < 10 && seconds < 9.5f)
		{
			timerText.text = ("0" + minutes.ToString() + " : " + "0" + seconds.ToString("f0"));
		}
		else
		{
			timerText.text = (minutes.ToString() + " : " + seconds.ToString("f0"));
		}
		
		if (!PlayManager.instance.MissionActive)
		{
			timerText.text = ("00" + " : " + "00");
		}
	}

	public void ResetTImer()
	{
		timerText.text = ("00" + " : " + "00");
		seconds = 0f;
		minutes = 0f;
	}

	public void ConvertSecondsToMinutes(float _totalSeconds)
	{
		int wholeSeconds = (int)_totalSeconds;

		ms = ((int)(_totalSeconds * 1000)) % 1000;
		// For 125.7 this gives seconds 5 and minutes 2, dropping the fraction.
		seconds = wholeSeconds % 60; 
		minutes = wholeSeconds / 60; 

		// Only resets the elapsed total; the countdown starts once startCounter is set.
		_thetimetaken = 0f;
	}
}
