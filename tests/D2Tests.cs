// Area D2's jobs from the player's start: the three mission slots, progress from the game's events, the missions panel, the HUD slots and the panel's buttons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class D2Tests
{
    const string Panel = "UIRoot/PersistentElements/TopBar/pnMissions/";
    static string Do(string c) => GameSetup.Do(c);
    static MissionsManager MM => Singleton<MissionsManager>.instance;
    static MissionSlot[] Slots => new[] { MM.slot1, MM.slot2, MM.slot3 };
    static MissionState State(int n) => Slots[n - 1].data.missionDataPrefs.state;
    static int Hard => Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY);
    static bool Badge => GUIWdTopBar.instance.wdMissionsNotification.gameObject.activeSelf;

    // Slots 1..3 given these missions (IN_PROGRESS) with the game's own testing method, as its testing panel does.
    static void Give(params MissionType[] types)
    {
        for (int i = 0; i < types.Length; i++) Do($"tap MissionsManager.TestUpdateMissionSlot {types[i]} {i + 1}");
    }

    static string Card(int n, string label) => Do("show GUIWdMissionsController").Split('\n').FirstOrDefault(l => l.StartsWith(Panel + "missionSlot" + n + "/" + label + ":"))?.Split(": ")[1].Trim();

    // From the menu's missions panel to 2Game (the first game's tip closed if it shows).
    static void DriveFromPanel()
    {
        Do("tap GUIWdTopBar.ShowMissions");
        Do("tap " + Panel + "wdDriveButton");
        Do("wait 3");
        Do("tap GUIPnTutoIngame.Complete");
        Do("wait 0.1");
    }

    // Three slots from the economy's missions, each IN_PROGRESS with its play time, the same after a restart.
    [Fact]
    public void SlotsFilledFromEconomySurviveRestart()
    {
        GameSetup.Menu();
        var ids = Slots.Select(s => s.data.missionId).ToArray();
        Assert.Equal(3, ids.Distinct().Count());
        foreach (var s in Slots)
        {
            Assert.Equal(MissionState.IN_PROGRESS, s.data.missionDataPrefs.state);
            Assert.Equal(3600, s.mission.missionData.timeGame);
            Assert.InRange(s.data.timeLeft, 3580, 3600);
            Assert.Equal(15, s.data.missionDataPrefs.rewardData.amount);
        }
        Do("tap GUIWdTopBar.ShowMissions");
        Do("wait 0.2");
        for (int n = 1; n <= 3; n++) Assert.Equal("mission_" + Slots[n - 1].mission.missionData.mission.ToString().ToLower(), Card(n, "lbMissionName"));
        Assert.StartsWith("59:", Card(1, "lbChronometer"));

        GameSetup.NextStart();
        Do("wait 10");
        Assert.Equal(ids, Slots.Select(s => s.data.missionId).ToArray());
        Assert.All(Slots, s => Assert.Equal(MissionState.IN_PROGRESS, s.data.missionDataPrefs.state));
        Assert.All(Slots, s => Assert.Same(s, s.mission.missionSlot));
    }

    // A workshop colour bought and applied, then in 2Game photos (as PhotoInfo raises them), bull's-eyes and the ramp trigger driven through,
    // stunts (as the stunt detector hands them to the free-mode reader) and a challenge won (as Challenge reports it).
    [Fact]
    public void GameEventsRecordProgressUntilTheSlotCompletes()
    {
        const string paint = "UIRootWorkshop/pnWorkshopCarpainting/";
        GameSetup.Menu();
        Give(MissionType.CUSTOMIZE_CAR, MissionType.PHOTO_COUNTER, MissionType.BULLEYE_COUNT);
        Do("tap GUIControllerMainMenu.GoToGarage");
        Do("tap GUIControllerGarage.GoToWorkshop");
        Do("wait 3");
        Do("tap Workshop3D/BodySelector");
        Do("tap " + paint + "wdColorPickerGrid/Swatch#2");
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 200);
        Do("tap " + paint + "wdPayButton");
        Assert.Equal(MissionState.IN_PROGRESS, State(1));
        Do("tap " + paint + "wdApplyButton");
        Assert.Equal(MissionState.COMPLETED, State(1));
        Assert.True(MM.MissionReadyToClaim());

        Do("tap UIRootWorkshop/pnWorkshopCarPartSelection/DriveButton");
        Do("wait 3");
        Do("tap GUIPnTutoIngame.Complete");
        Assert.True(SceneManager.GetSceneByName("2Game").isLoaded);
        var photos = UnityEngine.Object.FindObjectOfType<Photos>().photoInfos;
        photos[0].PhotoTaken();
        photos[1].PhotoTaken();
        Assert.Equal(2, MM.slot2.data.missionDataPrefs.currentValue);
        photos[2].PhotoTaken();
        photos[2].PhotoTaken();
        Assert.Equal(MissionState.COMPLETED, State(2));
        Assert.Equal(3, MM.slot2.data.missionDataPrefs.currentValue);
        for (int id = 1; id <= 4; id++) Do($"enter Bulleyes/bulleEye_{id}/Bulleye");
        Assert.Equal((4f, MissionState.IN_PROGRESS), (MM.slot3.data.missionDataPrefs.currentValue, State(3)));
        Do("enter Bulleyes/bulleEye_5/Bulleye");
        Assert.Equal(MissionState.COMPLETED, State(3));

        Give(MissionType.DRIVEN_DISTANCE, MissionType.COMPLETE_CHALLENGE_COUNT, MissionType.JUMP_TRUCK);
        Do("tap StuntReaderFreeMode.RecordStun Drive 3000");
        Assert.Equal(MissionState.IN_PROGRESS, State(1));
        Do("tap StuntReaderFreeMode.RecordStun Drive 3000");
        Assert.Equal((5000f, MissionState.COMPLETED), (MM.slot1.data.missionDataPrefs.currentValue, State(1)));

        var challenge = new GameObject("Challenge").AddComponent<Challenge>();
        challenge.OnCompleteChallenge(false);
        challenge.OnCompleteChallenge(true);
        Assert.Equal(1, MM.slot2.data.missionDataPrefs.currentValue);

        Do("leave MissionTrigger_TRUCK_RAMP/Trigger");
        Assert.Equal(MissionState.COMPLETED, State(3));
        Assert.Null(GameObject.Find("MissionTrigger_TRUCK_RAMP/Trigger"));
    }

    // The cards, a claim, a claim x2 by video, a skip by video; the top bar's badge follows.
    [Fact]
    public void PanelClaimsClaimTwiceAndSkips()
    {
        GameSetup.Menu();
        Give(MissionType.DRIVEN_DISTANCE, MissionType.DRIFT_DISTANCE, MissionType.JUMP_TRUCK);
        Do("tap MissionRecorder.UpdateDriveDistanceMissions 5000");
        Do("tap MissionRecorder.UpdateDriftDistanceMissions 500");
        Do("tap GUIWdTopBar.ShowMissions");
        Do("wait 0.5");
        Assert.Equal("5.0 km / 5.0 km", Card(1, "wdProgess/lbProgress"));
        Assert.Equal("%", Card(2, "icCircle"));
        Assert.Equal("ic_mission_jump_truck", Card(3, "icCircle"));
        Assert.True(Badge);

        int hard = Hard;
        Do("tap " + Panel + "missionSlot1/wdClaimButtons/ClaimButton");
        Do("wait 0.5");
        Assert.Equal(hard + 15, Hard);
        Assert.Equal(MissionState.WAITING, State(1));
        Assert.True(Badge);
        Do("tap " + Panel + "missionSlot2/wdClaimButtons/ClaimX2Button");
        Do("wait 0.5");
        Assert.Equal(hard + 45, Hard);
        Assert.False(Badge);

        var truck = MM.slot3.mission;
        Do("tap " + Panel + "missionSlot3/wdSkipButton");
        Do("wait 0.5");
        Assert.Equal(MissionState.WAITING, State(3));
        Assert.Equal(MissionState.UNASSIGNED, truck.missionDataPrefs.state);
        Assert.NotEqual(MissionType.JUMP_TRUCK, MM.slot3.mission.missionData.mission);
        Assert.Matches("^(10:00|09:5.)$", Card(3, "lbChronometer"));
        Assert.Equal("€", Card(3, "icCircle"));
        Assert.Equal(hard + 45, Hard);
    }

    // Rules: time runs out (IN_PROGRESS -> a new WAITING mission -> IN_PROGRESS), a long absence gives a fresh running mission, a waiting mission counts nothing, a completed one waits for its claim.
    [Fact]
    public void TimersReplaceMissionsAndOnlyRunningOnesCount()
    {
        GameSetup.Menu();
        Give(MissionType.DRIVEN_DISTANCE, MissionType.DRIFT_DISTANCE, MissionType.JUMP_TRUCK);
        var old = MM.slot1.mission;
        MM.slot1.data.timeLeft = 1;
        Do("wait 2");
        Assert.Equal(MissionState.WAITING, State(1));
        Assert.NotSame(old, MM.slot1.mission);
        Assert.Equal(MissionState.UNASSIGNED, old.missionDataPrefs.state);
        Assert.InRange(MM.slot1.data.timeLeft, 590, 600);
        float before = MM.slot1.data.missionDataPrefs.currentValue;
        Do("tap MissionRecorder.UpdateDriveDistanceMissions 5000");
        Do("tap MissionRecorder.UpdateDriftDistanceMissions 1");
        Assert.Equal(before, MM.slot1.data.missionDataPrefs.currentValue);

        MM.slot1.data.timeLeft = 1;
        Do("wait 2");
        Assert.Equal(MissionState.IN_PROGRESS, State(1));
        Assert.InRange(MM.slot1.data.timeLeft, 3590, 3600);

        // Away for three hours: the running mission times out and its wait is long over.
        MM.slot2.AddTime(3 * 3600);
        Assert.Equal(MissionState.IN_PROGRESS, State(2));
        Assert.Equal(3600, MM.slot2.data.timeLeft);

        // A completed mission keeps its slot however long it waits.
        Give(MissionType.DRIVEN_DISTANCE, MissionType.DRIFT_DISTANCE, MissionType.PHOTO_COUNTER);
        for (int i = 0; i < 3; i++) UnityEngine.Object.FindObjectOfType<Photos>().photoInfos[0].PhotoTaken();
        Assert.Equal(MissionState.COMPLETED, State(3));
        MM.slot3.AddTime(3 * 3600);
        Assert.Equal(MissionState.COMPLETED, State(3));
        Assert.True(MM.MissionReadyToClaim());
    }

    // Without the internet clock: no rewarded video (claim x2 and skip do nothing), a plain claim still pays, the timers stand still.
    [Fact]
    public void WithoutInternetNoVideoAndTimersStandStill()
    {
        string server = Environment.GetEnvironmentVariable("GAME_TIME_SERVER");
        Environment.SetEnvironmentVariable("GAME_TIME_SERVER", "127.0.0.2");
        try
        {
            GameSetup.Menu();
            Assert.False(ManagerTime.instance.isInternetAvailable);
            Give(MissionType.DRIVEN_DISTANCE, MissionType.DRIFT_DISTANCE, MissionType.JUMP_TRUCK);
            double left = MM.slot3.data.timeLeft;
            Do("tap MissionRecorder.UpdateDriveDistanceMissions 5000");
            Do("tap GUIWdTopBar.ShowMissions");
            Do("wait 2");
            int hard = Hard;
            Do("tap " + Panel + "missionSlot1/wdClaimButtons/ClaimX2Button");
            Do("tap " + Panel + "missionSlot3/wdSkipButton");
            Do("wait 0.5");
            Assert.Equal((hard, MissionState.COMPLETED, MissionType.JUMP_TRUCK), (Hard, State(1), MM.slot3.mission.missionData.mission));
            Assert.Equal(left, MM.slot3.data.timeLeft);
            Do("tap " + Panel + "missionSlot1/wdClaimButtons/ClaimButton");
            Do("wait 0.5");
            Assert.Equal((hard + 15, MissionState.WAITING), (Hard, State(1)));
        }
        finally { Environment.SetEnvironmentVariable("GAME_TIME_SERVER", server); }
    }

    static string Hud(int n) => Do("show GUIWdMissionSlotControllerGame").Split('\n').FirstOrDefault(l => l.Contains("/missionSlotGame" + n + "/lbIcon:"))?.Split(": ")[1].Trim();
    static GameObject Go(string path) => GameObject.Find(path);

    // The HUD's three mini slots follow the slots; tapping them opens the missions panel over the paused game, the back key closes it.
    [Fact]
    public void HudSlotsFollowTheSlotsAndOpenThePanel()
    {
        GameSetup.Menu();
        Give(MissionType.JUMP_TRUCK, MissionType.DRIVEN_DISTANCE, MissionType.DRIFT_DISTANCE);
        DriveFromPanel();
        Assert.Equal("ic_mission_jump_truck", Hud(1));
        Assert.Equal("ic_mission_driven_distance", Hud(2));
        Do("leave MissionTrigger_TRUCK_RAMP/Trigger");
        Do("wait 0.5");
        Assert.Equal("%", Hud(1));
        Assert.Equal(1, Go("UIRoot2Game/pnHud/wdHUD/wdMissions/missionSlotGame1/spFill").GetComponent<UISprite>().fillAmount);

        Do("tap UIRoot2Game/pnHud/wdHUD/wdMissions");
        Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Go("UIRoot2Game/PersistentElements/TopBar/pnMissions/missionSlot1"));
        Assert.Null(Go("UIRoot2Game/pnHud/wdHUD"));
        Assert.Contains("missionSlot1/wdProgess/lbProgress: 1 / 1", Do("show GUIWdMissionsController"));
        Do("key Escape");
        Do("wait 0.2");
        Assert.Null(Go("UIRoot2Game/PersistentElements/TopBar/pnMissions"));
        Assert.NotNull(Go("UIRoot2Game/pnHud/wdHUD/wdMissions"));
        Assert.Equal(1, Time.timeScale);
    }

    // The panel's drive button (hidden for a locked car) takes the car to the garage's spawn point in 2Game and, in game, resumes it; the garage button closes the panel in the menu and, in game, goes back to the garage.
    [Fact]
    public void PanelDriveAndGarageButtons()
    {
        GameSetup.Menu();
        Do("tap GUIControllerMainMenu.GoToGarage");
        Do("tap GUIControllerGarage.NextCar");
        Assert.False(Singleton<ManagerCarLoader>.instance.selectedCarInfo.IsUnlock());
        Do("tap GUIWdTopBar.ShowMissions");
        Assert.NotNull(Go(Panel + "missionSlot1"));
        Assert.Null(Go(Panel + "wdDriveButton"));
        Do("tap " + Panel + "GarageButton");
        Assert.Null(Go(Panel + "missionSlot1"));

        Do("tap GUIControllerGarage.PreviousCar");
        DriveFromPanel();
        Assert.True(SceneManager.GetSceneByName("2Game").isLoaded);
        Assert.Equal(new Vector3(0, 0, 10), Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position);

        // In game the drive button closes the panel and the game runs on.
        Do("tap UIRoot2Game/pnHud/wdHUD/wdMissions");
        Do("tap UIRoot2Game/PersistentElements/TopBar/pnMissions/wdDriveButton");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Go("UIRoot2Game/pnHud/wdHUD/wdMissions"));
        Do("tap UIRoot2Game/pnHud/wdHUD/wdMissions");
        Do("tap UIRoot2Game/PersistentElements/TopBar/pnMissions/GarageButton");
        Do("wait 5");
        Assert.True(SceneManager.GetSceneByName("1MainMenu").isLoaded);
        Assert.True(GUIControllerMainMenu.instance.Garage.activeSelf);
        Assert.Equal(1, Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID);
    }
}
