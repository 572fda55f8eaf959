// Area D1's jobs from the player's start: the challenge rotation and records, starting a challenge (entry point, board), the four kinds
// from welcome to result, results and best scores, stunts and missions, ticket pickups and leaderboards.
// The vehicle physics is a stand-in: where a kind needs speed or air time, the test sets the rigidbody or wheels as the physics would.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class D1Tests
{
    static string Do(string c) => GameSetup.Do(c);
    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    static ManagerChallengeChronometer Chrono => Singleton<ManagerChallengeChronometer>.instance;
    static int Tickets => Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
    static CarStatus Car => Singleton<ManagerCarLoader>.instance.selectedCarStatus;
    const string Board = "UIRoot/PersistentElements/TopBar/pnChallengeMain/";
    const string Gui = "UIRoot2Game/ChallengeGUI(Clone)/";

    // From the main menu into 2Game (first-game tip closed).
    static void Drive()
    {
        Do("tap GUIControllerMainMenu.GoToGame");
        Do("wait 3");
        Do("tap GUIPnTutoIngame.Complete");
        Do("wait 0.1");
    }

    // The text of a label on the screen, by its path (the last one drawn when several share it).
    static string Label(string path) => Do("show").Split('\n').LastOrDefault(l => l.StartsWith(path + ":"))?.Substring(path.Length + 1).Trim();

    // The first drawn challenge of that kind that the player's car may drive (no car or the owned car), redrawing a period at a time.
    static int Offered(ChallengeType type)
    {
        for (int n = 0; ; n++)
        {
            var d = Chrono.managerData;
            int i = Enumerable.Range(0, d.challengeIds.Length).FirstOrDefault(k => d.challengeIds[k].StartsWith(type + "_") && d.carIds[k] <= 1, -1);
            if (i >= 0 || n == 20) return i;
            Do("tap ManagerChallengeChronometer.AddTime 3600");
        }
    }

    // From the main menu's challenge board, that kind's row and its start (a ticket paid): 2Game loads on the challenge's welcome panel.
    static ChallengeInfo Play(ChallengeType type, bool firstStart = true)
    {
        if (firstStart) GameSetup.Menu();
        int row = Offered(type), tickets = Tickets;
        Do("tap GUIWdTopBar.ShowChallenges");
        Do($"tap {Board}challenge{row + 1}");
        Do($"tap {Board}guiWdChallengePanelInfo/wdStartOn");
        Assert.Equal(tickets - 1, Tickets);
        Do("wait 3");
        Assert.True(Loaded("Challenge" + Chrono.managerData.challengeIds[row]));
        return Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(Chrono.managerData.challengeIds[row]);
    }

    // A cluster whose marker offers a challenge that the player's car may drive, redrawing a period at a time (main menu).
    static int Marker()
    {
        for (int n = 0; ; n++)
        {
            var d = Chrono.managerData.availablesChallenges;
            int c = Enumerable.Range(1, 4).FirstOrDefault(k => Singleton<ManagerChallenge>.instance.FindChallengeInfoByCluster(k) is ChallengeInfo ci && d[ci.playerPrefsKey] <= 1);
            if (c > 0 || n == 20) return c;
            Do("tap ManagerChallengeChronometer.AddTime 3600");
        }
    }

    // Pause, exit, and the first-game tip that free roam shows.
    static void Exit()
    {
        Do("tap GUIControllerGame.OnPause");
        Do("tap GUIPnChallengePausePanel.ExitButton");
        Do("wait 1");
        Do("tap GUIPnTutoIngame.Complete");
        Do("wait 0.1");
    }

    // The welcome panel's start, then the 3-2-1 countdown.
    static void Go()
    {
        Do("tap GUIPnStartChallenge.StartCountDown");
        Do("wait 3.1");
    }

    // A period's draw (2 with no car, 1 with the owned car, 2 with cars to win, spread over the clusters), saved with each one's
    // prize slots and read back on the next start; the next period draws again.
    [Fact]
    public void RotationDrawsAndIsReadBack()
    {
        GameSetup.Menu();
        var d = Chrono.managerData;
        Assert.Equal(5, d.challengeIds.Distinct().Count());
        Assert.Equal(new[] { -1, -1, 1 }, d.carIds.Take(3));
        Assert.All(d.carIds.Skip(3), id => Assert.InRange(id, 2, 12));
        var drawn = d.challengeIds.Select(k => Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(k)).ToList();
        Assert.Equal(4, drawn.Select(c => c.cluster).Distinct().Count());
        string slots = drawn[0].slotsThimblerig.prize1.id + "," + drawn[0].slotsThimblerig.prize2.id;
        Do("tap GUIWdTopBar.ShowChallenges");
        Assert.Equal("5/5", Label(Board + "lbTicketsAmount"));
        Assert.Equal(drawn[0].challengeLocalizationKey, Label(Board + "challenge1/lbChallengeName"));
        Assert.Equal(drawn[0].challengeAuxName, Label(Board + "guiWdChallengePanelInfo/lbChallengeName"));

        string[] ids = d.challengeIds.ToArray();
        GameSetup.NextStart();
        Do("wait 10");
        Assert.Equal(ids, Chrono.managerData.challengeIds);
        var first = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(ids[0]);
        Assert.Equal(slots, first.slotsThimblerig.prize1.id + "," + first.slotsThimblerig.prize2.id);
        Assert.Equal(-1, Chrono.GetCarRequirement(ids[0]));
        Assert.Equal(1, Chrono.GetCarRequirement(ids[2]));

        Do("tap ManagerChallengeChronometer.AddTime 3600");
        Assert.InRange(Chrono.chronoController.data.timeLeft, 3590, 3600);
        Assert.Equal(5, Chrono.managerData.challengeIds.Distinct().Count());
    }

    // Sprint: waypoints in order before the time runs out (one out of order is ignored), a split row each; the finish wins, counts
    // for the missions and opens the three-card pick; exit from the pause puts the car back in free roam.
    [Fact]
    public void SprintWaypointsInOrderWin()
    {
        var info = (SprintChallengeInfo)Play(ChallengeType.Sprint);
        Assert.Equal(info.challengeLocalizationKey + " - " + info.challengeAuxName, Label(Gui + "pnStartChallenge/lbChallengeTitle"));
        Assert.Equal(new Vector3(0, 0, 500), Car.transform.position);
        Assert.False(Car.GetComponent<MobileInputGet>().enabled);
        Do("tap MissionsManager.TestUpdateMissionSlot COMPLETE_CHALLENGE_COUNT 1");
        Go();
        Assert.True(Car.GetComponent<MobileInputGet>().enabled);
        Do("enter Challenge/WayPoint2/Trigger");
        Do("enter Challenge/WayPoint1/Trigger");
        Do("wait 2");
        Do("enter Challenge/WayPoint2/Trigger");
        Assert.Equal("00:02.03", Label(Gui + "pnSprint/partialSpeedGrid/partialSpeedEntry(Clone)/sectorTime"));
        Do("enter Challenge/WayPoint3/Trigger");
        Assert.True(info.completed);
        Assert.Equal(1, info.completedCount);
        Assert.InRange(info.scoreInfo.time, 2.1f, 2.2f);
        Assert.Equal(60 - info.scoreInfo.time, info.scoreInfo.points, 3);
        Assert.False(Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge);
        Assert.NotNull(Object.FindObjectOfType<ThimblerigController>());
        Assert.Equal(1, Singleton<MissionsManager>.instance.slot1.mission.missionDataPrefs.currentValue);

        Exit();
        Assert.False(Loaded("Challenge" + info.playerPrefsKey));
        Assert.True(Loaded("2GameTraffic"));
        Assert.Equal(Singleton<ManagerPOIInfo>.instance.GetBlipChallenge(info).position, Car.transform.position);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(12, Do("show GUIChallangeEntryPoint2DElement").Split('\n').Count(l => l.StartsWith("UIRoot2Game/pnEntryPoints/")));
    }

    // The three-card pick: a won sprint (challenge 1, with a leaderboard) reports its score and opens the pick; a tapped card gives one of the
    // three prizes the board listed and shows it, then the win panel shows and the challenge offers its repeat prizes, picked on the next win;
    // the prizes are kept on the next start.
    [Fact]
    public void WinPicksACardPrizeAndReportsTheScore()
    {
        System.Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p1");
        try
        {
            GameSetup.Menu();
            while (Chrono.managerData.challengeIds[Offered(ChallengeType.Sprint)] != "Sprint_1") Do("tap ManagerChallengeChronometer.AddTime 3600");
            var info = Play(ChallengeType.Sprint, false);
            const string Pick = "UIRoot2Game/Camera/pnThimblerig/";
            var given = new System.Collections.Generic.List<RoulettePrize>();
            for (int run = 1; run <= 2; run++)
            {
                var slots = info.slotsThimblerig.GetRoulettePrizeList();
                Go();
                for (int i = 1; i <= 3; i++) Do($"enter Challenge/WayPoint{i}/Trigger");
                var pick = Object.FindObjectOfType<ThimblerigController>();
                Do($"tap {Pick}carta{run}");
                given.Add(slots.Single(p => !pick.premiosAux.Contains(p)));
                Assert.Equal("x" + given[^1].amount, Label(Pick + $"carta{run}/lbAmount"));
                Do("wait 2");
                Assert.Null(Object.FindObjectOfType<ThimblerigController>());
                Assert.Equal("01:00", Label(Gui + "pnChallengeWin/lbTargetScore"));
                var repeat = Singleton<EconomyManager>.instance.challengeDAO.GetThimblerigPrizeById(1, false);
                Assert.All(info.slotsThimblerig.GetRoulettePrizeList(), p => Assert.Contains(repeat, r => (r.id, r.prizeType, r.weight) == (p.id, p.prizeType, p.weight)));
                if (run == 1) Do("tap GUIPnChallengeFinish.Retry");
                Do("wait 3");
            }
            Assert.Contains("\"YOUR_LEADERBOARD_ID_SPRINT_1\":", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "GooglePlayGames", "p1", "leaderboards.json")));
            GameSetup.NextStart();
            Do("wait 10");
            foreach (var c in given.Select(p => p.currencyType).Distinct())
                Assert.Equal(given.Where(p => p.currencyType == c).Sum(p => p.amount), Singleton<ManagerBilling>.instance.GetBalance(c));
        }
        finally { System.Environment.SetEnvironmentVariable("GAME_PLAYER_ID", null); }
    }

    // A first win, then a slower later win (a retry for a ticket): the sprint keeps the best by its points (seconds left) and shows
    // that run's time, counts both wins, and marks the later one for the reduced reward; all read back on the next start.
    [Fact]
    public void LaterWinKeepsBestAndIsReadBack()
    {
        var info = (SprintChallengeInfo)Play(ChallengeType.Sprint);
        for (int run = 1; run <= 2; run++)
        {
            Go();
            Do($"wait {run}");
            for (int i = 1; i <= 3; i++) Do($"enter Challenge/WayPoint{i}/Trigger");
            Assert.Equal(run, info.completedCount);
            Assert.Equal(run == 2, Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge);
            if (run == 2) break;
            Do("tap GUIControllerGame.OnPause");
            Do("tap GUIPnChallengePausePanel.RetryButtonBeforeFinish");
            Do("wait 3");
        }
        Assert.InRange(info.scoreInfo.time, 1, 1.2f);
        GameSetup.NextStart();
        Do("wait 10");
        info = (SprintChallengeInfo)Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(info.playerPrefsKey);
        Assert.True(info.completed);
        Assert.Equal(2, info.completedCount);
        Assert.StartsWith("00:01.", info.GetChallengeScore());
    }

    // Radar: the speed at each camera in order; an average under the minimum loses (the failed panel, the retry for a
    // ticket), over it wins.
    [Fact]
    public void RadarAverageSpeedDecides()
    {
        var info = (RadarChallengeInfo)Play(ChallengeType.Radar);
        Go();
        Car.carRigidbody.velocity = new Vector3(0, 0, 20);   // 72 km/h at each camera
        Do("enter Challenge/RadarPoint1/Trigger");
        Assert.Equal("90 km/h", Label(Gui + "pnRadar/minimunScore"));
        Assert.Equal("72 km/h", Label(Gui + "pnRadar/currentAverageSpeed"));
        Do("enter Challenge/RadarPoint2/Trigger");
        Do("enter Challenge/RadarPoint3/Trigger");
        Assert.Equal(("72", "72", "90"), (Label(Gui + "pnChallengeLose/lbScore"), Label(Gui + "pnChallengeLose/lbMaxScore"), Label(Gui + "pnChallengeLose/lbTargetScore")));
        Assert.Equal("72 km/h", Label(Gui + "pnChallengeLose/wdScoreGridRadar/partialSpeedEntry(Clone)/speedLabel"));
        Assert.False(info.completed);
        Assert.Equal(20, info.scoreInfo.averageSpeed);   // the best so far, kept in memory only

        int tickets = Tickets;
        Do("tap GUIPnChallengeFinish.Retry");
        Assert.Equal(tickets - 1, Tickets);
        Do("wait 3");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Label(Gui + "pnStartChallenge/lbChallengeTitle"));
        Go();
        Car.carRigidbody.velocity = new Vector3(0, 0, 30);
        for (int i = 1; i <= 3; i++) Do($"enter Challenge/RadarPoint{i}/Trigger");
        Assert.True(info.completed);
        Assert.Equal((30f, 1), (info.scoreInfo.averageSpeed, info.completedCount));
        Assert.NotNull(Object.FindObjectOfType<ThimblerigController>());
    }

    // Search with the pause: targets add, traps take away; the pause stops the clock, a retry before the end costs a ticket and
    // starts over; at the end the points against the minimum decide.
    [Fact]
    public void SearchTargetsTrapsPauseRetry()
    {
        var info = (SearchChallengeInfo)Play(ChallengeType.Search);
        Go();
        Do("enter Challenge/Target1");
        Do("enter Challenge/Trap1");
        const string Hud = Gui + "pnSearch/gUIPnSearch/";
        Assert.Equal(("500", "200", "-100"), (Label(Hud + "lbMiNScore"), Label(Hud + "lbTotalScore"), Label(Hud + "scoresGrid/partialScoreEntry/lbScore")));
        Do("tap GUIControllerGame.OnPause");
        string clock = Label(Hud + "lbChrono");
        Do("wait 1");
        Assert.Equal((0f, clock), (Time.timeScale, Label(Hud + "lbChrono")));
        Assert.False(GameObject.Find("UIRoot2Game/pnHud/wdHUD"));
        Do("tap GUIPnChallengePausePanel.ContinueButton");
        Do("wait 1");
        Assert.Equal("00:18.90", Label(Hud + "lbChrono"));

        Do("tap GUIControllerGame.OnPause");
        int tickets = Tickets;
        Do("tap GUIPnChallengePausePanel.RetryButtonBeforeFinish");
        Assert.Equal(tickets - 1, Tickets);
        Do("wait 3");
        Go();
        Do("enter Challenge/Target1");
        Do("enter Challenge/Target2");
        Do("wait 20");
        Assert.True(info.completed);
        Assert.Equal((600f, 2, 0), (info.scoreInfo.points, info.scoreInfo.positiveHits, info.scoreInfo.negativeHits));
        Assert.Equal("600", info.GetChallengeScore());
    }

    // Gymkhana: air time scores (250 a second), a combo banks its points times the multiplier after 4 s without stunts; at the end
    // the total against the minimum decides.
    [Fact]
    public void GymkhanaStuntScore()
    {
        var info = (GymkhanaChallengeInfo)Play(ChallengeType.Gymkhana);
        Go();
        var wheels = Car.GetComponentsInChildren<Wheel>();
        foreach (var w in wheels) w.grounded = false;   // 3.5 s in the air
        Do("wait 3.5");
        const string Hud = Gui + "pnGymkana/gUIPnGhymkhana/";
        float jump = float.Parse(Label(Hud + "lbJumpScore"));
        Assert.InRange(jump, 850, 900);
        Assert.Equal(("2", "1000", jump.ToString()), (Label(Hud + "lbMultiplier"), Label(Hud + "lbMiNScore"), Label(Hud + "lbPartialScore")));
        foreach (var w in wheels) w.grounded = true;
        Do("wait 4.5");
        Assert.Equal(((2 * jump).ToString(), "0", "1"), (Label(Hud + "lbTotalScore"), Label(Hud + "lbPartialScore"), Label(Hud + "lbMultiplier")));
        Do("wait 13");
        Assert.True(info.completed);
        Assert.Equal((2 * jump, jump), (info.scoreInfo.totalPoints, info.scoreInfo.jumpScore));
        var win = GUI_ChallengeController.instance.guiPnChallengeFinish_win;   // filled for the pick to show
        Assert.Equal(((2 * jump).ToString("N0", GUIUtils.instance.ci), "1,000"), (win.lbScore.text, win.lbTargetScore.text));
        Assert.False(win.wdDrift.gameObject.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<ThimblerigController>());
    }

    // The start card's leaderboard button opens the board that UtilChallenge maps for challenges 1..4 (those with leaderboards).
    [Fact]
    public void CardOpensMappedLeaderboard()
    {
        GameSetup.Menu();
        while (!Enumerable.Range(1, 4).Any(c => Singleton<ManagerChallenge>.instance.FindChallengeInfoByCluster(c)?.leaderboards == true))
            Do("tap ManagerChallengeChronometer.AddTime 3600");
        Drive();
        foreach (var e in Object.FindObjectsOfType<EntryPointBehaviour>().Where(e => e.sp_instance != null))
        {
            var ci = e.sp_instance;
            Do($"enter {e.name}/Trigger");
            string shown = Do("tap GUIWdChallengeEntryInfo.ShowCurrentLeaderBoards");
            Do($"leave {e.name}/Trigger");
            if (ci.challengeID <= 4) Assert.Contains($"ShowLeaderboardUI YOUR_LEADERBOARD_ID_{ci.challengeType.ToString().ToUpper()}_{ci.challengeID}", shown);
            else Assert.DoesNotContain("ShowLeaderboardUI", shown);
        }
    }

    // From the map (a challenge marker's card, fast travel) and from a world entry point (the start card): each takes a ticket and
    // loads the challenge over 2Game with the car at its start; exit puts the car back where it came from.
    [Fact]
    public void StartFromMapAndFromEntryPoint()
    {
        GameSetup.Menu();
        int c = Marker();
        var info = Singleton<ManagerChallenge>.instance.FindChallengeInfoByCluster(c);
        Do("tap GUIControllerMainMenu.GoToGarage");
        Do("wait 1");
        Do("tap GUIControllerGarage.OpenMap");
        Do("wait 1");
        Object.FindObjectOfType<BlipsControllerMap>().FindBlipInfoByPOIId("POI_CHALLENGE_" + c).Click();
        string title = info.challengeLocalizationKey + " " + info.challengeAuxName;
        Assert.Equal((title, "5/5"), (Label("MapAditive/pnMap/wdChallenge/lbTitle"), Label("MapAditive/pnMap/wdChallenge/lbTickets")));
        int tickets = Tickets;
        Do("tap GUIWdChallenge.FastTravel");
        Assert.Equal(tickets - 1, Tickets);
        Do("wait 3");
        Assert.True(Loaded(info.challengeScene));
        Assert.Equal(new Vector3(0, 0, 500), Car.transform.position);
        Go();
        Exit();
        Assert.False(Loaded(info.challengeScene));
        Assert.Equal(Singleton<ManagerPOIInfo>.instance.GetBlipChallenge(info).position, Car.transform.position);

        Do($"enter EntryPoint{c}/Trigger");
        const string Card = "UIRoot2Game/EntryPointGUI/GUIChallengeEntry/wdChallengeEntryInfo/";
        Assert.Equal((title, "--"), (Label(Card + "lbChallengeName"), Label(Card + "lbBestScore")));
        tickets = Tickets;
        Do("tap GUIWdChallengeEntryInfo.PlayChallengeButton");
        Assert.Equal(tickets - 1, Tickets);
        Do("wait 3");
        Assert.True(Loaded(info.challengeScene));
        Go();
        Exit();
        Assert.Equal(GameObject.Find("EntryPoint" + c).transform.position, Car.transform.position);
        Do($"enter EntryPoint{c}/Trigger");   // a second start from a card in the same drive
        tickets = Tickets;
        Do("tap GUIWdChallengeEntryInfo.PlayChallengeButton");
        Assert.Equal(tickets - 1, Tickets);
    }

    // Harmless mistakes: a challenge that needs a car not owned yet opens the car-needed window and takes no ticket; with no ticket
    // left the retry shows off, opens the ticket window and reloads nothing.
    [Fact]
    public void LockedCarOrNoTicketStopsTheStart()
    {
        GameSetup.Menu();
        int locked = System.Array.FindIndex(Chrono.managerData.carIds, id => id > 1);
        Do("tap GUIWdTopBar.ShowChallenges");
        Do($"tap {Board}challenge{locked + 1}");
        Do($"tap {Board}guiWdChallengePanelInfo/wdStartOn");
        Assert.NotNull(Object.FindObjectOfType<GUIWdCarDeny>());
        Assert.Equal(5, Tickets);
        Do("key Escape");   // closes the window, then the board
        Do("key Escape");
        Assert.True(Loaded("1MainMenu") && Object.FindObjectOfType<GUIWdCarDeny>() == null);

        Play(ChallengeType.Search, false);
        Go();
        while (Tickets > 0)
        {
            Do("tap GUIControllerGame.OnPause");
            Do("tap GUIPnChallengePausePanel.RetryButtonBeforeFinish");
            Do("wait 3");
            Go();
        }
        var challenge = Object.FindObjectOfType<SearchChallenge>();
        Do("tap GUIControllerGame.OnPause");
        Assert.False(GameObject.Find(Gui + "pnChallengePause/wdRetryOn"));
        Assert.True(GameObject.Find(Gui + "pnChallengePause/wdRetryOff"));
        Do("tap GUIPnChallengePausePanel.RetryButtonBeforeFinish");
        Do("wait 1");
        Assert.NotNull(Object.FindObjectOfType<GUIWdNotifyCC>());
        Assert.True(challenge == Object.FindObjectOfType<SearchChallenge>());
    }

    // Stunts feed the missions in free roam (distance driven), not while a challenge runs, and again once it is left.
    [Fact]
    public void FreeRoamStuntsFeedMissionsOutsideChallenges()
    {
        GameSetup.Menu();
        int c = Marker();
        Drive();
        var mission = Singleton<MissionsManager>.instance.slot1;
        Do("tap MissionsManager.TestUpdateMissionSlot DRIVEN_DISTANCE 1");
        Car.carRigidbody.velocity = new Vector3(0, 0, 10);
        Do("wait 1");
        float driven = mission.mission.missionDataPrefs.currentValue;
        Assert.InRange(driven, 9, 11);
        Do($"enter EntryPoint{c}/Trigger");
        Do("tap GUIWdChallengeEntryInfo.PlayChallengeButton");
        Do("wait 3");
        Go();
        driven = mission.mission.missionDataPrefs.currentValue;
        Car.carRigidbody.velocity = new Vector3(0, 0, 10);
        Do("wait 1");
        Assert.Equal(driven, mission.mission.missionDataPrefs.currentValue);
        Exit();
        Car.carRigidbody.velocity = new Vector3(0, 0, 10);
        Do("wait 1");
        Assert.InRange(mission.mission.missionDataPrefs.currentValue, driven + 9, driven + 11);
    }

    // The ticket pickups: one of them shows at once; once it is taken (its own pickup logic hides it), one shows again after 45 s.
    [Fact]
    public void TicketPickupsSpawnOnTheirTimer()
    {
        GameSetup.Menu();
        Drive();
        var spawn = Object.FindObjectOfType<DRATAVIO.ChallengeTicketsSpawnLogic>();
        Assert.Single(spawn.challengeTicketsPosition, p => p.activeSelf);
        Do("wait 40");
        spawn.challengeTicketsPosition.Single(p => p.activeSelf).SetActive(false);
        Do("wait 4");
        Assert.DoesNotContain(spawn.challengeTicketsPosition, p => p.activeSelf);
        Do("wait 1.2");
        Assert.Single(spawn.challengeTicketsPosition, p => p.activeSelf);
    }
}
