/*
 * Drives the play scene through text commands passed to Run: calls on scene scripts, ticks of play
 * time, field sets and moves to named markers. It then reads the truck's components and the HUD
 * objects to check what each control did. Most tests first call PlayManager.SceneTwo and tick half
 * a second before acting. Toggles are called twice so that both directions are checked. Several
 * checks depend on tick lengths, so changing a blink period, door speed or settle time changes
 * which tick sees the result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Truck controls, views and HUD, settings and pause.</summary>
public class ControlsTests : SceneTest
{
    /// <summary>
    /// Icons are read through their Image's enabled flag, not through the GameObject's active
    /// state.
    /// </summary>
    static bool IconOn(GameObject icon) { return icon.GetComponent<Image>().enabled; }

    [Fact]
    public void LightsHornHandbrakeAndGear()
    {
        // Each toggle is called twice: the first call must switch the state on and the second must
        // switch it back, so a handler that only ever sets the state fails the second assert.
        Run("call PlayManager.SceneTwo", "tick 0.5", "call PlayManager.HeadLightON");
        Assert.True(Truck.GetComponent<RCCCarControllerV2>().headLightsOn);
        Assert.True(IconOn(PM.HeadLight_On_UI));
        Run("call PlayManager.HeadLightON");
        Assert.False(IconOn(PM.HeadLight_On_UI));

        Run("call PlayManager.HornPlay");
        Assert.True(Truck.GetComponent<SoundManager>().Horn.isPlaying);

        // The handbrake is checked through the truck body's constraints: on freezes position only,
        // and off clears them back to None.
        Run("call PlayManager.HandBreackButton");
        Assert.Equal(RigidbodyConstraints.FreezePosition, Truck.GetComponent<Rigidbody>().constraints);
        Assert.True(IconOn(PM.HandBrake_UI));
        Run("call PlayManager.HandBreackButton");
        Assert.Equal(RigidbodyConstraints.None, Truck.GetComponent<Rigidbody>().constraints);

        // The first gear change is expected to show GBI, hide GFI and clear GearUp; the second
        // call sets GearUp again.
        Run("call PlayManager.GearChange");
        Assert.True(PM.GBI.activeSelf);
        Assert.False(PM.GFI.activeSelf);
        Assert.False(PM.GearUp);
        Run("call PlayManager.GearChange");
        Assert.True(PM.GearUp);
    }

    [Fact]
    public void IndicatorsBlinkEveryHalfSecondUntilSwitchedOff()
    {
        // The extra 0.02 s puts this check just past the first half-second switch, so a check 0.5
        // s later lands just past the next switch, where the left lamp and its icon are both off.
        Run("call PlayManager.SceneTwo", "tick 0.5", "call PlayManager.TurnLeft", "tick 0.52");
        var lights = Truck.GetComponent<LightManager>();
        Assert.True(lights.LightLeft[0].activeSelf && IconOn(PM.LeftIn));
        Assert.False(lights.LightRight[0].activeSelf);
        Run("tick 0.5");
        Assert.False(lights.LightLeft[0].activeSelf || IconOn(PM.LeftIn));

        Run("call PlayManager.TurnBothOn", "tick 0.52");
        Assert.True(lights.LightLeft[0].activeSelf && lights.LightRight[0].activeSelf && IconOn(PM.RightIn));
        // A second TurnBothOn is expected to stop the blinking: two seconds later both lamps are
        // off, not caught in an on phase.
        Run("call PlayManager.TurnBothOn", "tick 2");
        Assert.False(lights.LightLeft[0].activeSelf || lights.LightRight[0].activeSelf);

        // Switching right off in the middle of a cycle must leave the lamp dark at the next half
        // second and a full second later, so no pending blink lights it again.
        Run("call PlayManager.TurnRight", "tick 0.52", "call PlayManager.TurnRight", "tick 0.5");
        Assert.False(lights.LightRight[0].activeSelf);
        Run("tick 1");
        Assert.False(lights.LightRight[0].activeSelf);
    }

    [Fact]
    public void DoorMovesToItsMarkersAndOpensForSeatedPassengers()
    {
        // After 0.5 s the door is 0.5 from its closed marker, which means it moves one unit per
        // second. By 1.1 s it sits exactly on the open marker, because Vector3.MoveTowards returns
        // the target itself once it is within reach, so exact equality holds.
        Run("call PlayManager.SceneTwo", "tick 0.5", "call ManagerOnTruck.DoorActiveCall", "tick 0.5");
        var m = Truck.GetComponent<ManagerOnTruck>();
        Assert.Equal(0.5f, Vector3.Distance(m.Door.transform.position, m.DoorClose.transform.position), 2);
        Run("tick 0.6");
        Assert.Equal(m.DoorOpen.transform.position, m.Door.transform.position);
        Run("call ManagerOnTruck.DoorActiveCall", "tick 1.1");
        Assert.Equal(m.DoorClose.transform.position, m.Door.transform.position);

        AcceptJob(0);
        // With a job accepted and the truck at pick point 0, switching AutoDoor on is expected to
        // open the door within 0.1 s.
        Run("go PickPoint 0", "tick 2", "set ManagerOnTruck.AutoDoor true", "tick 0.1");
        Assert.True(Truck.GetComponent<ManagerOnTruck>().DoorOn);
    }

    [Fact]
    public void EngineStartShowsItsIcon()
    {
        Run("call PlayManager.SceneTwo", "tick 0.5", "call NewUIManager.StartEngine", "tick 0.1");
        Assert.True(Truck.GetComponent<RCCCarControllerV2>().engineRunning);
        Assert.True(IconOn(PM.EngineStart_UI));
        // PanelSettings 4 is the pause (see PauseAndControlChoices), and pausing hides the engine
        // icon.
        Run("call PlayManager.PanelSettings 4", "tick 0.1");
        Assert.False(IconOn(PM.EngineStart_UI));
    }

    [Fact]
    public void TrailersStepWithWrapAround()
    {
        // Trailer mode needs CoachBusActive off. TrailerSet 2 is expected to show the trailer with
        // loader 2 and the second wheel set, and to make Com2 the trailer's centre of mass.
        Run("call PlayManager.SceneTwo", "tick 0.5", "set PlayManager.CoachBusActive false", "call PlayManager.TrailerSet 2");
        var tm = Truck.GetComponent<TrailerManager>();
        Assert.True(tm.Trailer.activeSelf && tm.PlayerLoader[2].activeSelf);
        Assert.True(tm.wheelsActive2[0].activeSelf && !tm.wheelsActive1[0].activeSelf);
        Assert.Equal(tm.Com2.transform, tm.Trailer.GetComponent<RCCTruckTrailer>().COM);
        // Next from index 2 wraps to 0, so 2 is the last trailer index, and Pre from 0 wraps back
        // to 2. Each step also swaps the loader, the wheel set and the centre of mass.
        Run("call PlayManager.TrailerNext");
        Assert.Equal(0, tm.CurrentTrailer);
        Assert.True(tm.wheelsActive1[0].activeSelf && !tm.PlayerLoader[2].activeSelf);
        Assert.Equal(tm.Com1.transform, tm.Trailer.GetComponent<RCCTruckTrailer>().COM);
        Run("call PlayManager.TrailerPre");
        Assert.Equal(2, tm.CurrentTrailer);
        // With CoachBusActive on, TrailerNext is expected to leave the index where it is.
        Run("set PlayManager.CoachBusActive true", "call PlayManager.TrailerNext");
        Assert.Equal(2, tm.CurrentTrailer);
    }

    [Fact]
    public void CameraViewSixHidesMetersAndDriver()
    {
        // CameraCount is set directly, and the 0.1 s tick lets the scene apply it: view 6 hides
        // all five meters and the driver, and view 2 brings them back.
        Run("call PlayManager.SceneTwo", "tick 0.5", "set PlayManager.CameraCount 6", "tick 0.1");
        var meters = new[] { PM.Meter1, PM.Meter2, PM.Meter3, PM.Meter4, PM.Meter5 };
        Assert.All(meters, m => Assert.False(m.activeSelf));
        Assert.False(Truck.GetComponent<ManagerOnTruck>().Driver.activeSelf);
        Run("set PlayManager.CameraCount 2", "tick 0.1");
        Assert.All(meters, m => Assert.True(m.activeSelf));
        Assert.True(Truck.GetComponent<ManagerOnTruck>().Driver.activeSelf);

        // StartCameraUI reads the count at the time of the call: view 1 hides the play panel and
        // view 3 shows it.
        Run("set PlayManager.CameraCount 1", "call PlayManager.StartCameraUI");
        Assert.False(PM.PlayPanel.activeSelf);
        Run("set PlayManager.CameraCount 3", "call PlayManager.StartCameraUI");
        Assert.True(PM.PlayPanel.activeSelf);
    }

    [Fact]
    public void MinimapAnchorsFollowFullScreen()
    {
        // MapClick with isFullScreen set is expected to centre the minimap's anchors at 0.5, and
        // MiniMapCall with it cleared returns anchorMin.x to 0.
        Run("call PlayManager.SceneTwo", "tick 0.5", "set bl_MiniMap.isFullScreen true", "call PlayManager.MapClick");
        var rect = PM.MiniMap.GetComponent<RectTransform>();
        Assert.Equal(0.5f, rect.anchorMin.x);
        Assert.Equal(0.5f, rect.anchorMax.y);
        Run("set bl_MiniMap.isFullScreen false", "call PlayManager.MiniMapCall");
        Assert.Equal(0f, rect.anchorMin.x);
    }

    [Fact]
    public void GoodsInfoTogglesAndShowsTheJob()
    {
        // The accepted job reads Harbor City to Hill Town, 3 km and 3 min, and the info text joins
        // distance, time and cargo with newlines.
        AcceptJob(1);
        Run("call PlayManager.GetGoodsInfo");
        Assert.True(PM.GoodsInfoPanel.activeSelf);
        Assert.Equal("Harbor City-Hill Town", PM.InfoTitleText.text);
        Assert.Equal("Distance = 3 km\nTime = 3 min\nCargo", PM.GoodsInfoText.text);
        Run("call PlayManager.GetGoodsInfo");
        Assert.False(PM.GoodsInfoPanel.activeSelf);
        // TutorialSetting 1 is expected to close both tutorial panels.
        Run("call PlayManager.TutorialSetting 1");
        Assert.False(PM.TutorialPanel.activeSelf || PM.NewTut.activeSelf);
    }

    [Fact]
    public void PauseAndControlChoices()
    {
        // PanelSettings 4 pauses: time scale 0, the pause panel open with settings showing, and no
        // back button.
        Run("call PlayManager.SceneTwo", "tick 0.5", "call PlayManager.PanelSettings 4");
        Assert.Equal(0, Time.timeScale);
        Assert.True(PM.PausePanel.activeSelf && PM.SettingPanel.activeSelf && !PM.SettingBack.activeSelf);
        // Choice 13 saves ControlsSet 1 and shows SteerOn, but the wheel stays disabled while the
        // game is paused. Only after GameContinue and choice 1, with time running again, does
        // steeringWheelControl turn on.
        Run("call PlayManager.PanelSettings 13", "tick 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlsSet"));
        Assert.True(PM.PausePanel.activeSelf && PM.SteerOn.activeSelf);
        Assert.False(Truck.GetComponent<RCCCarControllerV2>().steeringWheelControl);
        Run("call PlayManager.GameContinue", "call PlayManager.PanelSettings 1", "tick 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Truck.GetComponent<RCCCarControllerV2>().steeringWheelControl);

        // Choice 15 stores 3 and turns on accelerometer steering. Choice 14 stores 2, clears both
        // SteeringGet and the accelerometer, and shows the touch control instead of the wheel.
        Run("call PlayManager.PanelSettings 15");
        Assert.Equal(3, PlayerPrefs.GetInt("ControlsSet"));
        Assert.True(Truck.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
        Run("call PlayManager.PanelSettings 14");
        Assert.Equal(2, PlayerPrefs.GetInt("ControlsSet"));
        Assert.False(PM.SteeringGet || Truck.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
        Assert.True(PM.TouchOn.activeSelf && !PM.SteerOn.activeSelf);

        // CheckControls reads ControlsSet back from PlayerPrefs, so a stored 1 restores the wheel
        // choice without any panel call.
        PlayerPrefs.SetInt("ControlsSet", 1);
        Run("call PlayManager.CheckControls");
        Assert.True(PM.SteeringGet && PM.SteerOn.activeSelf);
    }

    [Fact]
    public void SteeringChoiceOfTheUIManager()
    {
        // SteeringSelect stores 1 under a separate key, con, and swaps the steering button's
        // sprite to the one named steer on; in the stubs, sprites are only named placeholders.
        Run("call PlayManager.SceneTwo", "tick 0.5", "call NewUIManager.SteeringSelect");
        var ui = NewUIManager.instance;
        Assert.Equal(1, PlayerPrefs.GetInt("con"));
        Assert.Equal("steer on", ui._steeringButtons.GetComponent<Image>().sprite.name);
        var car = Truck.GetComponent<RCCCarControllerV2>();
        // Pausing through the UI manager turns off both the wheel and GUI.enabled, and continuing
        // turns both back on.
        ui.PausePannel();
        Assert.False(car.steeringWheelControl || GUI.enabled);
        ui.ContinuePauseButton();
        Assert.True(car.steeringWheelControl && GUI.enabled);
        Run("call NewUIManager.ButtonControl");
        Assert.Equal("buttons on", ui._buttonsCOntrols.GetComponent<Image>().sprite.name);
        // After ButtonControl has picked buttons, SteeringOrButtons is expected to leave wheel
        // steering off.
        ui.SteeringOrButtons();
        Assert.False(car.steeringWheelControl);
    }

    [Fact]
    public void SoundFollowsTheSliders()
    {
        Run("call PlayManager.SceneTwo", "tick 0.5");
        // The sliders are set from the test and take effect on the next tick: the horn follows the
        // effect slider and the background music follows the music slider.
        PM.EffectSlider.value = 0.3f;
        PM.MusicSlider.value = 0.6f;
        Run("tick 0.1");
        var sound = Truck.GetComponent<SoundManager>();
        Assert.Equal(0.3f, sound.Horn.volume);
        Assert.Equal(0.6f, sound.BGMusic.volume);
        // Each PlayMusic call flips BGMusic.playOnAwake, first to false and then back to true.
        Run("call SoundManager.PlayMusic");
        Assert.False(sound.BGMusic.playOnAwake);
        Run("call SoundManager.PlayMusic");
        Assert.True(sound.BGMusic.playOnAwake);
    }

    [Fact]
    public void ResetLinksAndQuit()
    {
        // Half a second of play is enough for MyMoney to be saved, and ResetSaveData must remove
        // it.
        Run("tick 0.5");
        Assert.True(PlayerPrefs.HasKey("MyMoney"));
        Run("call PlayManager.ResetSaveData");
        Assert.False(PlayerPrefs.HasKey("MyMoney"));
        // Run returns the printed output, and the stub's Application.OpenURL prints the link it
        // gets, so this check sees the address passed to MoreGames.
        Assert.Contains("OpenURL: https://example.org/games", Run("call PlayManager.MoreGames https://example.org/games"));
        // QuitGame is expected to store ChartBoostOn as 1 and to set the host's quit flag through
        // Application.Quit.
        Run("call PlayManager.QuitGame");
        Assert.Equal(1, PlayerPrefs.GetInt("ChartBoostOn"));
        Assert.True(StandIn.Host.QuitRequested);
    }
}
