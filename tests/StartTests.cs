/*
 * Covers the first start: the seeded progress values, the garage and play layouts, browsing and
 * buying trucks, the city-map choice that moves the spawn point and the buttons that load each
 * scene. Money spent in the garage is read back from PlayerPrefs, and each scene switch first
 * shows a loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void FirstStartSeedsProgressAndLaysOutEachScene()
    {
        // A first start stays in the garage scene and seeds 200 coins, truck 0, spawn 0, the
        // tutorial flag and the guest name.
        Run("tick 0.1");
        Assert.Equal("garage", SceneManager.GetActiveScene().name);
        Assert.True(PM.HomeGarage.activeSelf);
        Assert.False(PM.PlayPanel.activeSelf);
        Assert.Equal(200, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("Guest", PM.PlayerNameText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("ThisTruck"));
        Assert.Equal(0, PlayerPrefs.GetInt("SpawnPoint"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal("BUS STATION - Harbor City", PM.CityNameText.text);
        Assert.Equal("$750", PM.CostText[1].text);

        Run("call PlayManager.SceneTwo", "tick 0.1");
        Assert.True(PM.PlayPanel.activeSelf);
        Assert.False(PM.HomeGarage.activeSelf);
        // With the default spawn point 0, the truck is placed at "Spawn 0".
        Assert.Equal(Named("Spawn 0").transform.position, Truck.transform.position);
    }

    [Fact]
    public void GarageBrowsesAndBuysTrucks()
    {
        PlayerPrefs.SetInt("MyMoney", 600);
        // From truck 0, TruckPrev wraps around to the last truck, bus5, which costs 5000 and can't
        // be driven yet.
        Run("tick 0.1", "call PlayManager.TruckPanelC", "call PlayManager.TruckPrev", "tick 0.1");
        Assert.Equal("bus5", PM.NameText.text);
        Assert.Equal("$ 5000", PM.PriceText.text);
        Assert.False(PM.DriveButton.interactable);

        // Two TruckNext calls from the last truck wrap to truck 1, which shows three speed bars.
        Run("call PlayManager.TruckNext", "call PlayManager.TruckNext", "tick 0.1", "call TruckConfig.CurTruck");
        Assert.Equal(1, PlayerPrefs.GetInt("ThisTruck"));
        Assert.Equal(3, System.Array.FindAll(Object.FindObjectOfType<TruckConfig>().speed, b => b.activeSelf).Length);
        // Buying truck 1 with 600 coins leaves 100, so it costs 500. Truck1 then reads 0 and
        // driving is enabled.
        Run("call PlayManager.BuyTruck", "tick 0.1");
        Assert.Equal(100, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("Truck1"));
        Assert.True(PM.DriveButton.interactable);
        Assert.False(PM.BuyInGarage.activeSelf);

        // Truck 2 still reads 1000, and with only 100 coins the purchase shows the no-coin prompt
        // and leaves money unchanged.
        Run("call PlayManager.TruckNext", "call PlayManager.BuyTruck", "tick 0.1");
        Assert.True(PM.NoCoinPromptPanel.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Truck2"));
    }

    [Fact]
    public void CityMapSavesThePointAndMovesTheSpawn()
    {
        // Choosing map point 1 saves MapSelected as 1.
        Run("tick 0.1", "call UIAnimation.GarageToCityMap", "tick 0.1", "call MapSelection.SelectPoint 1");
        Assert.Equal(1, PlayerPrefs.GetInt("MapSelected"));

        Run("call PlayManager.HomeCall", "tick 0.1", "call UIAnimation.GarageToCityMap", "tick 0.1");
        var map = Object.FindObjectOfType<MapSelection>();
        // After a scene reload, point 1 is drawn as selected and SpawnPoint is 3, so the truck
        // starts at "Spawn 3".
        Assert.Equal("selected", map.MapPoint[1].sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("SpawnPoint"));
        Run("call PlayManager.SceneTwo", "tick 0.1");
        Assert.Equal(Named("Spawn 3").transform.position, Truck.transform.position);
    }

    [Theory]
    [InlineData("SceneTwo", "PlayOne")]
    [InlineData("Retry", "PlayOne")]
    [InlineData("SceneThree", "Home")]
    [InlineData("PauseRetry", "Home")]
    [InlineData("HomeCall", "garage")]
    [InlineData("Levelcomp_HomeCall", "garage")]
    public void SceneButtonsLoadTheirScenes(string method, string scene)
    {
        Run("call PlayManager.SceneTwo", "tick 0.1");
        // The loading screen is captured before the call and must be visible at once, and the
        // named scene is active after a 0.1-second tick.
        var loading = PM.LoadingScreen;
        Run("call PlayManager." + method);
        Assert.True(loading.activeSelf);
        Run("tick 0.1");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
