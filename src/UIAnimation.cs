/*
 * Drives menu and in-game page changes by playing groups of DOTween animations forward to show a
 * page and backwards to hide it, while switching the matching PlayManager panels on and off. Each
 * public method moves from one page to another. Several methods start with DoReset, which restarts
 * every page group so the new transition starts from a known state. screenNum records the page now
 * shown, and Time.timeScale with PlayManager.PauseGame carries the pause between GarageToSettings
 * and SettingsToGarage. Behaviour branches on the active scene name: Home, garage or PlayOne.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIAnimation : MonoBehaviour {

	/// <summary>
	/// Each instance that wakes replaces this reference, with no duplicate check.
	/// </summary>
	public static UIAnimation instance;

	public DOTweenAnimation FadePanel;
	public DOTweenAnimation FadePanelReverce;

	/// <summary>
	/// Each page group is played forward to show its page and backwards to hide it; arrays may be
	/// empty except JobPage, whose first element GameToJobPage reads.
	/// </summary>
	public DOTweenAnimation[] Store;

	public DOTweenAnimation[] HomePage;

	public DOTweenAnimation InfoPanel;

	public DOTweenAnimation[] SettingsPage;

	public DOTweenAnimation FadeSettingPanel;

	public DOTweenAnimation[] CityMap;

	public DOTweenAnimation[] JobPage;

	public DOTweenAnimation[] JobCompletePage;

 	public DOTweenAnimation[] ExitMenu;

	public bool AdmoveRemove = true;

	/// <summary>
	/// Set to 0 by the home-page transitions, 1 by GarageToStore, 2 by GarageToSettings, 3 by
	/// GarageToCityMap, 4 by GameToJobPage and 5 by CompleteJob.
	/// </summary>
	public int screenNum;

	bool ExitActive;
	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		// Scenes other than the three named ones skip HomeToPage, so screenNum keeps its
		// serialized value there.
		FadePanel.DOPlayForward();

		if(SceneManager.GetActiveScene().name == "PlayOne")
		{
			HomeToPage();
		}
		if(SceneManager.GetActiveScene().name == "garage")
		{
			HomeToPage();
		}
		if(SceneManager.GetActiveScene().name == "Home")
		{
			HomeToPage();
		}
	}


	/// <summary>
	/// Runs once each time Escape goes down; the outer check stops it once the exit panel is
	/// showing.
	/// </summary>
	void LateUpdate() 
	{
		// PlayManager.instance and its ExitPanel are read every frame, so each scene using this
		// component needs a PlayManager.
		if(!PlayManager.instance.ExitPanel.activeInHierarchy)
		{
			if(Input.GetKeyDown (KeyCode.Escape)) 
			{

				if(SceneManager.GetActiveScene().name == "PlayOne")
				{
					// In PlayOne, Escape opens settings only when the settings panel is closed; a
					// press with it open still replays the fade below.
					if(!PlayManager.instance.SettingPanel.activeInHierarchy)
					{
						DoReset();
						GarageToSettings();
					}
					
				}else if(SceneManager.GetActiveScene().name != "Home")
				{
					DoReset();
					if(!PlayManager.instance.ExitPanel.activeInHierarchy)
					{
						PlayManager.instance.ExitPanel.SetActive(true);
					}
					
				}
				// The fade panel is shown in every scene, and the exit menu in every scene but
				// PlayOne, including Home, where neither branch above runs.
				FadeSettingPanel.gameObject.SetActive(true);	
				FadeSettingPanel.DOPlayForward();
				if(SceneManager.GetActiveScene().name != "PlayOne")
				{
					foreach (DOTweenAnimation DOTweenAnim in ExitMenu)
					{
						if(!DOTweenAnim.gameObject.activeInHierarchy)
						{
							DOTweenAnim.gameObject.SetActive(true);
						}
						DOTweenAnim.DOPlayForward();
					}
				}

				// hasOnComplete is the DOTweenAnimation flag for an assigned completion event,
				// read here at once rather than when the tween ends, so in PlayOne time stops at
				// the moment Escape is pressed.
				if (FadeSettingPanel.hasOnComplete) 
				{
					if(SceneManager.GetActiveScene().name == "PlayOne")
					{
						Time.timeScale = 0;
						Debug.Log("unknown read");
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Opens the exit panel in any scene with the same reset and fade as the Escape path but
	/// without the ExitMenu tweens; in PlayOne a set completion flag on the fade also sets
	/// timeScale to 0.
	/// </summary>
	public void ExitOnButton()
	{
		if(SceneManager.GetActiveScene().name == "Home")
		{
			DoReset();
			if(!PlayManager.instance.ExitPanel.activeInHierarchy)
			{
				PlayManager.instance.ExitPanel.SetActive(true);
			}
			
		}else
		{
			DoReset();
			if(!PlayManager.instance.ExitPanel.activeInHierarchy)
			{
				PlayManager.instance.ExitPanel.SetActive(true);
			}
			
		}
		FadeSettingPanel.gameObject.SetActive(true);	
		FadeSettingPanel.DOPlayForward();

		if (FadeSettingPanel.hasOnComplete) 
		{
			if(SceneManager.GetActiveScene().name == "PlayOne")
			{
				Time.timeScale = 0;
				Debug.Log("unknown read");
			}
			
		}
	}

	/// <summary>
	/// Passes 25 to PanelSettings and restarts each tween in the six page groups; ExitMenu,
	/// FadePanel, FadeSettingPanel and InfoPanel are left as they are.
	/// </summary>
	public void DoReset()
	{
		PlayManager.instance.PanelSettings(25);

		  foreach(DOTweenAnimation DOTweenAnim in HomePage)
			{
				DOTweenAnim.DORestart(false);
			}
		  
		  foreach(DOTweenAnimation DOTweenAnim in Store)
			{
				DOTweenAnim.DORestart(false);
			}

		  foreach(DOTweenAnimation DOTweenAnim in SettingsPage)
			{
				DOTweenAnim.DORestart(false);
			}

			foreach(DOTweenAnimation DOTweenAnim in CityMap)
			{
				DOTweenAnim.DORestart(false);
			}

			foreach(DOTweenAnimation DOTweenAnim in JobPage)
			{
				DOTweenAnim.DORestart(false);
			}

			foreach(DOTweenAnimation DOTweenAnim in JobCompletePage)
			{
				DOTweenAnim.DORestart(false);
			}
	}


	/// <summary>
	/// The home group is reversed and the store group played only in garage and Home; in PlayOne
	/// the store panel and fade still open and store objects are activated, but neither group is
	/// played.
	/// </summary>
	public void GarageToStore()
	{
		DoReset();
		PlayManager.instance.PanelSettings(25);
		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			if(SceneManager.GetActiveScene().name == "garage")
			{
				DOTweenAnim.DOPlayBackwards();
			}
			
			if(SceneManager.GetActiveScene().name == "Home")
			{
				DOTweenAnim.DOPlayBackwards();
			}
		}

		FadeSettingPanel.gameObject.SetActive(true);	
		FadeSettingPanel.DOPlayForward();

		if(!PlayManager.instance.StorePanel.activeInHierarchy)
		{
			PlayManager.instance.StorePanel.SetActive(true);
		}

		foreach(DOTweenAnimation DOTweenAnim in Store)
		{
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			if(SceneManager.GetActiveScene().name == "garage")
			{
				DOTweenAnim.DOPlayForward();
			}
			
			if(SceneManager.GetActiveScene().name == "Home")
			{
				DOTweenAnim.DOPlayForward();
			}


			 
		}
		screenNum = 1;
	}

	/// <summary>
	/// Reverses the store group, then picks the PanelSettings argument by scene: garage 0, Home 16,
	/// PlayOne 1; any other scene keeps the 25 just set.
	/// </summary>
	public void StoreToGarage()
	{
		DoReset();
		PlayManager.instance.PanelSettings(25);
		foreach(DOTweenAnimation DOTweenAnim in Store)
		{

			if(SceneManager.GetActiveScene().name == "garage")
			{
				DOTweenAnim.DOPlayBackwards();
			}
			
			if(SceneManager.GetActiveScene().name == "Home")
			{
				DOTweenAnim.DOPlayBackwards();
			}

			if(SceneManager.GetActiveScene().name == "PlayOne")
			{
				DOTweenAnim.DOPlayBackwards();
			}
		}

		// The fade panel is hidden right away only when its completion flag is set; otherwise it
		// stays active while playing backwards.
		FadeSettingPanel.DOPlayBackwards();
		if (FadeSettingPanel.hasOnComplete) 
		{
			FadeSettingPanel.gameObject.SetActive(false);
			
		}

		if(SceneManager.GetActiveScene().name == "garage")
		{
			PlayManager.instance.PanelSettings(0);
		}else if(SceneManager.GetActiveScene().name == "Home")
		{
			PlayManager.instance.PanelSettings(16);
		}else if(SceneManager.GetActiveScene().name == "PlayOne")
		{
			PlayManager.instance.PanelSettings(1);
		}

		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			DOTweenAnim.DOPlayForward();
		}
		screenNum = 0;
	}

	/// <summary>
	/// Restarts each home tween and plays it forward in the three named scenes; elsewhere the
	/// tweens are only restarted. Other page groups keep their state, since DoReset is not called.
	/// </summary>
	public void HomeToPage()
	{
		screenNum = 0;
		  foreach(DOTweenAnimation DOTweenAnim in HomePage)
			{
				DOTweenAnim.DORestart(false);
				if(SceneManager.GetActiveScene().name == "garage")
				{
					DOTweenAnim.DOPlayForward();
				}
				
				if(SceneManager.GetActiveScene().name == "Home")
				{
					DOTweenAnim.DOPlayForward();
				}
				if(SceneManager.GetActiveScene().name == "PlayOne")
				{
					DOTweenAnim.DOPlayForward();
				}
				if (DOTweenAnim.hasOnComplete) 
				{
				}
			}
	}

	/// <summary>
	/// Plays the home group and the main fade backwards with nothing played forward, and leaves
	/// screenNum unchanged.
	/// </summary>
	public void PageToHome()
	{
		DoReset();
		 foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			DOTweenAnim.DOPlayBackwards();
		}

		FadePanel.gameObject.SetActive(true);	
		FadePanel.DOPlayBackwards();
		if (FadePanel.hasOnComplete) 
		{
			FadePanel.gameObject.SetActive(false);
			 
				
		}
	}

	/// <summary>
	/// Toggles PlayManager's info panel open or closed, then plays the local InfoPanel tween
	/// forward whichever way the panel went.
	/// </summary>
	public void InfoActive()
	{
		if(PlayManager.instance.InfoPanel.activeInHierarchy)
		{
			PlayManager.instance.InfoPanel.SetActive(false);
		}else
		{
			PlayManager.instance.InfoPanel.SetActive(true);
		}

		InfoPanel.DOPlayForward();

		if (InfoPanel.hasOnComplete) 
		{
			if(PlayManager.instance.InfoPanel.activeInHierarchy)
			{
				PlayManager.instance.InfoPanel.SetActive(true);
			}else
			{
				PlayManager.instance.InfoPanel.SetActive(false);
			}
				
		}
	}

	/// <summary>
	/// Every path ends with Time.timeScale at 0: a running game at 1 reaches OnCompletePause and
	/// drops to 0, and one already at 0 skips it; SettingsToGarage sets it back to 1.
	/// </summary>
	public void GarageToSettings()
	{
		DoReset();
		PlayManager.instance.PauseGame = true;
		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			// Home objects are deactivated before their backward tween, so they disappear at once
			// instead of animating out.
			if(DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(false);
			}
			
			DOTweenAnim.DOPlayBackwards();
		}
			

		FadeSettingPanel.gameObject.SetActive(true);	
		FadeSettingPanel.DOPlayForward();


		// PausePanel and the minimap change only when settings opens from closed; calling this
		// with settings already open leaves them as they are.
		if(!PlayManager.instance.SettingPanel.activeInHierarchy)
		{
			PlayManager.instance.SettingPanel.SetActive(true);

			if(SceneManager.GetActiveScene().name == "PlayOne")
			{
				PlayManager.instance.PausePanel.SetActive(true);
				miniMapActive(true);
			}
		}

		foreach(DOTweenAnimation DOTweenAnim in SettingsPage)
		{
			DOTweenAnim.DOPlayForward();
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			// In PlayOne a set completion flag on any settings tween freezes time and hides the
			// minimap here, before the toggle below.
			if (DOTweenAnim.hasOnComplete) 
			{
				if(SceneManager.GetActiveScene().name == "PlayOne")
				{
					Debug.Log("Done Pause");
					Time.timeScale = 0;
					PlayManager.instance.MiniMap.SetActive(false);
				}
			}
		}

		if(SceneManager.GetActiveScene().name == "PlayOne")
		{
			PlayManager.instance.SettingBack.SetActive(false);
		}

		screenNum = 2;

		// OnCompletePause toggles timeScale, so it runs only while time is running; if the block
		// above already set 0, the game stays paused.
		if(Time.timeScale != 0)
		{
			OnCompletePause();
		}
	}

	/// <summary>
	/// Resumes play unconditionally with PauseGame false and timeScale 1, whatever paused the game.
	/// </summary>
	public void SettingsToGarage()
	{
		PlayManager.instance.PauseGame = false;
		Time.timeScale = 1;
		foreach(DOTweenAnimation DOTweenAnim in SettingsPage)
		{
			DOTweenAnim.DOPlayBackwards();
		}
		FadeSettingPanel.DOPlayBackwards();

		// In PlayOne the fade is hidden at once and the minimap shown again; in other scenes the
		// fade hides only when its completion flag is set.
		if(SceneManager.GetActiveScene().name == "PlayOne")
		{
			FadeSettingPanel.gameObject.SetActive(false);
			miniMapActive(false);
		}

		if (FadeSettingPanel.hasOnComplete) 
		{
			FadeSettingPanel.gameObject.SetActive(false);
			if(SceneManager.GetActiveScene().name == "PlayOne")
			{
				PlayManager.instance.PausePanel.SetActive(false);
			}
			
		}

		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			DOTweenAnim.DOPlayForward();
		}

		screenNum = 0;
	}

	/// <summary>
	/// Opens the city map panel first and skips DoReset, so other page groups keep whatever state
	/// they had.
	/// </summary>
	public void GarageToCityMap()
	{
		PlayManager.instance.CityMapPanel.SetActive(true);
		 foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			DOTweenAnim.DOPlayBackwards();
		}
			

		FadePanel.gameObject.SetActive(true);	
		FadePanel.DOPlayForward();

		if (FadePanel.hasOnComplete) 
		{
			FadePanel.gameObject.SetActive(true);
			
		}

		foreach(DOTweenAnimation DOTweenAnim in CityMap)
		{
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			DOTweenAnim.DOPlayForward();
		}
		screenNum = 3;
	}

	/// <summary>
	/// Same closing steps as CityMapToGarage but shows no ad and plays the home group without
	/// reactivating its objects, so a home object left inactive stays hidden.
	/// </summary>
	public void MapToGarage()
	{
				
		foreach(DOTweenAnimation DOTweenAnim in CityMap)
		{
			DOTweenAnim.DOPlayBackwards();
		}

		FadePanel.gameObject.SetActive(true);	
		FadePanel.DOPlayForward();
		if (FadePanel.hasOnComplete) 
		{
			// The map panel closes only when the fade's completion flag is set; otherwise it stays
			// active.
			FadePanel.gameObject.SetActive(false);
			PlayManager.instance.CityMapPanel.SetActive(false);
				
		}

		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			
			DOTweenAnim.DOPlayForward();
		}
		screenNum = 0;
	}

	public void CityMapToGarage()
	{
		// Goes through the persistent chart_Ads instance, which must already exist; the transition
		// runs whether or not an ad shows.
		chart_Ads.chart_AdsInstance.ShowAds();
		foreach(DOTweenAnimation DOTweenAnim in CityMap)
		{
			DOTweenAnim.DOPlayBackwards();
		}

		FadePanel.gameObject.SetActive(true);	
		FadePanel.DOPlayForward();
		if (FadePanel.hasOnComplete) 
		{
			FadePanel.gameObject.SetActive(false);
			PlayManager.instance.CityMapPanel.SetActive(false);
				
		}

		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			if(!DOTweenAnim.gameObject.activeInHierarchy)
			{
				DOTweenAnim.gameObject.SetActive(true);
			}
			DOTweenAnim.DOPlayForward();
		}
		screenNum = 0;
	}


	/// <summary>
	/// Opens the job page over the game without DoReset.
	/// </summary>
	public void GameToJobPage()
	{
		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			DOTweenAnim.DOPlayBackwards();
		}

		PlayManager.instance.JobPanel.SetActive(true);
		foreach(DOTweenAnimation DOTweenAnim in JobPage)
		{
			 
			DOTweenAnim.DOPlayForward();
		}

		// Only the first job animation is checked; a set callback keeps the job panel open.
		if(JobPage[0].hasOnComplete)
		{
			PlayManager.instance.JobPanel.SetActive(true);
				
		}

		screenNum = 4;

	}

	public void JobPageToGame()
	{
		// A missing ControlsSet key reads as 0, so SteeringGet is left unchanged unless the pref
		// is 1.
		if(PlayerPrefs.GetInt("ControlsSet") == 1)
		{
			PlayManager.instance.SteeringGet = true;
		}
		foreach(DOTweenAnimation DOTweenAnim in JobPage)
		{
			DOTweenAnim.DOPlayBackwards();
		}

		// Home objects are played forward here without being reactivated.
		PlayManager.instance.JobPanel.SetActive(false);
		PlayManager.instance.PlayPanel.SetActive(true);
		PlayManager.instance.MinMapObj.SetActive(true);
		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			DOTweenAnim.DOPlayForward();
		}

		screenNum = 0;

	}

	/// <summary>
	/// Shows an interstitial, turns steering off and opens the completion page; CompleteToGame
	/// restores steering under the same ControlsSet rule as JobPageToGame.
	/// </summary>
	public void CompleteJob()
	{
		chart_Ads.chart_AdsInstance.ShowAds();
		PlayManager.instance.SteeringGet = false;
		PlayManager.instance.CompletePanel.SetActive(true);
		foreach(DOTweenAnimation DOTweenAnim in JobCompletePage)
		{
			 
			DOTweenAnim.DOPlayForward();
		}

		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			DOTweenAnim.DOPlayBackwards();
		}
		screenNum = 5;

	}

	public void CompleteToGame()
	{
		if(PlayerPrefs.GetInt("ControlsSet") == 1)
		{
			PlayManager.instance.SteeringGet = true;
		}
		PlayManager.instance.CompletePanel.SetActive(false);
		foreach(DOTweenAnimation DOTweenAnim in JobCompletePage)
		{
			
			DOTweenAnim.DOPlayBackwards();
		}

		PlayManager.instance.PlayPanel.SetActive(true);
		PlayManager.instance.MinMapObj.SetActive(true);
		foreach(DOTweenAnimation DOTweenAnim in HomePage)
		{
			// Unlike JobPageToGame, every home object is reactivated before playing.
			DOTweenAnim.gameObject.SetActive(true);
			DOTweenAnim.DOPlayForward();
		}

		screenNum = 0;

	}


	/// <summary>
	/// Active true hides PlayManager.MiniMap and false shows it; GarageToSettings passes true when
	/// pausing and SettingsToGarage passes false.
	/// </summary>
	public void miniMapActive(bool Active)
	{
		if(Active)
		{
			PlayManager.instance.MiniMap.SetActive(false);
		}else
		{
			PlayManager.instance.MiniMap.SetActive(true);
		}
	}

	 /// <summary>
	 /// 0 becomes 1, and any other value, such as 0.5, becomes 0.
	 /// </summary>
	 public void OnCompletePause(){
	  if(Time.timeScale == 0)
		  Time.timeScale = 1;
	  else
		  Time.timeScale = 0;
	 }
}
