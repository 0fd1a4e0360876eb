/*
 * Shows Unity Ads videos and pays rewards through PlayerPrefs and PlayManager. buttonIndexShow
 * stores which reward a rewarded video gives, ShowRewardedAd plays it with HandleShowResult as
 * callback, and only a finished view grants it. ShowSkipableAd shows a plain ad while the AdRemove
 * pref is 0. Both set PlayManager.AdAvailable to whether an ad was ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAdsExample : MonoBehaviour
{
    int totalCash;
    public static bool iscontinueads;


    public int buttonIndex;

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
			PlayManager.instance.AdAvailable = true;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }else
        {
            PlayManager.instance.AdAvailable = false;
        }



    }

    public void ShowSkipableAd()
    {
        if(PlayerPrefs.GetInt("AdRemove") == 0)
        {
         if (Advertisement.IsReady ()) 
				{
					PlayManager.instance.AdAvailable = true;
					Advertisement.Show ();
				} else
				{
					PlayManager.instance.AdAvailable = false;
				}
        }

        
    }

    public void buttonIndexShow(int index)
    {
        buttonIndex = index;
        // The reward is chosen from this pref, not the field, so it must be set before the ad
        // finishes.
        PlayerPrefs.SetInt("btnindex",index);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Index 0 adds 200 to MyMoney and 1 adds 500; 2 and 3 restore damage or time and
            // resume the game.
            case ShowResult.Finished:
                if (PlayerPrefs.GetInt("btnindex") == 0)
                {
                    PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney") + 200);
                }else if(PlayerPrefs.GetInt("btnindex") == 1)
                {
                    PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney") + 500);
                }else if(PlayerPrefs.GetInt("btnindex") == 2)
                {
                    PlayManager.instance.GoodsDamageSlider.value =PlayManager.instance.GoodsDamageSlider.maxValue / 2;
                    PlayManager.instance.ExitToGame();
                }else if(PlayerPrefs.GetInt("btnindex") == 3)
                {
                    TImerScript.instance.minutes++;
                    TImerScript.instance.seconds+=60;
                    TImerScript.instance.startCounter = true;
                    PlayManager.instance.ExitToGame();
                }else if(PlayerPrefs.GetInt("btnindex") == 4)
                {
                   // Pays the current reward, then doubles it: a reward of 150 adds 150 to MyMoney
                   // and leaves 300 in _rewards.
                   int rewards = int.Parse(NewDropPoint.instance._toRb._rewards.ToString());
                   PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney") + rewards);
                   NewDropPoint.instance._toRb._rewards *= 2;
                   PlayManager.instance.ExitToGame();

                }

                    // Runs for any index, including ones with no branch, so the gold text matches
                    // the stored MyMoney after every finished ad.
                    PlayManager.instance.GoldText.text = PlayerPrefs.GetInt("MyMoney").ToString();
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void ContinueLevel(bool isContinueBtn)
    {
        iscontinueads = isContinueBtn;
    }

    /// <summary>
    /// Skips the video when NoAds is 1; ShowRewardedAd itself does not read that pref.
    /// </summary>
    public void FreeCashMenu()
    {
        
        if(PlayerPrefs.GetInt("NoAds") == 1)
        {

        }else
        {
            ShowRewardedAd();
            
        }
    }

}
