// D1 (challenges): the challenge managers and the challenges in 0PreStart; the challenge board under 1MainMenu's top bar.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    // Challenges 1..8 (ids unique over the types: the tables key on the id alone; src/Data pruebas_* rows 1..8).
    [Builds("0PreStart")]
    static void D1Challenges()
    {
        var mc = Root("ManagerChallenge").AddComponent<ManagerChallenge>();
        (mc.sprintChallengeInfo, mc.radarChallengeInfo, mc.searchChallengeInfo, mc.gymkhanaChallengeInfo) = (new(), new(), new(), new());
        (mc.challenges, mc.challengesDebug) = (new(), new());
        mc.startChallengePanel = D1Child(mc, "startChallengePanel", false).AddComponent<EntryPointGUILogic>(); // 2Game's own panel replaces it
        for (int id = 1; id <= 8; id++)
        {
            var type = (ChallengeType)(id <= 4 ? id - 1 : 8 - id);
            var go = D1Child(mc, type + "_" + id, true);
            ChallengeInfo ci = type switch
            {
                ChallengeType.Sprint => D1Add(mc.sprintChallengeInfo, go, (SprintChallengeInfo c) => c.configurationInfo = new() { timeLimit = 90 }),
                ChallengeType.Radar => D1Add(mc.radarChallengeInfo, go, (RadarChallengeInfo c) => c.configurationInfo = new() { timeLimit = 90, minimunAverageSpeed = 25 }),
                ChallengeType.Search => D1Add(mc.searchChallengeInfo, go, (SearchChallengeInfo c) => c.configurationInfo = new() { timeLimit = 90, minimunPoints = 500 }),
                _ => D1Add(mc.gymkhanaChallengeInfo, go, (GymkhanaChallengeInfo c) => c.configurationInfo = new() { timeLimit = 90, minimunPoints = 5000 }),
            };
            string key = "challenge_" + type.ToString().ToLower();
            (ci.challengeID, ci.challengeLocalizationKey, ci.challengeInfoLocalizationKey) = (id, key, key + "_info");
            (ci.challengeAuxName, ci.challengeScene, ci.leaderboards) = ("challenge_name_" + id, "Challenge" + type + "_" + id, id <= 4);
        }
        Root("ManagerChallengeChronometer", typeof(ManagerChallengeChronometer));
    }

    // The board that GUIWdTopBar.ShowChallenges opens: 5 rows (one per challenge drawn a charge) and the detail panel.
    [Builds("1MainMenu", Order = 50)]
    static void D1ChallengeBoard()
    {
        foreach (var bar in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIWdTopBar>()))
        {
            var board = bar.pnChallengeMain ??= D1Child(bar, "pnChallengeMain", false).AddComponent<GUIPnChallengeMain>();
            board.challengesArray = Enumerable.Range(1, 5).Select(i => D1Child(board, "challenge" + i, true).AddComponent<GUIWdChallengeMain>()).ToArray();
            var info = board.guiWdChallengePanelInfo = D1Child(board, "guiWdChallengePanelInfo", true).AddComponent<GUIWdChallengePanelInfo>();
            info.guiWdInfoReward = Enumerable.Range(1, 3).Select(i => D1Child(info, "reward" + i, true).AddComponent<GUIWdInfoReward>()).ToArray();
        }
    }

    static GameObject D1Child(Component parent, string name, bool active)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static ChallengeInfo D1Add<T>(List<T> list, GameObject go, Action<T> setUp) where T : ChallengeInfo
    {
        var c = go.AddComponent<T>();
        setUp(c);
        list.Add(c);
        return c;
    }
}
