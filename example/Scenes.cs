// The engine's part that Unity's scene files play: builds the three scenes in code, creating the objects
// with the project's components and setting the fields that the scripts read, as a scene's Inspector
// would. One builder serves "garage" (0), "PlayOne" (1) and "Home" (2); the scripts' own scene-name
// checks tell them apart. Art is a blank Sprite.
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The position in this array is the scene index that Host.LoadScene takes.
    /// </summary>
    public static readonly string[] Names = { "garage", "PlayOne", "Home" };
    /// <summary>
    /// These counts size the arrays below: the per-city arrays, the missions and board rows for
    /// each city, the truck list, the loaders on each trailer, and the seats and spawn points.
    /// </summary>
    public const int Cities = 4, MissionsPerCity = 5, Trucks = 5, Trailers = 3, Passengers = 5;
    /// <summary>
    /// Keys[c, m] is copied into the key of mission m in city c; the mission menu's buttons take
    /// their keys from row 0.
    /// </summary>
    static readonly int[,] Keys = { { 3, 5, 7, 11, 13 }, { 17, 23, 29, 31, 37 }, { 41, 43, 47, 53, 59 }, { 61, 67, 71, 73, 79 } };
    /// <summary>
    /// One name for each city, indexed by city number.
    /// </summary>
    static readonly string[] CityNames = { "Harbor City", "Hill Town", "River Bend", "Lake Side" };

    public static void Register()
    {
        // Every scene shares the same builder, so each load creates the full set of objects.
        for (int i = 0; i < Names.Length; i++) Host.AddScene(i, Names[i], Build);
    }

    /// <summary>World place of city c's depot; pick-ups, drops and spawns are laid out from it.</summary>
    public static Vector3 CityBase(int c) { return new Vector3(c * 2000f, 0f, 0f); }

    static void Build()
    {
        // Build runs on each scene load and creates everything afresh; the order of creation below
        // is kept on purpose where the comments say so.
        var gm = Obj("GameManager").AddComponent<NewGameManager>();
        var canvas = Obj("Canvas").transform;

        // The job-complete page comes first, so that NewUIManager finds its counters while it is on.
        var complete = Ui("CompletePanel", canvas);
        var completePage = Ui("JobCompletePage", complete.transform);
        // Each bonus label gets its counter script; the references are kept and handed to the drop
        // point at the end of Build.
        var totalTime = Label("TimeBonus", completePage.transform).gameObject.AddComponent<TotalTImeBonus>();
        var distance = Label("DistanceBonus", completePage.transform).gameObject.AddComponent<DistanceBonus>();
        var experience = Label("Experience", completePage.transform).gameObject.AddComponent<ExperiencePts>();
        var jobMoney = Label("JobMoney", completePage.transform).gameObject.AddComponent<JobMoneyBonus>();
        var damage = Label("GoodsDamage", completePage.transform).gameObject.AddComponent<GoodDamageCharges>();
        var traffic = Label("TrafficFines", completePage.transform).gameObject.AddComponent<TrafficViolationCharges>();
        var revenue = Label("TotalRevenue", completePage.transform).gameObject.AddComponent<TotalRevenueBonus>();
        var ui = Obj("UIManager").AddComponent<NewUIManager>();
        ui._gmInstance = gm;
        ui._levelCompletePannelFinishScreen = Ui("FinishScreen", completePage.transform);
        // Four sprites in pairs: steering off and on, then buttons off and on.
        ui._swipeInages = new[] { new Sprite("steer off"), new Sprite("steer on"), new Sprite("buttons off"), new Sprite("buttons on") };

        // The job page: the board that JobStatus fills and the mission menu.
        // The job page, the board that JobStatus fills and the mission menu come before PlayManager, so
        // that the menu's scripts start before PlayManager closes the page.
        var jobPanel = Ui("JobPanel", canvas);
        var jobPage = Ui("JobPage", jobPanel.transform);
        var cityName = Label("CityName", jobPage.transform);
        // board[col][i] holds column col of mission row i; the seven columns are handed to
        // PlayManager in the same order as the names in columns.
        var board = new Text[7][];
        string[] columns = { "Company", "Name", "Type", "TypeName", "Dest", "Time", "Cost" };
        for (int col = 0; col < columns.Length; col++)
        {
            board[col] = new Text[MissionsPerCity];
            // Labels are named after the row and the column, e.g. "Job1 Company" or "Job5 Cost".
            for (int i = 0; i < MissionsPerCity; i++) board[col][i] = Label("Job" + (i + 1) + " " + columns[col], jobPage.transform);
        }
        var trailerImages = new Image[MissionsPerCity];
        for (int i = 0; i < MissionsPerCity; i++) trailerImages[i] = Ui("Job" + (i + 1) + " Trailer", jobPage.transform).GetComponent<Image>();

        var menu = Ui("MissionMenu", jobPage.transform);
        ui._lvlSelectPropmt = menu;
        // These labels carry tags ("Destination", "Product", "distance", "timetex"), which lets
        // them be found by tag rather than through a field.
        Label("Destination", menu.transform, "Destination");
        Label("Product", menu.transform, "Product");
        Label("Distance", menu.transform, "distance");
        Label("Time", menu.transform, "timetex");
        var lockSprite = new Sprite("lock");
        var unlockSprite = new Sprite("unlock");
        for (int i = 0; i < MissionsPerCity; i++)
        {
            // Each mission button gets its title and cost labels, its selected and lock images,
            // the shared lock sprites, its index and a key from row 0 of Keys.
            var button = Btn("Mission " + (i + 1), menu.transform);
            var mb = button.gameObject.AddComponent<MissionButtonScript>();
            var label = Ui("Label", button.transform);
            mb._shipmentTitles = Label("Title", label.transform);
            mb._costs = Label("Cost", mb._shipmentTitles.transform);
            mb.SelectImage = Ui("Selected", button.transform).GetComponent<Image>();
            mb.LockImage = Ui("LockIcon", button.transform).GetComponent<Image>();
            Ui("Lock", button.transform);
            mb.Lock = lockSprite;
            mb.UnLock = unlockSprite;
            mb._missionIndex = i;
            mb.missionkey = Keys[0, i];
        }
        var accept = Btn("Accept", menu.transform);
        // The accept script is given the Button that sits on its own object.
        accept.gameObject.AddComponent<NewAcceptButtonScript>().ThisButton = accept;

        var pm = Obj("PlayManager").AddComponent<PlayManager>();
        pm.JobPanel = jobPanel;
        pm.CityNameText = cityName;
        pm.CourierCompany = board[0]; pm.CourierName = board[1]; pm.CourierType = board[2]; pm.TypeName = board[3];
        pm.CourierDest = board[4]; pm.CourierTime = board[5]; pm.CostText = board[6];
        pm.TrailerImage = trailerImages;
        pm.TrailerSprite = new[] { new Sprite("trailer 0"), new Sprite("trailer 1"), new Sprite("trailer 2") };
        pm.CurCityName = CityNames;
        pm.CompletePanel = complete;
        // Only the two named fields are wired, so their objects are created under the job-complete
        // page rather than under the canvas.
        Wire(pm, completePage.transform, "MissionRoadText", "TravelPassangerText");

        // HUD
        var play = Ui("PlayPanel", canvas);
        pm.PlayPanel = play;
        // Only the listed fields are created under the HUD panel; any that are already set are
        // left as they are.
        Wire(pm, play.transform, "SpeedText", "DistaceText", "GBI", "GFI", "GearBack", "GearForward", "LeftIn", "RightIn",
            "HeadLight_On_UI", "EngineStart_UI", "HandBrake_UI", "Meter1", "Meter2", "Meter3", "Meter4", "Meter5", "QualityPanel", "PassLightOB",
            "PassangerBoardPanel", "MapTransform", "GoodsFineText", "TutorialPanel", "StartTut", "AcceleratorTut", "TrailerTut", "MapTut", "NewTut");
        // Start-up state for the HUD: GBI is hidden and the five indicator icons have their images
        // turned off.
        pm.GBI.SetActive(false);
        foreach (var icon in new[] { pm.LeftIn, pm.RightIn, pm.HeadLight_On_UI, pm.EngineStart_UI, pm.HandBrake_UI })
            icon.GetComponent<Image>().enabled = false;
        // QualityPanel was just created by the Wire call above, so this slider can be placed under
        // it. Damage runs from 0 to 100 and starts at 100; fuel starts at 50.
        pm.GoodsDamageSlider = Sld("GoodsDamageSlider", pm.QualityPanel.transform, 0, 100, 100);
        pm.FuelSlider = Sld("FuelSlider", play.transform, 0, 100, 50);
        var timerPanel = Ui("TimerPanel", canvas);
        pm.TimerPanel = timerPanel;
        // The timer label's script is kept and handed to the drop point later.
        var timer = Label("Timer", timerPanel.transform).gameObject.AddComponent<TImerScript>();
        var miniMap = Ui("MiniMap", canvas);
        pm.MiniMap = miniMap;
        miniMap.AddComponent<bl_MiniMap>();
        miniMap.AddComponent<MiniMapManager>();

        // Settings and pages
        var settings = Ui("SettingPanel", canvas);
        pm.SettingPanel = settings;
        Wire(pm, settings.transform, "SettingBack", "SteerOn", "TouchOn", "AccelerometerOn");
        // Volumes run from 0 to 1 and start at full.
        pm.EffectSlider = Sld("EffectSlider", settings.transform, 0, 1, 1);
        pm.MusicSlider = Sld("MusicSlider", settings.transform, 0, 1, 1);
        ui._steeringButtons = Ui("SteeringButton", settings.transform);
        ui._buttonsCOntrols = Ui("ButtonsButton", settings.transform);
        var goodsInfo = Ui("GoodsInfoPanel", canvas);
        pm.GoodsInfoPanel = goodsInfo;
        Wire(pm, goodsInfo.transform, "InfoTitleText", "GoodsInfoText");
        var fine = Ui("FinePanel", canvas);
        pm.FinePanel = fine;
        Wire(pm, fine.transform, "SpeedFineText");
        var profile = Ui("ProfileTopPanel", canvas);
        pm.ProfileTopPanel = profile;
        Wire(pm, profile.transform, "PlayerNameText", "GoldText", "PlayerImage");
        var truckPanel = Ui("TruckPanel", canvas);
        pm.TruckPanel = truckPanel;
        Wire(pm, truckPanel.transform, "NameText", "PriceText", "BuyInGarage", "PriceTextButton", "DriveButton");
        var config = Ui("TruckConfig", truckPanel.transform).AddComponent<TruckConfig>();
        // Each rating gets five bar objects (see Bars).
        config.speed = Bars("Speed", config.transform);
        config.pickup = Bars("Pickup", config.transform);
        config.handling = Bars("Handling", config.transform);
        var loading = Ui("LoadingScreen", canvas);
        pm.LoadingScreen = loading;
        for (int i = 1; i <= 3; i++) Ui("Dot" + i, loading.transform);
        ui._loadingPannel = Ui("LoadingPanel", canvas);
        // The loading panel starts hidden.
        ui._loadingPannel.SetActive(false);
        var exit = Ui("ExitPanel", canvas);
        pm.ExitPanel = exit;
        var exitAd = Ui("ExitAd", exit.transform).AddComponent<RandomSelect>();
        // The ad picker draws on the Image of its own object.
        exitAd.ExitAd = exitAd.GetComponent<Image>();
        exitAd.ExitAdImage = new[] { new Sprite("exit ad 1"), new Sprite("exit ad 2"), new Sprite("exit ad 3") };
        var cityMap = Ui("CityMapPanel", canvas);
        pm.CityMapPanel = cityMap;
        var map = Ui("CityMap", cityMap.transform).AddComponent<MapSelection>();
        map.Selected = new Sprite("selected");
        map.UnSelected = new Sprite("unselected");
        map.MapPoint = new Image[Cities];
        // One map point for each city, in city order.
        for (int i = 0; i < Cities; i++) map.MapPoint[i] = Ui("MapPoint " + i, map.transform).GetComponent<Image>();
        var offer = Ui("SpacialOfferPanel", canvas);
        pm.SpacialOfferPanel = offer;
        Wire(pm, offer.transform, "SpacialOfferTimer", "unclockTrucksButton", "unclockJobsButton", "unclockJobsButton2",
            "unclockTrucksButton2", "unclockTrucksButton3");
        var offerCounts = Obj("SpecialOffer", canvas).AddComponent<RealTimeCounts>();
        offerCounts.specialOfferWindow = offer;
        offerCounts.RealTime = Label("RealTime", offerCounts.transform);
        offerCounts.GameCountDown = Label("GameCountDown", offerCounts.transform);
        offerCounts.offerTimeLeftText = Label("OfferTimeLeft", offer.transform);

        // UIAnimation's page groups
        var anim = Obj("UIAnimation").AddComponent<UIAnimation>();
        // Each page group holds a single DOTweenAnimation; most sit on a new child object.
        anim.HomePage = new[] { Tween("HomeButtons", canvas) };
        anim.Store = new[] { Tween("StorePage", Ui("StorePanel", canvas).transform) };
        // The store panel is the parent of the store tween's object.
        pm.StorePanel = anim.Store[0].transform.parent.gameObject;
        anim.SettingsPage = new[] { Tween("SettingsPage", settings.transform) };
        anim.CityMap = new[] { Tween("CityMapPage", cityMap.transform) };
        // The job page and the job-complete page carry their tweens on themselves, so animating
        // the group moves the pages already built.
        anim.JobPage = new[] { jobPage.AddComponent<DOTweenAnimation>() };
        anim.JobCompletePage = new[] { completePage.AddComponent<DOTweenAnimation>() };
        anim.ExitMenu = new[] { Tween("ExitMenu", exit.transform) };
        anim.FadePanel = Tween("FadePanel", canvas);
        anim.FadePanelReverce = Tween("FadePanelReverce", canvas);
        anim.FadeSettingPanel = Tween("FadeSettingPanel", canvas);
        pm.InfoPanel = Ui("InfoPanel", canvas);
        anim.InfoPanel = pm.InfoPanel.AddComponent<DOTweenAnimation>();

        // World
        var cam = Obj("Main Camera", null, "MainCamera", new Vector3(0, 5, -1010));
        cam.AddComponent<Camera>();
        cam.AddComponent<RCCCarCamera>();
        cam.AddComponent<RCCCamManager>();
        cam.AddComponent<RCCCameraOrbit>();
        cam.AddComponent<RCCCarChange>();
        cam.AddComponent<CameraObliqueFrustum>();
        Obj("MiniMapCamera", null, "miniMapCamera", new Vector3(0, 100, 0)).AddComponent<Camera>();
        var showcase = Obj("ShowcaseCamera", null, null, new Vector3(0, 3, -1015));
        showcase.AddComponent<Camera>();
        showcase.AddComponent<CamRotation>();
        Obj("Sign", null, null, new Vector3(0, 4, -990)).AddComponent<LookAtObject>();
        Obj("HomeTruck", null, "homeScr", new Vector3(0, 0, -1000));
        // The start point is also passed to the UI manager as the current mission trigger point.
        var startPoint = Obj("MissionStartPoint", null, "MissionStartPoint", new Vector3(0, 0, -100));
        Obj("DropPoints", startPoint.transform);
        ui._currentMissionTriggerPoint = startPoint;
        Obj("Ads").AddComponent<UnityAdsExample>();
        Obj("ChartAds").AddComponent<chart_Ads>().IsUseChartBoost = true;
        Obj("AdmobConsent").AddComponent<Admob_Consent>();

        // The trucks are built before the cities, since playerIns is taken from playerTruck[0]
        // below.
        BuildTrucks(pm);
        var passengers = new GameObject[3];
        // Three passenger templates, "Passenger A" to "Passenger C", shared by every city's
        // pick-up trigger.
        for (int i = 0; i < passengers.Length; i++) passengers[i] = PassengerPrefab("Passenger " + (char)('A' + i));
        pm.PassangerNum = new GameObject[Passengers];
        pm.MissionTrigger = new GameObject[Cities];
        pm.PickPoints = new GameObject[Cities];
        pm.PlayerTrailer = new GameObject[Cities];
        pm.SpawnPoints = new GameObject[Cities];
        // Six mission objects for each city, stored flat (see the index below).
        pm.Mission = new GameObject[Cities * 6];
        // Speed limits for inside and outside the city.
        pm.InCityLimit = 50;
        pm.OutCityLimit = 80;
        for (int c = 0; c < Cities; c++)
        {
            // For example, city 2 has its depot at (4000, 0, 0).
            var at = CityBase(c);
            var depot = Obj("Depot " + c, null, null, at);
            depot.AddComponent<MissionSelectTrigger>()._currentCityIndex = c;
            Sphere(depot, 6f, true);
            pm.MissionTrigger[c] = depot;
            // The spawn point sits 40 units behind the depot on z.
            pm.SpawnPoints[c] = Obj("Spawn " + c, null, null, at + new Vector3(0, 0, -40));

            var pick = Obj("PickPoint " + c, null, null, at + new Vector3(300, 0, 0));
            pick.AddComponent<bl_MiniMapItem>();
            pm.PickPoints[c] = pick;
            // The trailer is a child of the pick point and starts hidden.
            var trailer = Obj("Trailer " + c, pick.transform, null, pick.transform.position);
            TrailerParts(trailer.AddComponent<TrailerManager>(), trailer.transform);
            trailer.SetActive(false);
            pm.PlayerTrailer[c] = trailer;
            // The pick-up trigger is a child of the trailer, so it is inactive while the trailer
            // is hidden.
            var trigger = Obj("PickTrigger " + c, trailer.transform, null, pick.transform.position);
            Sphere(trigger, 4f, true);
            var select = trigger.AddComponent<SelectTrailerTriggerScript>();
            select.Passanger = passengers;
            select.SpawnPoint = new GameObject[Passengers];
            for (int i = 0; i < Passengers; i++)
                select.SpawnPoint[i] = Obj("PassengerSpawn " + i, pick.transform, null, pick.transform.position + new Vector3(8, 0, -6 + 3 * i));

            var levels = new GameLevels { _cityNo = c, _missions = new Missions[MissionsPerCity] };
            for (int m = 0; m < MissionsPerCity; m++)
            {
                // For example, city 1's mission 2 drops at (2000 + 300 + 300, 0, 500 + 500) =
                // (2600, 0, 1000).
                var drop = Obj("DropPlace " + c + "-" + m, null, null, at + new Vector3(300 + 150 * m, 0, 500 + 250 * m));
                // Values grow with the mission number: mission 0 gets a 120 s timer, 100 XP and
                // 500 cash; mission 4 gets 360 s, 300 XP and 1500. The trailer index cycles 0, 1,
                // 2, 0, 1, the product alternates, and the courier city is the next city, wrapping
                // from city 3 back to 0.
                levels._missions[m] = new Missions
                {
                    _pickUpPoint = pick.transform, _dropPoint = drop.transform, _cityNo = c, _keyIndex = Keys[c, m],
                    _timers = 120 + 60 * m, _trailerIndex = m % Trailers, _expPoints = 100 + 50 * m, _cashPoints = 500 + 250 * m,
                    _shipMentTitle = "Job " + (m + 1) + " of " + CityNames[c], _destination = CityNames[c] + " stop " + (m + 1),
                    _product = m % 2 == 0 ? "Passengers" : "Goods", _time = (2 + m) + " min", _distance = (2 + m) + " km",
                    CouriorCompany = "Line " + (m + 1), CityName = CityNames[c], CouriorType = m % 2 == 0 ? "City bus" : "Cargo",
                    CouriorCity = CityNames[(c + 1) % Cities], ShowDistance = (2 + m) + " km", ShowTime = (2 + m) + " min",
                };
            }
            // Levels are added in city order.
            gm._gmMissionsLevels.Add(levels);
            for (int k = 0; k < 6; k++)
            {
                // Index c * 6 + k, so city 2's object k = 3 is at index 15. Each one starts
                // hidden.
                pm.Mission[c * 6 + k] = Obj("Mission " + c + "-" + k, null, null, at + new Vector3(0, 0, 50 + k));
                pm.Mission[c * 6 + k].SetActive(false);
            }
        }
        // Play starts with truck 0 at city 0.
        pm.playerIns = pm.playerTruck[0];
        pm.SpawnPoint = pm.SpawnPoints[0];
        pm.currentMissionTrigger = pm.MissionTrigger[0];
        // With no names given, Wire fills every public UI field of PlayManager that is still
        // unset, placing it under the canvas. It runs last so that fields already placed elsewhere
        // are skipped.
        Wire(pm, canvas);
        // Two of the objects that Wire just created start hidden.
        pm.NoCoinPromptPanel.SetActive(false);
        pm.IAPSuccesPrompt.SetActive(false);
        foreach (var tut in new[] { pm.TutorialPanel, pm.StartTut, pm.AcceleratorTut, pm.TrailerTut, pm.MapTut, pm.NewTut })
            Label("Hint", tut.transform).text = "tutorial: " + tut.name;
        // The drop point template receives the managers and the counter scripts built above.
        gm._dropPoint = DropPointPrefab(ui, gm, timer, totalTime, distance, jobMoney, revenue, damage, traffic, experience);
    }

    static void BuildTrucks(PlayManager pm)
    {
        // The container sits at the garage spot, and every truck and its parts are placed from it.
        var container = Obj("Trucks", null, null, new Vector3(0, 0, -1000));
        pm.playerTruck = new GameObject[Trucks];
        pm.TruckName = new[] { "truck1", "truck2", "truck3", "truck4", "bus5" };
        // Price by truck index; truck 0 costs nothing.
        pm.TruckPrice = new[] { 0, 500, 1000, 2000, 5000 };
        for (int t = 0; t < Trucks; t++)
        {
            var truck = Obj("Truck" + t, container.transform, "Player", container.transform.position);
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<RCCCarControllerV2>();
            // The body and the four wheels get solid colliders, tagged for the scripts; the wheels
            // sit at ±1.2 on x and ±2 on z.
            Sphere(Obj("Body", truck.transform, "mainTruck", truck.transform.position), 1.5f, false);
            foreach (var w in new[] { new Vector3(-1.2f, 0, 2), new Vector3(1.2f, 0, 2), new Vector3(-1.2f, 0, -2), new Vector3(1.2f, 0, -2) })
                Sphere(Obj("Wheel", truck.transform, "WheelObj", truck.transform.position + w), 0.4f, false);

            var m = truck.AddComponent<ManagerOnTruck>();
            Vector3 p = truck.transform.position;
            m.Door = Obj("Door", truck.transform, null, p + new Vector3(1.5f, 0, 1));
            m.DoorOpen = Obj("DoorOpen", truck.transform, null, p + new Vector3(1.5f, 0, 2));
            m.DoorClose = Obj("DoorClose", truck.transform, null, p + new Vector3(1.5f, 0, 1));
            m.Driver = Obj("Driver", truck.transform, null, p);
            m.PassangerView = Obj("PassangerView", truck.transform, null, p);
            m.PassangerView.SetActive(false);
            m.Follow = Obj("Follow", truck.transform, null, p + new Vector3(3, 0, 1));
            // Follow is a trigger holding five seats, lined up from z -2 to 2.
            Sphere(m.Follow, 1f, true);
            var sit = Seats(m.Follow);
            sit.Sit = true;
            for (int i = 0; i < Passengers; i++) sit.SittingPosition.Add(Obj("Seat " + i, m.Follow.transform, null, p + new Vector3(0, 1, -2 + i)));
            m.FollowDrop = DropPath("FollowDrop", truck.transform, p + new Vector3(6, 0, 1));
            m.FollowDrop1 = DropPath("FollowDrop1", truck.transform, p + new Vector3(14, 0, 1));
            // The first drop path points on to the second.
            m.FollowDrop.GetComponent<TriggerNext>().Next = m.FollowDrop1;

            TrailerParts(truck.AddComponent<TrailerManager>(), truck.transform);
            // The truck's own trailer object gets the trailer physics component.
            m.GetComponent<TrailerManager>().Trailer.AddComponent<RCCTruckTrailer>();
            var lights = truck.AddComponent<LightManager>();
            lights.LightLeft = new[] { Obj("LightLeft", truck.transform, null, p), Obj("LightLeftRear", truck.transform, null, p) };
            lights.LightRight = new[] { Obj("LightRight", truck.transform, null, p), Obj("LightRightRear", truck.transform, null, p) };
            // All lights start off.
            foreach (var l in lights.LightLeft) l.SetActive(false);
            foreach (var l in lights.LightRight) l.SetActive(false);
            var sound = truck.AddComponent<SoundManager>();
            sound.Horn = Obj("Horn", truck.transform, null, p).AddComponent<AudioSource>();
            sound.Horn.playOnAwake = false;
            sound.BGMusic = Obj("BGMusic", truck.transform, null, p).AddComponent<AudioSource>();
            // Only truck 0 starts active.
            if (t > 0) truck.SetActive(false);
            pm.playerTruck[t] = truck;
        }
    }

    static GameObject DropPath(string name, Transform truck, Vector3 at)
    {
        var go = Obj(name, truck, null, at);
        // A trigger with five standing spots that starts hidden; StopDrop marks it as a drop stop.
        Sphere(go, 1f, true);
        var next = Seats(go);
        next.StopDrop = true;
        for (int i = 0; i < Passengers; i++) next.SittingPosition.Add(Obj("Stand " + i, go.transform, null, at + new Vector3(2, 0, -2 + i)));
        go.SetActive(false);
        return go;
    }

    static TriggerNext Seats(GameObject go)
    {
        var next = go.AddComponent<TriggerNext>();
        // Both lists start empty so that callers can Add to them.
        next.SittingPosition = new List<GameObject>();
        next.Passanger = new List<GameObject>();
        return next;
    }

    static void TrailerParts(TrailerManager tm, Transform parent)
    {
        var p = parent.position;
        // The trailer sits 8 units behind its parent on z, with one loader for each trailer index,
        // matching the missions' trailer indices 0 to 2.
        tm.Trailer = Obj("Trailer", parent, null, p + new Vector3(0, 0, -8));
        tm.PlayerLoader = new GameObject[Trailers];
        for (int i = 0; i < Trailers; i++) tm.PlayerLoader[i] = Obj("Loader " + i, tm.Trailer.transform, null, p + new Vector3(0, 1, -8));
        tm.wheelsActive1 = new[] { Obj("TrailerWheels1", tm.Trailer.transform, null, p) };
        tm.wheelsActive2 = new[] { Obj("TrailerWheels2", tm.Trailer.transform, null, p) };
        tm.Com1 = Obj("Com1", tm.Trailer.transform, null, p);
        tm.Com2 = Obj("Com2", tm.Trailer.transform, null, p);
    }

    static GameObject PassengerPrefab(string name)
    {
        var go = Obj(name);
        go.AddComponent<Animator>();
        go.AddComponent<SinglePlayer>().animator = go.GetComponent<Animator>();
        go.AddComponent<SObjController>();
        go.AddComponent<AnimatorIkCall>();
        Sphere(go, 0.3f, false);
        // The template goes to Host.MakePrefab only after all its components are in place.
        Host.MakePrefab(go);
        return go;
    }

    static GameObject DropPointPrefab(NewUIManager ui, NewGameManager gm, TImerScript timer, TotalTImeBonus time, DistanceBonus distance,
        JobMoneyBonus money, TotalRevenueBonus revenue, GoodDamageCharges damage, TrafficViolationCharges traffic, ExperiencePts xp)
    {
        var root = Obj("DropPoint");
        var drop = root.AddComponent<NewDropPoint>();
        drop._uimng = ui; drop._gmngInst = gm; drop._tmInst = timer; drop._toytymBonus = time; drop._dstb = distance;
        // The revenue counter fills two fields.
        drop._jbInst = money; drop._toRb = revenue; drop._totalrvnInst = revenue; drop._gdch = damage; drop._traffcVic = traffic;
        drop._experInts = xp;
        // The revenue label was created on the job-complete page, so these labels go there too.
        var page = revenue.transform.parent;
        drop._levelText = Label("Level", page);
        drop._exPointsTextRty = Label("XP", page);
        drop._timetakentextminutes = Label("TimeTaken", page);
        drop._distancetakentext = Label("DistanceTaken", page);
        var trigger = Obj("DropTrigger", root.transform);
        Sphere(trigger, 6f, true);
        trigger.AddComponent<DropPoinTrigger>().instance = trigger.AddComponent<bl_MiniMapItem>();
        Obj("Load", root.transform, "loadedTruck");
        Host.MakePrefab(root);
        return root;
    }

    // Small builders

    static GameObject Obj(string name, Transform parent = null, string tag = null, Vector3? at = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        if (tag != null) go.tag = tag;
        // at is a world position, applied after parenting.
        if (at.HasValue) go.transform.position = at.Value;
        return go;
    }

    /// <summary>A UI object: a RectTransform and an Image with no art.</summary>
    static GameObject Ui(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        go.AddComponent<Image>();
        return go;
    }

    static Text Label(string name, Transform parent, string tag = null)
    {
        var go = Obj(name, parent, tag);
        go.AddComponent<RectTransform>();
        // Unlike Ui, a label has no Image.
        return go.AddComponent<Text>();
    }

    static Button Btn(string name, Transform parent)
    {
        var go = Ui(name, parent);
        return go.AddComponent<Button>();
    }

    static Slider Sld(string name, Transform parent, float min, float max, float value)
    {
        var slider = Obj(name, parent).AddComponent<Slider>();
        // The range is set before the value, so the value lands within the new range.
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
        return slider;
    }

    static DOTweenAnimation Tween(string name, Transform parent) { return Ui(name, parent).AddComponent<DOTweenAnimation>(); }

    static GameObject[] Bars(string name, Transform parent)
    {
        var bars = new GameObject[5];
        // Bars are named with a number from 1, e.g. "Speed 1" to "Speed 5".
        for (int i = 0; i < bars.Length; i++) bars[i] = Ui(name + " " + (i + 1), parent);
        return bars;
    }

    static Collider Sphere(GameObject go, float radius, bool trigger)
    {
        var c = go.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>Fills the component's unset public UI fields (all, or the named ones) with new objects under the parent.</summary>
    static void Wire(Component target, Transform parent, params string[] only)
    {
        foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (only.Length > 0 && Array.IndexOf(only, f.Name) < 0) continue;
            // A field already holding a live object is kept. Only GameObject, Text, Image, Button,
            // Sprite and Transform fields are filled; fields of other types are left unchanged.
            if (f.GetValue(target) is UnityEngine.Object o && o) continue;
            object value = null;
            if (f.FieldType == typeof(GameObject)) value = Ui(f.Name, parent);
            else if (f.FieldType == typeof(Text)) value = Label(f.Name, parent);
            else if (f.FieldType == typeof(Image)) value = Ui(f.Name, parent).GetComponent<Image>();
            else if (f.FieldType == typeof(Button)) value = Btn(f.Name, parent);
            else if (f.FieldType == typeof(Sprite)) value = new Sprite(f.Name);
            else if (f.FieldType == typeof(Transform)) value = Obj(f.Name, parent).transform;
            if (value != null) f.SetValue(target, value);
        }
    }
}
