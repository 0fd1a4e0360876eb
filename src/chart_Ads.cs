/*
 * Keeps one ad helper alive across scene loads, destroying later copies in Awake. With
 * IsUseChartBoost set, Start turns on Chartboost auto-caching and caches a default interstitial,
 * and ShowAds shows it unless the AdRemove pref is 1.
 */
using UnityEngine;

public class chart_Ads : MonoBehaviour
{
    public static chart_Ads chart_AdsInstance;

    public bool IsUseChartBoost;

    private void Awake()
    {
        if (chart_AdsInstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            chart_AdsInstance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if(IsUseChartBoost)
        {
            ChartboostSDK.Chartboost.setAutoCacheAds(true);
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }
    public void ShowAds()
    {
        if(IsUseChartBoost)
        {

            if(PlayerPrefs.GetInt("AdRemove") != 1)
            {
                print("chartboost");
                if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                {

                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                }
                else
                {

                    // With no cached ad this only requests one, so nothing shows until a later
                    // ShowAds finds it ready.
                    ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
                }
            }


        }
    }


}
