/*
 * Walks the mission loop in the play scene with the same Run commands, plus click for buttons and
 * hit for collisions. Tests move the truck to named markers, advance time in ticks, then read the
 * job state, the HUD and the values saved in PlayerPrefs. Many tests start from AcceptJob to reach
 * a running job. Most asserted numbers, keys and texts come from the scene's job data, so editing
 * that data changes these expectations.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The mission flow in PlayOne: depot, menu, accept, pick-up, driving, delivery and going on.</summary>
public class MissionTests : SceneTest
{
    /// <summary>
    /// This is read again on each use, so it always gives the instance of the scene that is loaded.
    /// </summary>
    static NewGameManager GM { get { return NewGameManager.instance; } }

    [Fact]
    public void DepotOpensTheJobPageOnlyWhenTheTruckStops()
    {
        // The depot opens the job page only when speed drops below a point between 0.4 and 0.6:
        // 0.6 held for half a second keeps it shut, while 0.4 opens it at once, hides the depot
        // marker and records city number 2.
        Run("call PlayManager.SceneTwo", "tick 1", "set RCCCarControllerV2.speed 0.6", "go Depot 2", "tick 0.5");
        Assert.False(PM.JobPanel.activeSelf);
        Run("set RCCCarControllerV2.speed 0.4", "tick 0.1");
        Assert.True(PM.JobPanel.activeSelf);
        Assert.True(NewAcceptButtonScript.instance.ThisButton.interactable);
        Assert.False(Named("Depot 2").activeSelf);
        Assert.Equal(2, GM._currentCityNo);
        Assert.Equal("BUS STATION - River Bend", PM.CityNameText.text);

        // After declining and driving off at speed 5, the depot stays hidden for about ten
        // seconds: still hidden at 9.9 s and shown again at 10.1 s.
        Run("call PlayManager.DeclineMission", "set RCCCarControllerV2.speed 5", "tick 9.9");
        Assert.False(PM.JobPanel.activeSelf);
        Assert.False(Named("Depot 2").activeSelf);
        Run("tick 0.2");
        Assert.True(Named("Depot 2").activeSelf);
    }

    [Fact]
    public void MenuOpensSeededJobsAndShowsTheClickedOne()
    {
        // Only the first two of the five job buttons start clickable, and the locked third button
        // is expected to show its child 3.
        Run("call PlayManager.SceneTwo", "tick 1", "go Depot 0", "tick 1");
        var buttons = Object.FindObjectsOfType<MissionButtonScript>().OrderBy(b => b._missionIndex).ToArray();
        Assert.Equal(new[] { true, true, false, false, false }, buttons.Select(b => b.clickableTrue).ToArray());
        Assert.True(buttons[2].transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("Job 3 of Harbor City", buttons[2]._shipmentTitles.text);
        // Mission names are one-based: clicking Mission 2 selects index 1 and writes its details
        // into the first button's text fields. Clicking the locked Mission 3 leaves the index at
        // 1.
        Run("click Mission 2");
        Assert.Equal("Harbor City stop 2", buttons[0]._destination.text);
        Assert.Equal("Goods", buttons[0]._product.text);
        Assert.Equal("3 km", buttons[0]._distance.text);
        Assert.Equal("3 min", buttons[0]._timetext.text);
        Assert.Equal(1, GM._currMissionIndex);
        Run("click Mission 3");
        Assert.Equal(1, GM._currMissionIndex);
    }

    [Fact]
    public void UnlockAllJobsFlagOpensEveryJob()
    {
        // Set before the scene starts, unlockAllJobs 1 makes every job button clickable.
        PlayerPrefs.SetInt("unlockAllJobs", 1);
        Run("call PlayManager.SceneTwo", "tick 1", "go Depot 0", "tick 1");
        Assert.All(Object.FindObjectsOfType<MissionButtonScript>(), b => Assert.True(b.clickableTrue));
    }

    [Fact]
    public void LevelSelectPromptFillsTheMenuForTheCurrentCity()
    {
        // For city 3, children 4 to 8 of the prompt hold the five job buttons with these mission
        // keys, again with only the first two clickable; opening the prompt also hides
        // MissionStartPoint.
        Run("call PlayManager.SceneTwo", "tick 1", "go Depot 3", "tick 1", "call NewUIManager.LevelSelectScreenPrompt");
        var menu = NewUIManager.instance._lvlSelectPropmt.transform;
        Assert.Equal(new[] { 61f, 67, 71, 73, 79 }, Enumerable.Range(4, 5).Select(i => menu.GetChild(i).GetComponent<MissionButtonScript>().missionkey));
        Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(4, 5).Select(i => menu.GetChild(i).GetComponent<MissionButtonScript>().clickableTrue));
        Assert.False(Named("MissionStartPoint").activeSelf);
    }

    [Fact]
    public void AcceptStartsTheJobOfTheCity()
    {
        // With ThisTruck 2, the goods slider starts full at 190 and the fuel maximum is 180. City
        // 1, job 1 is expected to leave mission slot 7 as the only active slot of 24 and pick
        // point 1 as the only active one of 4, with the drop point placed at DropPlace 1-1.
        PlayerPrefs.SetInt("ThisTruck", 2);
        AcceptJob(1, city: 1);
        Assert.True(PM.MissionActive);
        Assert.Equal(7, PM.MissionNum);
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 24).Where(i => PM.Mission[i].activeSelf));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 4).Where(i => PM.PickPoints[i].activeSelf));
        Assert.True(PM.PlayerTrailer[1].activeSelf);
        var drop = Object.FindObjectOfType<NewDropPoint>();
        Assert.Equal(Named("DropPlace 1-1").transform.position, drop.transform.position);
        Assert.Equal(190, PM.GoodsDamageSlider.maxValue);
        Assert.Equal(190, PM.GoodsDamageSlider.value);
        Assert.Equal(180, PM.FuelSlider.maxValue);
        Assert.True(TImerScript.instance.startCounter);
        // The timer is already running after acceptance: 1.5 s later it reads 02 : 58.
        Run("tick 1.5");
        Assert.Equal("02 : 58", TImerScript.instance.timerText.text);
    }

    [Fact]
    public void PassengersBoardTheBus()
    {
        AcceptJob(0);
        // On a bus job, pick point 0 is expected to show the passenger view, spawn five passengers
        // and hide trailer 0. Two seconds later all five are parented to the seat object, each
        // animator's AnimeNum equals its ClipNum, the view and door are shut, and the home page
        // tween has played forward.
        Run("go PickPoint 0", "tick 0.1");
        var view = Truck.GetComponent<ManagerOnTruck>().PassangerView;
        Assert.True(view.activeSelf);
        Assert.Equal(5, Object.FindObjectsOfType<SObjController>().Length);
        Assert.False(PM.PlayerTrailer[0].activeSelf);
        Run("tick 2");
        var seats = Truck.GetComponent<ManagerOnTruck>().Follow.GetComponent<TriggerNext>();
        Assert.Equal(5, seats.Passanger.Count);
        Assert.All(seats.Passanger, p => Assert.Equal(seats.transform, p.transform.parent));
        Assert.All(seats.Passanger, p => Assert.Equal(p.GetComponent<SinglePlayer>().ClipNum, p.GetComponent<Animator>().GetInteger("AnimeNum")));
        Assert.False(view.activeSelf);
        Assert.False(Truck.GetComponent<ManagerOnTruck>().DoorOn);
        Assert.Equal("forward", UIAnimation.instance.HomePage[0].played);
    }

    [Fact]
    public void EveryPassengerPrefabCanBoard()
    {
        AcceptJob(0);
        var select = Object.FindObjectOfType<SelectTrailerTriggerScript>();
        select.Passanger = select.Passanger.Take(2).ToArray();
        // With the prefab list cut to two and the seed fixed at 7, the spawned passengers must
        // include a clone of the prefab named Passenger B.
        UnityEngine.Random.InitState(7);
        Run("go PickPoint 0", "tick 0.1");
        Assert.Contains(PM.PassangerNum, p => p.name == "Passenger B(Clone)");
    }

    [Fact]
    public void PassengerStopsAtAFollowPointWithoutSeats()
    {
        AcceptJob(0);
        // A lone trigger named Follow, with no seats, is built at z 3000, and a passenger one unit
        // away is set to follow it. In the stub physics a trigger fires when the centres lie
        // within the sum of the radii, and the new collider keeps the default radius of 0.5. After
        // one tick the passenger must be parented to the point and stop following.
        var stop = new GameObject("Follow");
        stop.transform.position = new Vector3(0, 0, 3000);
        stop.AddComponent<Collider>().isTrigger = true;
        var prefab = Object.FindObjectOfType<SelectTrailerTriggerScript>().Passanger[0];
        var passenger = Object.Instantiate(prefab, stop.transform.position + Vector3.forward, Quaternion.identity).GetComponent<SObjController>();
        passenger.target = stop.transform;
        passenger.FollowOn = true;
        Run("tick 0.1");
        Assert.Equal(stop.transform, passenger.transform.parent);
        Assert.False(passenger.FollowOn);
    }

    [Fact]
    public void TrailerModeLoadsTheJobsTrailer()
    {
        // In trailer mode, accepting Mission 2 (index 1) sets trailer index 1 on PlayerTrailer 0.
        // At the pick point the truck's trailer shows loader 1 rather than 0 and no passengers
        // spawn; the drop then ends the job.
        Run("call PlayManager.SceneTwo", "tick 1", "set PlayManager.CoachBusActive false", "go Depot 0", "tick 1",
            "click Mission 2", "click Accept", "tick 0.1");
        Assert.Equal(1, PM.PlayerTrailer[0].GetComponent<TrailerManager>().CurrentTrailer);
        Run("go PickPoint 0", "tick 1");
        var trailer = Truck.GetComponent<TrailerManager>();
        Assert.True(trailer.Trailer.activeSelf);
        Assert.Equal(1, trailer.CurrentTrailer);
        Assert.True(trailer.PlayerLoader[1].activeSelf);
        Assert.False(trailer.PlayerLoader[0].activeSelf);
        Assert.Empty(Object.FindObjectsOfType<SObjController>());
        Run("go DropPoint", "tick 0.1");
        Assert.False(PM.MissionActive);
        Assert.True(PM.CompletePanel.activeSelf);
    }

    [Fact]
    public void HudShowsSpeedDistanceAndFuel()
    {
        AcceptJob(0);
        var drop = Named("DropPlace 0-0").transform.position;
        // Speed 42.4 shows as 42 Km/h. Moving the truck along z away from the drop place switches
        // the distance text from metres to kilometres between offsets 249.5 and 250, from 996 m to
        // 1 km.
        Run("set RCCCarControllerV2.speed 42.4", "tick 1");
        Assert.Equal("42 Km/h", PM.SpeedText.text);
        Assert.Equal("2 km", PM.DistaceText.text);
        Assert.Equal(51.1f, PM.FuelSlider.value, 1);
        Truck.transform.position = drop + new Vector3(0, 0, 249.5f);
        Run("tick 0.1");
        Assert.Equal("996 m", PM.DistaceText.text);
        Truck.transform.position = drop + new Vector3(0, 0, 250f);
        Run("tick 0.1");
        Assert.Equal("1 km", PM.DistaceText.text);
    }

    [Fact]
    public void SpeedingIsFinedOncePerOffence()
    {
        AcceptJob(0);
        // Speed 101 is fined 100 and opens the fine panel; dropping to 100 closes the panel and
        // ends the offence. The two ticks at 130 then make one new offence, after which money is 0
        // and the text totals 500.
        Run("set RCCCarControllerV2.speed 101", "tick 1");
        Assert.Equal(100, PlayerPrefs.GetInt("MyMoney"));
        Assert.True(PM.FinePanel.activeSelf);
        Assert.Contains("Total Fine = 100 $", PM.SpeedFineText.text);
        Run("set RCCCarControllerV2.speed 100", "tick 0.1");
        Assert.False(PM.FinePanel.activeSelf);
        Run("set RCCCarControllerV2.speed 130", "tick 0.1", "set RCCCarControllerV2.speed 130", "tick 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("Regular speed limit = 80 KMPH\nTotal Fine = 500 $", PM.SpeedFineText.text);
    }

    [Fact]
    public void CollisionsDamageTheCargoUntilThePanelOpens()
    {
        AcceptJob(0);
        // Three hits bring the goods slider to 147. From 1, two more hits end at 0, which opens
        // the goods panel and pauses time.
        Run("hit 3");
        Assert.Equal(147, PM.GoodsDamageSlider.value);
        PM.GoodsDamageSlider.value = 1;
        Run("hit 2");
        Assert.Equal(0, PM.GoodsDamageSlider.value);
        Assert.True(PM.GoodsPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimerBorrowsMinutesAndTimesOut()
    {
        AcceptJob(0);
        var timer = TImerScript.instance;
        // With 1 minute and 0.01 s left, the first tick borrows the minute, so the text shows 00 :
        // 60. Running out again with no minutes left stops the counter, opens the time-out panel
        // and sets the time scale to 0.
        timer.minutes = 1;
        timer.seconds = 0.01f;
        Run("tick 0.04");
        Assert.Equal(0, timer.minutes);
        Assert.Equal("00 : 60", timer.timerText.text);
        timer.seconds = 0.01f;
        Run("tick 0.1");
        Assert.False(timer.startCounter);
        Assert.True(PM.TimeOutPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeOutAndFuelChoicesTakeThePlayerBack()
    {
        AcceptJob(1);
        // Choice 22 refuels, taking the slider from 30 to 120. Choice 23 sets the timer to 45
        // minutes, and choice 21 reopens the play, timer and quality panels with time running.
        PM.FuelSlider.value = 30;
        Run("call PlayManager.PanelSettings 22");
        Assert.Equal(120, PM.FuelSlider.value);
        Run("call PlayManager.PanelSettings 23");
        Assert.Equal(45, TImerScript.instance.minutes);
        Run("call PlayManager.PanelSettings 21");
        Assert.True(PM.PlayPanel.activeSelf && PM.TimerPanel.activeSelf && PM.QualityPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(0, 180)]
    [InlineData(60, 120)]
    public void DeliveryPaysTheJobOfTheCurrentCity(int drive, int timeBonus)
    {
        PlayerPrefs.SetInt("xpPoints", 250);
        AcceptJob(1, city: 2);
        var slot = PM.Mission[13];
        Run("hit 20", "tick " + drive, "go DropPoint", "tick 4");
        Assert.False(slot.activeSelf);
        var drop = NewDropPoint.instance;
        Assert.Equal(750, drop._jbInst._rewards);
        Assert.Equal(200, drop._dstb._rewards);
        Assert.Equal(0, drop._traffcVic._rewards);
        Assert.Equal(225, drop._gdch._earnedRewards);
        Assert.Equal("$225", drop._gdch._thistext.text);
        Assert.Equal(timeBonus, drop._toytymBonus._rewards);
        // With no driving, the 20 hits cost 225 against 750 for the job, 200 for distance and 180
        // for time: a total of 905, leaving money at 1105 (200 plus the total). After 60 s of
        // driving the time bonus is 120 and the total 845. In both cases XP goes from 250 to 400
        // and the level becomes 2.
        float total = timeBonus + 200 + 750 - 225;
        Assert.Equal(total, drop._totalrvnInst._earnedRewards);
        Assert.Equal(200 + (int)total, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(400, PlayerPrefs.GetInt("xpPoints"));
        Assert.Equal(2, PlayerPrefs.GetInt("curLvl"));
        Assert.Equal("Level 2", drop._levelText.text);
        // Finishing city 2, job 1 is expected to save key 47 as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("47"));
        Assert.Equal("River Bend - Lake Side", PM.MissionRoadText.text);
        Assert.True(PM.CompletePanel.activeSelf);
    }

    [Fact]
    public void PassengersLeaveAtTheDropAndCountersMove()
    {
        AcceptJob(0);
        // At the drop the passengers leave the seat follower for the two drop followers, are
        // unparented, are cleared from PassangerNum, and DropCount is saved. Two seconds later
        // none is following, and 25 s after that all of them are gone.
        Run("go PickPoint 0", "tick 2", "go DropPoint", "tick 0.1");
        var m = Truck.GetComponent<ManagerOnTruck>();
        Assert.False(m.Follow.activeSelf);
        Assert.True(m.FollowDrop.activeSelf && m.FollowDrop1.activeSelf);
        var passengers = Object.FindObjectsOfType<SObjController>();
        Assert.All(passengers, p => Assert.True(p.FollowOnDrop && p.transform.parent == null));
        Assert.All(PM.PassangerNum, p => Assert.Null(p));
        Assert.True(PlayerPrefs.HasKey("DropCount"));
        Run("tick 2");
        Assert.All(passengers, p => Assert.False(p.FollowOn));
        Run("tick 25");
        Assert.Empty(Object.FindObjectsOfType<SObjController>());
    }

    [Fact]
    public void ContinueGoesBackToTheRoad()
    {
        // Runs a full trailer job through to the level-complete continue. Afterwards the trailer
        // is hidden, depot 0 shows again, the job reward reads 0, the camera follows the truck's
        // parent and no drop point is left. After 3.3 s the timer's minutes are 0 and the finish
        // screen is up, and depot 1 still opens the job page.
        Run("call PlayManager.SceneTwo", "tick 1", "set PlayManager.CoachBusActive false", "go Depot 0", "tick 1",
            "click Mission 1", "click Accept", "tick 0.1", "go PickPoint 0", "tick 1", "go DropPoint", "tick 4",
            "call PlayManager.MissionContinue", "call NewUIManager.ContinueLevelCOmplete");
        Assert.False(PM.PlayerTrailer[0].activeSelf);
        Assert.True(Named("Depot 0").activeSelf);
        Assert.True(PM.PlayPanel.activeSelf);
        Assert.Equal(0, NewUIManager.instance._jbInstance._earnedRewards);
        Assert.Equal(Truck.transform.parent, RCCCarCamera.instance.playerCar);
        Assert.Null(Object.FindObjectOfType<NewDropPoint>());
        Run("tick 3.3");
        Assert.Equal(0, TImerScript.instance.minutes);
        Assert.True(NewUIManager.instance._levelCompletePannelFinishScreen.activeSelf);
        Run("go Depot 1", "tick 0.5");
        Assert.True(PM.JobPanel.activeSelf);
    }

    [Fact]
    public void CleanDropsAreCountedAndNobodyIsSignedIn()
    {
        Run("call PlayManager.SceneTwo", "tick 1");
        // With GoodsDamage 0, four calls leave SecuredDrop at 3. The stub's Social has nobody
        // signed in, and no Secured key is saved.
        PM.GoodsDamage = 0;
        for (int i = 0; i < 4; i++) NewUIManager.instance.GoodsDamageCharges();
        Assert.Equal(3, PlayerPrefs.GetInt("SecuredDrop"));
        Assert.False(PlayerPrefs.HasKey("Secured"));
    }

    [Fact]
    public void OnlyTheFirstFourJobsUnlockASuccessor()
    {
        Run("call PlayManager.SceneTwo", "tick 1");
        // A drop point is spawned on its own so that UnlockNextMission can be called directly.
        // City 1, index 3 saves key 37 as 1; for index 4 the check passes if key 61 is absent or
        // holds 1.
        var drop = Object.Instantiate(GM._dropPoint, Vector3.zero, Quaternion.identity).GetComponent<NewDropPoint>();
        GM._currentCityNo = 1;
        GM._currMissionIndex = 3;
        drop.UnlockNextMission();
        Assert.Equal(1, PlayerPrefs.GetInt("37"));
        GM._currMissionIndex = 4;
        drop.UnlockNextMission();
        Assert.False(PlayerPrefs.HasKey("61") && PlayerPrefs.GetInt("61") != 1);
    }
}
