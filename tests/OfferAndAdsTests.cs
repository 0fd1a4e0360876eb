/*
 * Drives the scenes through typed commands and checks the timed special offer, the rewarded and
 * skippable ads and the interstitials. It reads the results from PlayerPrefs keys and from the UI
 * fields of PlayManager.instance. The base constructor restarts the command host, so each test
 * begins with empty preferences and the seeded first-start values, such as 200 coins.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The timed special offer, the rewarded and skippable ads, and the interstitials.</summary>
public class OfferAndAdsTests : SceneTest
{
    [Fact]
    public void FirstStartCreatesAnOfferThatCountsDown()
    {
        // On a first start, a short tick is enough to create an offer whose duration is a multiple
        // of 12 hours, from 12 to 72.
        Run("tick 0.1");
        int hours = PlayerPrefs.GetInt("OFFER_DUR");
        Assert.Contains(hours, new[] { 12, 24, 36, 48, 60, 72 });
        Assert.Equal(1, PlayerPrefs.GetInt("OFFER_AVAIL"));
        Assert.True(PM.SpacialOfferButton.activeSelf);
        // The timer shows the remaining time as two-digit hours, then minutes and seconds. For a
        // 24-hour offer, a fraction of a second later it reads 23:59:5x.
        Assert.Matches(new Regex("^" + (hours - 1).ToString("00") + ":59:5\\d$"), PM.SpacialOfferTimer.text);
        // The first spacialOfferCall opens the panel and the second one closes it again.
        Run("call PlayManager.spacialOfferCall");
        Assert.True(PM.SpacialOfferPanel.activeSelf);
        Run("call PlayManager.spacialOfferCall");
        Assert.False(PM.SpacialOfferPanel.activeSelf);
        // Pressing T ends the offer: it hides the button and clears OFFER_AVAIL.
        Run("key T");
        Assert.False(PM.SpacialOfferButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("OFFER_AVAIL"));
    }

    [Fact]
    public void SavedOfferIsFoundAgainAndEndsWhenItsTimeIsUp()
    {
        PlayerPrefs.SetInt("OFFER_AVAIL", 1);
        PlayerPrefs.SetInt("OFFER_DUR", 24);
        // The start time is saved as an invariant-culture string three hours in the past. A
        // 24-hour offer then has 21 hours minus a few seconds left, so the timer starts with
        // "20:".
        PlayerPrefs.SetString("OFFER_START", DateTime.Now.AddHours(-3).ToString(CultureInfo.InvariantCulture));
        Run("call PlayManager.HomeCall", "tick 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("OFFER_AVAIL"));
        Assert.StartsWith("20:", PM.SpacialOfferTimer.text);

        // A start 25 hours ago is past the 24-hour duration, so the next HomeCall ends the offer.
        PlayerPrefs.SetString("OFFER_START", DateTime.Now.AddHours(-25).ToString(CultureInfo.InvariantCulture));
        Run("call PlayManager.HomeCall", "tick 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("OFFER_AVAIL"));
        Assert.False(PM.SpacialOfferButton.activeSelf);
    }

    [Fact]
    public void OfferOutlivesAChangeOfRegionalFormat()
    {
        // CurrentCulture is shared by the whole process, so the finally block restores it and
        // later tests don't run under Thai formatting.
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // An offer created under th-TH, which uses the Buddhist calendar, must still be read
            // correctly after switching to en-US.
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            Run("tick 0.1");
            int hours = PlayerPrefs.GetInt("OFFER_DUR");
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Run("call PlayManager.HomeCall", "tick 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("OFFER_AVAIL"));
            Assert.StartsWith((hours - 1).ToString("00") + ":59:", PM.SpacialOfferTimer.text);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void UnlockButtonsStayWhileNothingIsBought()
    {
        // Before any purchase, the unlock buttons are shown or interactable after the offer panel
        // opens.
        Run("call PlayManager.SceneTwo", "tick 0.1", "call PlayManager.spacialOfferCall");
        Assert.True(PM.unclockJobsButton.activeSelf && PM.unclockJobsButton2.interactable && PM.unclockTrucksButton2.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("unlockAllJobs"));
        // Setting both purchase flags and rerunning SpacialPurchaseCheck has to hide or disable
        // the unlock buttons.
        PlayerPrefs.SetInt("unlockAllJobs", 1);
        PlayerPrefs.SetInt("UnlockAllTruck", 1);
        Run("call PlayManager.SpacialPurchaseCheck");
        Assert.False(PM.unclockJobsButton.activeSelf || PM.unclockJobsButton2.interactable || PM.unclockTrucksButton3.interactable);
    }

    [Theory]
    [InlineData(0, 400)]
    [InlineData(1, 700)]
    public void RewardedAdPaysCoins(int index, int money)
    {
        // Money starts from the seeded 200, so ad 0 adds 200 (giving 400) and ad 1 adds 500
        // (giving 700). The gold label must match the new total.
        Run("tick 0.1", "call UnityAdsExample.buttonIndexShow " + index, "call UnityAdsExample.FreeCashMenu");
        Assert.Equal(money, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(money.ToString(), PM.GoldText.text);
        Assert.True(PM.AdAvailable);
    }

    [Fact]
    public void RewardedAdsMendTheJob()
    {
        AcceptJob(0);
        // After a hit of 40, rewarded ad 2 sets the goods-damage slider to 75.
        Run("hit 40", "call UnityAdsExample.buttonIndexShow 2", "call UnityAdsExample.ShowRewardedAd");
        Assert.Equal(75, PM.GoodsDamageSlider.value);
        // The counter is stopped first so the test can show that ad 3 restarts it and adds one
        // minute.
        TImerScript.instance.startCounter = false;
        float minutes = TImerScript.instance.minutes;
        Run("call UnityAdsExample.buttonIndexShow 3", "call UnityAdsExample.ShowRewardedAd");
        Assert.True(TImerScript.instance.startCounter);
        Assert.Equal(minutes + 1, TImerScript.instance.minutes);

        Run("go DropPoint", "tick 4");
        int paid = PlayerPrefs.GetInt("MyMoney");
        float total = NewDropPoint.instance._toRb._rewards;
        // Ad 4 pays the job's reward a second time and doubles _rewards. For example, a 300 reward
        // adds 300 coins and leaves _rewards at 600.
        Run("call UnityAdsExample.buttonIndexShow 4", "call UnityAdsExample.ShowRewardedAd");
        Assert.Equal(paid + (int)total, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(2 * total, NewDropPoint.instance._toRb._rewards);
    }

    [Fact]
    public void AdFlagsTurnAdsOff()
    {
        PlayerPrefs.SetInt("NoAds", 1);
        PlayerPrefs.SetInt("AdRemove", 1);
        // With both ad flags set, the free-cash ad pays nothing, so money stays at the seeded 200,
        // and no interstitial appears.
        Run("tick 0.1", "call UnityAdsExample.buttonIndexShow 0", "call UnityAdsExample.FreeCashMenu", "call UnityAdsExample.ShowSkipableAd");
        Assert.Equal(200, PlayerPrefs.GetInt("MyMoney"));
        Assert.False(PM.AdAvailable);
        Assert.DoesNotContain("Interstitial shown", Run("call chart_Ads.ShowAds"));
        // Clearing AdRemove alone, with NoAds still 1, lets the skippable ad play again.
        PlayerPrefs.SetInt("AdRemove", 0);
        Assert.Contains("Ad shown", Run("call UnityAdsExample.ShowSkipableAd"));
        Assert.True(PM.AdAvailable);
    }

    [Fact]
    public void InterstitialIsShownWhenCachedAndOneAdObjectLivesOn()
    {
        Run("tick 0.1");
        // The instances are captured before any scene change so they can be compared by reference
        // afterwards.
        var ads = chart_Ads.chart_AdsInstance;
        var consent = Admob_Consent._Instance;
        Assert.Contains("Interstitial shown", Run("call chart_Ads.ShowAds"));
        // An immediate second ShowAds call shows nothing, because the interstitial must be cached
        // again first.
        Assert.DoesNotContain("Interstitial shown", Run("call chart_Ads.ShowAds"));
        // After two scene loads, exactly one chart_Ads and one Admob_Consent exist, and they are
        // the objects captured at the start.
        Assert.Contains("Interstitial shown", Run("call PlayManager.SceneTwo", "tick 0.1", "call PlayManager.PauseRetry", "tick 0.1"));
        Assert.Same(ads, chart_Ads.chart_AdsInstance);
        Assert.Same(consent, Admob_Consent._Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<chart_Ads>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Admob_Consent>());
    }
}
