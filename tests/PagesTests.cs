/*
 * Checks UIAnimation's page changes. Each page call sets screenNum (0 garage, 1 store, 2 settings,
 * 3 city map, 4 job, 5 complete), activates a panel and records "forward" or "backwards" in the
 * tween's played field. Escape and ExitToGame depend on that screen number: ExitToGame reopens
 * whichever screen was recorded. The tests also cover prompts and the loading panel, which hides
 * itself after a short delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>UIAnimation's pages, Escape and the exit panel, prompts and the loading panel.</summary>
public class PagesTests : SceneTest
{
    /// <summary>
    /// Shortcut to the singleton that every test reads.
    /// </summary>
    static UIAnimation Anim { get { return UIAnimation.instance; } }

    [Theory]
    [InlineData("GarageToStore", 1, "StorePanel", "StorePage", "forward")]
    [InlineData("GarageToSettings", 2, "SettingPanel", "SettingsPage", "forward")]
    [InlineData("GarageToCityMap", 3, "CityMapPanel", "CityMapPage", "forward")]
    [InlineData("GameToJobPage", 4, "JobPanel", "JobPage", "forward")]
    [InlineData("CompleteJob", 5, "CompletePanel", "JobCompletePage", "forward")]
    public void PagesOpenTheirGroupsAndSetTheScreen(string page, int screen, string panel, string group, string played)
    {
        // Each row pairs a page method with its screen number, the panel it must activate and the
        // object whose tween must have played forward.
        Run("tick 0.5", "call UIAnimation." + page);
        Assert.Equal(screen, Anim.screenNum);
        Assert.True(Named(panel).activeInHierarchy);
        Assert.Equal(played, Named(group).GetComponent<DG.Tweening.DOTweenAnimation>().played);
    }

    [Fact]
    public void PagesCloseBackToTheGarage()
    {
        Run("tick 0.5", "call UIAnimation.GarageToStore", "call UIAnimation.StoreToGarage");
        Assert.Equal(0, Anim.screenNum);
        Assert.Equal("backwards", Anim.Store[0].played);
        Assert.True(PM.HomeGarage.activeSelf);
        Assert.Equal("forward", Anim.HomePage[0].played);
        // Opening settings stops time, and closing it restores a scale of 1 and clears PauseGame.
        Run("call UIAnimation.GarageToSettings");
        Assert.Equal(0, Time.timeScale);
        Run("call UIAnimation.SettingsToGarage");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("backwards", Anim.SettingsPage[0].played);
        Assert.False(PM.PauseGame);
        Run("call UIAnimation.GarageToCityMap", "call UIAnimation.CityMapToGarage");
        Assert.Equal(0, Anim.screenNum);
        Assert.Equal("backwards", Anim.CityMap[0].played);
        // MapToGarage returns to screen 0 like CityMapToGarage, and it also replays the home page
        // forward.
        Run("call UIAnimation.GarageToCityMap", "call UIAnimation.MapToGarage");
        Assert.Equal("forward", Anim.HomePage[0].played);
        Assert.Equal(0, Anim.screenNum);
        // PageToHome plays both the fade panel and the home page backwards.
        Run("call UIAnimation.PageToHome");
        Assert.Equal("backwards", Anim.FadePanel.played);
        Assert.Equal("backwards", Anim.HomePage[0].played);
    }

    [Fact]
    public void JobAndCompletePagesGoBackToTheGame()
    {
        PlayerPrefs.SetInt("ControlsSet", 1);
        Run("call PlayManager.SceneTwo", "tick 0.5");
        Anim.JobPage[0].hasOnComplete = true;
        Run("call UIAnimation.GameToJobPage");
        Assert.True(PM.JobPanel.activeSelf);
        // Leaving the job page restores the play panel, the minimap and the steering.
        Run("call UIAnimation.JobPageToGame");
        Assert.False(PM.JobPanel.activeSelf);
        Assert.True(PM.PlayPanel.activeSelf && PM.MinMapObj.activeSelf && PM.SteeringGet);
        // Closing the complete page returns to screen 0 and plays its group backwards.
        Run("call UIAnimation.CompleteJob", "call UIAnimation.CompleteToGame");
        Assert.False(PM.CompletePanel.activeSelf);
        Assert.Equal(0, Anim.screenNum);
        Assert.Equal("backwards", Anim.JobCompletePage[0].played);
    }

    [Fact]
    public void InfoAndExitButtons()
    {
        Run("tick 0.5", "call UIAnimation.InfoActive");
        Assert.Equal("forward", Anim.InfoPanel.played);
        Assert.True(PM.InfoPanel.activeSelf);
        // InfoActive toggles, so a second call hides the info panel.
        Run("call UIAnimation.InfoActive");
        Assert.False(PM.InfoPanel.activeSelf);
        // The exit panel comes with the fade setting panel, and ExitToGame from the garage brings
        // the garage back.
        Run("call UIAnimation.ExitOnButton");
        Assert.True(PM.ExitPanel.activeSelf);
        Assert.True(Anim.FadeSettingPanel.gameObject.activeSelf);
        Run("call PlayManager.ExitToGame");
        Assert.False(PM.ExitPanel.activeSelf);
        Assert.True(PM.HomeGarage.activeSelf);
    }

    [Fact]
    public void EscapeOpensSettingsInPlayAndTheExitPanelElsewhere()
    {
        // In the garage, Escape opens the exit menu and leaves settings closed.
        Run("tick 0.5", "key Escape");
        Assert.True(PM.ExitPanel.activeSelf);
        Assert.Equal("forward", Anim.ExitMenu[0].played);
        Assert.False(PM.SettingPanel.activeSelf);

        Run("call PlayManager.SceneTwo", "tick 0.5");
        Anim.SettingsPage[0].hasOnComplete = true;
        // In the play scene, the same key opens settings and pause instead, stops time and sets
        // screen 2. The exit menu's tween stays at "none".
        Run("key Escape");
        Assert.True(PM.SettingPanel.activeSelf && PM.PausePanel.activeSelf);
        Assert.False(PM.ExitPanel.activeSelf);
        Assert.Equal("none", Anim.ExitMenu[0].played);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Anim.screenNum);
    }

    [Theory]
    [InlineData(1, "StorePanel")]
    [InlineData(3, "CityMapPanel")]
    [InlineData(4, "JobPanel")]
    [InlineData(5, "CompletePanel")]
    public void ExitToGameReturnsToTheScreenItCameFrom(int screen, string panel)
    {
        Run("call PlayManager.SceneTwo", "tick 0.5", "key Escape");
        // Overwriting screenNum after Escape chooses the screen that ExitToGame reopens. For
        // example, 4 reopens JobPanel with time running and the fade panel hidden.
        Anim.screenNum = screen;
        Run("call PlayManager.ExitToGame");
        Assert.True(Named(panel).activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Anim.FadeSettingPanel.gameObject.activeSelf);
    }

    [Fact]
    public void PromptsAndLoadingPanel()
    {
        // The seeded 200 coins are less than the next truck's 500, so buying shows the no-coin
        // prompt.
        Run("tick 0.5", "call PlayManager.TruckPanelC", "call PlayManager.TruckNext", "call PlayManager.BuyTruck");
        Assert.True(PM.NoCoinPromptPanel.activeSelf);
        // PromptToStore closes the prompt and moves to the store screen, 1.
        Run("call PlayManager.PromptToStore");
        Assert.False(PM.NoCoinPromptPanel.activeSelf);
        Assert.Equal(1, Anim.screenNum);
        // SuccessPromtCall toggles the purchase-success prompt.
        Run("call PlayManager.SuccessPromtCall");
        Assert.True(PM.IAPSuccesPrompt.activeSelf);
        Run("call PlayManager.SuccessPromtCall");
        Assert.False(PM.IAPSuccesPrompt.activeSelf);

        var ui = NewUIManager.instance;
        Run("call NewUIManager.EnableLoadingPannel");
        Assert.True(ui._loadingPannel.activeSelf);
        Run("call NewUIManager.DisableLoadingPannel");
        Assert.False(ui._loadingPannel.activeSelf);
        // Drive shows the loading panel at once. After 0.4 seconds the panel is hidden, the
        // homeScr-tagged object is gone and the camera follows the truck's parent, while the
        // active scene is still garage.
        Run("call NewUIManager.Drive");
        Assert.True(ui._loadingPannel.activeSelf);
        Run("tick 0.4");
        Assert.False(ui._loadingPannel.activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("homeScr"));
        Assert.Equal(Truck.transform.parent, RCCCarCamera.instance.playerCar);
        Assert.True(GUI.enabled);
        Assert.Equal("garage", SceneManager.GetActiveScene().name);
    }
}
