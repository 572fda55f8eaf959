// D2 (missions): the missions manager, its recorder and the three slots in 0PreStart; the missions panel under each top bar; 2Game's mission triggers and HUD slots.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    // The missions themselves are made by the first MissionSlot to start, from the economy (MissionDAO), then MissionsManager.Init.
    [Builds("0PreStart")]
    static void D2Missions()
    {
        var go = Root("MissionsManager", typeof(MissionsManager), typeof(MissionRecorder));
        var mm = go.GetComponent<MissionsManager>();
        D2Lists(mm);
        D2Lists(mm.missionRecorder = go.GetComponent<MissionRecorder>());
        MissionSlot Slot(int n, Vector3 id) { var s = Root("MissionSlot" + n, typeof(MissionSlot)).GetComponent<MissionSlot>(); s.SlotID = id; return s; }
        (mm.slot1, mm.slot2, mm.slot3) = (Slot(1, new Vector3(1, 0, 0)), Slot(2, new Vector3(0, 1, 0)), Slot(3, new Vector3(0, 0, 1)));
    }

    // The panel that GUIWdTopBar.ShowMissions opens: 3 mission cards bound to the live slots, and the drive button.
    [Builds("1MainMenu", Order = 50)]
    [Builds("2Game", Order = 60)]
    static void D2MissionsPanel()
    {
        var mm = UnityEngine.Object.FindObjectOfType<MissionsManager>();
        foreach (var bar in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIWdTopBar>()).ToList())
        {
            var pn = bar.pnMissions ??= Add<UIPanel>(bar, "pnMissions", false);
            if (pn.GetComponent<GUIWdMissionsController>() != null) continue;
            var ctl = pn.gameObject.AddComponent<GUIWdMissionsController>();
            ctl.guiWdTopBar = bar;
            Tap(ctl.wdDriveButton = Add<UIWidget>(pn, "wdDriveButton"), ctl, "DriveButton");
            Tap(Add<UIWidget>(pn, "GarageButton"), ctl, "GoToGaraje");
            Tap(Add<UIWidget>(pn, "CloseButton"), ctl, "OpenMissionsPanel");
            ctl.missionSlots = new GUIWdMissionSlotController[3];
            for (int i = 0; i < 3; i++)
            {
                var card = Child(pn, "missionSlot" + (i + 1), true);
                card.AddComponent<TweenScale>();
                card.AddComponent<TweenAlpha>();
                var c = ctl.missionSlots[i] = card.AddComponent<GUIWdMissionSlotController>();
                c.lbRewardAmount = Add<UILabel>(card, "lbRewardAmount");
                c.lbRewardAmount.gameObject.AddComponent<TweenScale>();
                c.wdProgess = Add<UIWidget>(card, "wdProgess");
                (c.lbProgress, c.spFill) = (Add<UILabel>(c.wdProgess, "lbProgress"), Add<UISprite>(c.wdProgess, "spFill"));
                c.wdClaimButtons = Add<UIWidget>(card, "wdClaimButtons");
                Tap(Add<UIWidget>(c.wdClaimButtons, "ClaimButton"), c, "Claim");
                Tap(Add<UIWidget>(c.wdClaimButtons, "ClaimX2Button"), c, "ClaimByVideoReward");
                Tap(c.wdSkipButton = Add<UIWidget>(card, "wdSkipButton"), c, "SkipByVideoReward");
                typeof(GUIWdMissionSlotController).GetField("slot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(c, mm == null ? null : new[] { mm.slot1, mm.slot2, mm.slot3 }[i]);
            }
        }
    }

    // 2Game: a truck ramp, a doughnut and a tube platform, each with its trigger (the ramp switches its own on; ramp and platform switch off after a pass),
    // and the HUD's 3 mini slots (a button opening the missions panel) in E2's HUD.
    [Builds("2Game", Order = 60)]
    static void D2Game()
    {
        foreach (MissionTriggerType t in Enum.GetValues(typeof(MissionTriggerType)))
        {
            var b = Root("MissionTrigger_" + t).AddComponent<MissionTriggerBehaviour>();
            b.missionTriggerType = t;
            b.triggerReference = Add<MissionTriggerChild>(b, "Trigger", t != MissionTriggerType.TRUCK_RAMP);
            b.triggerReference.triggerBehaviour = b;
            b.triggerReference.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
        var game = EngineLoop.AllLiveObjects().Select(g => g.GetComponent<GUIControllerGame>()).FirstOrDefault(c => c != null);
        if (game == null || game.guiWdHUD == null) return;
        var hud = Child(game.guiWdHUD, "wdMissions", true);
        var ctl = hud.AddComponent<GUIWdMissionsController>();
        (ctl.isInGAME, ctl.guiWdTopBar) = (true, game.GetComponentInChildren<GUIWdTopBar>(true));
        ctl.missionSlotsGame = Enumerable.Range(1, 3).Select(i => Add<GUIWdMissionSlotControllerGame>(hud, "missionSlotGame" + i)).ToArray();
        Tap(hud.AddComponent<UIWidget>(), ctl, "OpenMissionsPanel");
    }

    // The lists a scene file holds empty (the serializer makes them); the wiring leaves them null.
    static void D2Lists(object o)
    {
        foreach (var f in o.GetType().GetFields())
            if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(o) == null)
                f.SetValue(o, Activator.CreateInstance(f.FieldType));
    }
}
