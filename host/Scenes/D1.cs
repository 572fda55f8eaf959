// D1 (challenges): the challenge managers and the challenges in 0PreStart; the challenge board under each top bar (1MainMenu, 2Game);
// 2Game's entry points, start card and ticket pickups; one additive scene per challenge (its track and the challenge GUI prefab).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    // Challenges 1..8 (ids unique over the types: the tables key on the id alone; src/Data pruebas_* rows 1..8).
    [Builds("0PreStart")]
    static void D1Challenges()
    {
        var mc = Root("ManagerChallenge").AddComponent<ManagerChallenge>();
        (mc.sprintChallengeInfo, mc.radarChallengeInfo, mc.searchChallengeInfo, mc.gymkhanaChallengeInfo) = (new(), new(), new(), new());
        (mc.challenges, mc.challengesDebug) = (new(), new());
        mc.startChallengePanel = Add<EntryPointGUILogic>(mc, "startChallengePanel", false); // 2Game's own panel replaces it
        for (int id = 1; id <= 8; id++)
        {
            var type = (ChallengeType)(id <= 4 ? id - 1 : 8 - id);
            var go = Child(mc, type + "_" + id, true);
            ChallengeInfo ci = type switch
            {
                ChallengeType.Sprint => D1Add(mc.sprintChallengeInfo, go, (SprintChallengeInfo c) => c.configurationInfo = new() { timeLimit = 60 }),
                ChallengeType.Radar => D1Add(mc.radarChallengeInfo, go, (RadarChallengeInfo c) => c.configurationInfo = new() { timeLimit = 60, minimunAverageSpeed = 25 }),
                ChallengeType.Search => D1Add(mc.searchChallengeInfo, go, (SearchChallengeInfo c) => c.configurationInfo = new() { timeLimit = 20, minimunPoints = 500 }),
                _ => D1Add(mc.gymkhanaChallengeInfo, go, (GymkhanaChallengeInfo c) => c.configurationInfo = new() { timeLimit = 20, minimunPoints = 1000 }),
            };
            string key = "challenge_" + type.ToString().ToLower();
            (ci.challengeID, ci.challengeLocalizationKey, ci.challengeInfoLocalizationKey) = (id, key, key + "_info");
            (ci.challengeAuxName, ci.challengeScene, ci.leaderboards) = ("challenge_name_" + id, "Challenge" + type + "_" + id, id <= 4);
        }
        Root("ManagerChallengeChronometer", typeof(ManagerChallengeChronometer));
    }

    // The board that GUIWdTopBar.ShowChallenges opens: 5 rows (one per challenge drawn a charge) and the detail panel.
    [Builds("1MainMenu", Order = 50)]
    [Builds("2Game", Order = 50)]
    static void D1ChallengeBoard()
    {
        foreach (var bar in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIWdTopBar>()).Where(b => b.pnChallengeMain == null).ToList())
        {
            var board = bar.pnChallengeMain = Add<GUIPnChallengeMain>(bar, "pnChallengeMain", false);
            board.challengesArray = Enumerable.Range(1, 5).Select(i => Add<GUIWdChallengeMain>(board, "challenge" + i)).ToArray();
            foreach (var row in board.challengesArray) Tap(row, row, "ChallengeSelected");
            board.wdBuyTicketsButton = Button(board.gameObject, "wdBuyTicketsButton", board, "RefillTickets");
            var info = board.guiWdChallengePanelInfo = Add<GUIWdChallengePanelInfo>(board, "guiWdChallengePanelInfo");
            info.wdStartOn = Button(info.gameObject, "wdStartOn", info, "Play");
            info.guiWdInfoReward = Enumerable.Range(1, 3).Select(i => Add<GUIWdInfoReward>(info, "reward" + i)).ToArray();
        }
    }

    // 2Game: the start card that a marker's trigger opens.
    [Builds("2Game", Order = 50)]
    static void D1Game()
    {
        var logic = Add<EntryPointGUILogic>(Object.FindObjectOfType<GUIControllerGame>(), "EntryPointGUI");
        var card = logic.GUIChallengeEntry = Add<GUIWdChallengeEntryInfo>(logic, "GUIChallengeEntry");
        var wd = card.wdChallengeEntryInfo = Add<UIWidget>(card, "wdChallengeEntryInfo", false);
        wd.alpha = 0;
        var fade = wd.gameObject.AddComponent<TweenAlpha>();
        (fade.from, fade.to, fade.duration, fade.enabled) = (0, 1, 0.3f, false);
        fade.onFinished.Add(new EventDelegate(card, "StartChallengePanelInactive"));
        (card.lbChallengeName, card.lbTicketsAmount, card.icTickets) = (Add<UILabel>(wd.gameObject, "lbChallengeName"), Add<UILabel>(wd.gameObject, "lbTicketsAmount"), Add<UILabel>(wd.gameObject, "icTickets"));
        (card.lbBestScore, card.lbMaxScoreTitle) = (Add<UILabel>(wd.gameObject, "lbBestScore"), Add<UILabel>(wd.gameObject, "lbMaxScoreTitle"));
        logic.lbMaxScore = card.lbMaxScoreTitle;
        card.guiWdInfoReward = Enumerable.Range(1, 3).Select(i => Add<GUIWdInfoReward>(wd, "reward" + i)).ToArray();
        foreach (string m in new[] { "PlayChallengeButton", "CloseChallengeButton", "ShowCurrentLeaderBoards" }) Tap(Add<UIButton>(wd.gameObject, m), card, m);
    }

    // 2Game's world (loaded once the UI is up): a marker per cluster at its map point, with its label over it and the trigger that opens the
    // start card; the controller that loads a challenge (after the markers, which hide when it starts); the ticket pickups shown one at a time.
    [Builds("2GameWorld", Order = 50)]
    static void D1World()
    {
        var label = EngineLoop.NewPrefab("EntryPoint2DElement");
        label.AddComponent<Reposition2DElementOnWorldPosition>();
        var el = label.AddComponent<GUIChallangeEntryPoint2DElement>();
        (el.icChallenge, el.lbChallengeName, el.lbBestScore) = (Add<UILabel>(label, "icChallenge"), Add<UILabel>(label, "lbChallengeName"), Add<UILabel>(label, "lbBestScore"));
        foreach (var poi in Object.FindObjectOfType<ManagerPOIInfo>().poisMap.poisChallengeInfo)
        {
            var entry = Root("EntryPoint" + poi.cluster, typeof(MeshRenderer), typeof(EntryPointBehaviour)).GetComponent<EntryPointBehaviour>();
            entry.transform.position = poi.position;
            (entry.cluster, entry.EntryPoint2DElementGameObject, entry.children) = (poi.cluster, label, new[] { Child(entry, "visual", true) });
            var trigger = Child(entry, "Trigger", true);
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            trigger.AddComponent<EntryPointCollidersLogic>().entry = entry;
        }
        Root("ChallengeEntryPointController", typeof(ChallengeEntryPointController));
        var spawn = Root("ChallengeTicketsSpawn").AddComponent<DRATAVIO.ChallengeTicketsSpawnLogic>();
        spawn.challengeTicketsPosition = Enumerable.Range(1, 3).Select(i => Child(spawn, "TicketPickup" + i, false)).ToArray();
        for (int i = 0; i < 3; i++) spawn.challengeTicketsPosition[i].transform.position = new Vector3(50 * i - 50, 0, 150);
    }

    // Each challenge scene: the challenge at the origin of its track, its start point, its chronometer, and the GUI prefab it instantiates.
    // The fields the challenge fills at run time are given the prefab's controller and the info being loaded, as the wiring would make new ones.
    static T D1Challenge<T>(out GUI_ChallengeController gui) where T : Challenge
    {
        var ch = Root("Challenge").AddComponent<T>();
        ch.startPoint = Child(ch, "StartPoint", true).transform;
        ch.startPoint.position = new Vector3(0, 0, 500);
        ch.chronometer = Add<CountDownTimer>(ch, "Chronometer");
        gui = D1Gui();
        return ch;
    }

    static T D1Info<T>() where T : ChallengeInfo => (T)Singleton<ManagerScenes>.instance.challengeInfo;

    // Sprint: three waypoints in a row, the last one the finish; each has its visuals and a trigger child.
    [Builds("ChallengeSprint_1"), Builds("ChallengeSprint_8")]
    static void D1Sprint()
    {
        var ch = D1Challenge<SprintChallenge>(out var gui);
        (ch.sprintChallengeGUI, ch.guiChallengeController, ch.challengeInfo) = (gui.gameObject, gui, D1Info<SprintChallengeInfo>());
        ch.stuntReader = ch.gameObject.AddComponent<StuntReaderSprint>();
        ch.wayPoints = Enumerable.Range(1, 3).Select(i =>
        {
            var go = D1Point(ch, "WayPoint" + i, i, out var visuals);
            var info = go.AddComponent<WayPointSprintInfo>();
            (info.wayPointOrder, info.finalWaypoint) = (i, i == 3);
            var wp = go.AddComponent<WayPointSprintChallenge>();
            (wp.info, wp.visuals) = (info, visuals);
            go.transform.Find("Trigger").gameObject.AddComponent<WayPointSprintCollider>();
            return wp;
        }).ToList();
    }

    // Radar: three speed cameras in a row, the last one the finish.
    [Builds("ChallengeRadar_2"), Builds("ChallengeRadar_7")]
    static void D1Radar()
    {
        var ch = D1Challenge<RadarChallenge>(out var gui);
        (ch.radarChallengeGUI, ch.guiChallengeController, ch.challengeInfo) = (gui.gameObject, gui, D1Info<RadarChallengeInfo>());
        ch.stuntReader = ch.gameObject.AddComponent<StuntReaderRadar>();
        ch.radarPoints = Enumerable.Range(1, 3).Select(i =>
        {
            var go = D1Point(ch, "RadarPoint" + i, i, out var visuals);
            var info = go.AddComponent<RadarPointRadarInfo>();
            (info.radarPointOrder, info.finalRadar) = (i, i == 3);
            var rp = go.AddComponent<RadarPointRadarChallenge>();
            (rp.info, rp.visuals) = (info, visuals);
            go.transform.Find("Trigger").gameObject.AddComponent<RadarPointRadarCollider>();
            return rp;
        }).ToList();
    }

    // Search: two targets (+300 each) and a trap (-100) that break when the car drives into them.
    [Builds("ChallengeSearch_3"), Builds("ChallengeSearch_6")]
    static void D1Search()
    {
        var ch = D1Challenge<SearchChallenge>(out var gui);
        (ch.searchChallengeGUI, ch.guiChallengeController, ch.challengeInfo) = (gui.gameObject, gui, D1Info<SearchChallengeInfo>());
        ch.stuntReader = ch.gameObject.AddComponent<StuntReaderSearch>();
        foreach (var (name, value, x) in new[] { ("Target1", 300f, -10), ("Target2", 300f, 10), ("Trap1", -100f, 0) })
        {
            var go = Child(ch, name, true);
            go.transform.position = new Vector3(x, 0, 550);
            go.AddComponent<BoxCollider>().isTrigger = true;
            var prop = go.AddComponent<ScoreBreakableProp>();
            (prop.breakablePropValue, prop.Body) = (new BreakablePropValue { value = value, breakablePropType = MissionBreakableType.BOX }, Child(go.transform, "Body", true));
        }
    }

    // Gymkhana: an open yard; the stunt reader scores what the car's stunt detector reports.
    [Builds("ChallengeGymkhana_4"), Builds("ChallengeGymkhana_5")]
    static void D1Gymkhana()
    {
        var ch = D1Challenge<GymkhanaChallenge>(out var gui);
        (ch.gymkanaChallengeGUI, ch.guiChallengeController, ch.challengeInfo) = (gui.gameObject, gui, D1Info<GymkhanaChallengeInfo>());
        (ch.stuntMaster = ch.gameObject.AddComponent<StuntReaderGymkhana>()).guiChallangeGymkana = gui.guiChallengeGymkana;
    }

    // A waypoint or radar point at z = 500 + 100 i: its visuals and the trigger child the car drives into.
    static GameObject D1Point(Component ch, string name, int i, out GameObject visuals)
    {
        var go = Child(ch, name, true);
        go.transform.position = new Vector3(0, 0, 500 + 100 * i);
        visuals = Child(go.transform, "visuals", true);
        Add<BoxCollider>(go, "Trigger").isTrigger = true;
        return go;
    }

    // The challenge GUI prefab (one layout for the four kinds): welcome, countdown, pause, win and lose panels, and each kind's HUD.
    static GUI_ChallengeController D1Gui()
    {
        var root = EngineLoop.NewPrefab("ChallengeGUI");
        var c = root.AddComponent<GUI_ChallengeController>();
        c.guiControllerGame = Object.FindObjectOfType<GUIControllerGame>();
        var start = D1Panel<GUIPnStartChallenge>(c, "pnStartChallenge", out c.pnStartChallenge);
        start.challenge = c;
        Tap(Add<UIButton>(start.gameObject, "StartCountDown"), start, "StartCountDown");
        var count = D1Panel<Gui_ChallengeCountDown>(c, "pnCountDown", out c.pnCountDown);
        (count.challenge, count.countDownLabel) = (c, Add<UILabel>(count.gameObject, "countDownLabel"));
        var pause = D1Panel<GUIPnChallengePausePanel>(c, "pnChallengePause", out c.pnChallengePause);
        (pause.guiChallenge, pause.gUI_ChallengeController) = (c, c);
        foreach (string m in new[] { "ContinueButton", "RetryButtonBeforeFinish", "ExitButton" }) Tap(Add<UIButton>(pause.gameObject, m), pause, m);
        foreach (bool win in new[] { true, false })
        {
            var fin = D1Panel<GUIPnChallengeFinish>(c, win ? "pnChallengeWin" : "pnChallengeLose", out var pn);
            if (win) c.pnChallengeWin = pn; else c.pnChallengeLose = pn;
            (fin.guiChallenge, fin.guiChallengeController, fin.isPnWin) = (c, c, win);
            fin.partialSpeedEntry = D1Entry<GUIWdRadarPartialScores>("partialSpeedEntry");
            fin.partialTimeEntry = D1Entry<GUIWdSprintTrack>("partialTimeEntry");
            fin.partialTimeEntry.GetComponent<GUIWdSprintTrack>().isFinalScore = true;
            var skills = Child(fin, "wdGymkanaScores", false);
            fin.wdGymkanaScores = skills.AddComponent<UIWidget>();
            (fin.wdSpeed, fin.wdDrift, fin.wdJump) = (D1Skill(skills, "wdSpeed"), D1Skill(skills, "wdDrift"), D1Skill(skills, "wdJump"));
            (fin.wdScratch, fin.wdDestruction, fin.wdSpin) = (D1Skill(skills, "wdScratch"), D1Skill(skills, "wdDestruction"), D1Skill(skills, "wdSpin"));
            fin.wdSearchScores = Add<UIWidget>(fin, "wdSearchScores", false);
            (fin.lbTargets, fin.lbTraps) = (Add<UILabel>(fin.wdSearchScores.gameObject, "lbTargets"), Add<UILabel>(fin.wdSearchScores.gameObject, "lbTraps"));
            foreach (string m in new[] { "Retry", "ExitChallenge" }) Tap(Add<UIButton>(fin.gameObject, m), fin, m);
        }
        var sprint = c.guiChallengeSprint = Add<GUI_ChallengeSprint>(c, "GUI_ChallengeSprint");
        sprint.pnSprint = Add<UIPanel>(c, "pnSprint", false);
        (sprint.labelChronometer, sprint.labelChronometerTotalTime) = (Add<UILabel>(sprint.pnSprint.gameObject, "labelChronometer"), Add<UILabel>(sprint.pnSprint.gameObject, "labelChronometerTotalTime"));
        (sprint.partialSpeedGrid, sprint.partialSpeedEntry) = (Add<UIGrid>(sprint.pnSprint, "partialSpeedGrid"), D1Entry<GUIWdSprintTrack>("partialSpeedEntry"));
        var radar = c.guiChallengeRadar = Add<GUI_ChallengeRadar>(c, "GUI_ChallengeRadar");
        radar.pnRadar = Add<UIPanel>(c, "pnRadar", false);
        (radar.labelChronometer, radar.minimunScore, radar.currentAverageSpeed) = (Add<UILabel>(radar.pnRadar.gameObject, "labelChronometer"), Add<UILabel>(radar.pnRadar.gameObject, "minimunScore"), Add<UILabel>(radar.pnRadar.gameObject, "currentAverageSpeed"));
        (radar.partialSpeedGrid, radar.partialSpeedEntry) = (Add<UIGrid>(radar.pnRadar, "partialSpeedGrid"), D1Entry<GUIWdRadarPartialScores>("partialSpeedEntry"));
        var search = c.guiChallengeSearch = Add<GUI_ChallengeSearch>(c, "GUI_ChallengeSearch");
        search.pnSearch = Add<UIPanel>(c, "pnSearch", false);
        search.gUIPnSearch = Add<GUIPnSearch>(search.pnSearch, "gUIPnSearch");
        search.gUIPnSearch.partialScoreEntry = D1Entry<GUIWdSearchPartialScore>("partialScoreEntry");
        var gym = c.guiChallengeGymkana = Add<GUI_ChallengeGymkana>(c, "GUI_ChallengeGymkana");
        gym.pnGymkana = Add<UIPanel>(c, "pnGymkana", false);
        gym.gUIPnGhymkhana = Add<GUIPnGhymkhana>(gym.pnGymkana, "gUIPnGhymkhana");
        var g = gym.gUIPnGhymkhana;
        UIWidget Tally(string name) => Add<UIWidget>(g, name, false);   // a stunt's tally, shown while it scores
        (g.wdDrift, g.wdSpeed, g.wdJump, g.wdScratch, g.wdDestruction, g.wdSpin) = (Tally("wdDrift"), Tally("wdSpeed"), Tally("wdJump"), Tally("wdScratch"), Tally("wdDestruction"), Tally("wdSpin"));
        foreach (var b in root.GetComponentsInChildren<MonoBehaviour>(true)) Wiring.Wire(b);
        return c;
    }

    // An inactive panel of the GUI prefab holding T.
    static T D1Panel<T>(Component parent, string name, out UIPanel panel) where T : Component
    {
        panel = Add<UIPanel>(parent, name, false);
        return panel.gameObject.AddComponent<T>();
    }

    // A row prefab (sprint split, radar speed, search +N) holding T with its labels and sprites wired.
    static GameObject D1Entry<T>(string name) where T : MonoBehaviour
    {
        var go = EngineLoop.NewPrefab(name);
        Wiring.Wire(go.AddComponent<T>());
        return go;
    }

    static UIWidget D1Skill(GameObject parent, string name)
    {
        var w = Add<UIWidget>(parent, name);
        w.gameObject.AddComponent<GUIWdGymkhanaPartialResult>().value = Add<UILabel>(w.gameObject, "value");
        return w;
    }

    static ChallengeInfo D1Add<T>(List<T> list, GameObject go, Action<T> setUp) where T : ChallengeInfo
    {
        var c = go.AddComponent<T>();
        setUp(c);
        list.Add(c);
        return c;
    }

    // The three-card pick that a won challenge opens (ManagerThimblerig.pnThimblerig, kept by B's manager): its script and three cards,
    // each a prize card whose button picks.
    static GameObject D1Thimblerig()
    {
        var pn = BPrefab("pnThimblerig", typeof(ThimblerigController));
        var gui = pn.AddComponent<GUIWdThimblerig>();
        gui.thimblerig = pn.GetComponent<ThimblerigController>();
        gui.cartas = Enumerable.Range(1, 3).Select(i => D1Entry<GUIWdInfoReward>("carta" + i).GetComponent<GUIWdInfoReward>()).ToArray();
        foreach (var carta in gui.cartas)
        {
            carta.transform.SetParent(pn.transform, false);
            Tap(carta, gui, "ElegirCarta");
        }
        return pn;
    }
}
