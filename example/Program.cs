/*
 * Runs the game headlessly: resets the engine, points the save path at a temp folder, builds the
 * scene, then steps frames and prints what changes. Each frame it reports a new curtain percent,
 * new ad placements, new splashes and, once, the lobby. It returns as soon as the tutorial has a
 * scenario.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The host: starts the game under the stand-in engine and steps frames until the boot has
/// reached the lobby and the tutorial, printing what the game shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-save");
        Directory.CreateDirectory(Application.persistentDataPath);

        App app = Scene.Build();
        string percent = null;
        int placements = 0;
        var splashes = new HashSet<UIPopupMsgElement>();
        bool lobbyShown = false;

        // 30 * 60 frames of 1/30 s each gives at most 60 seconds of game time.
        for (int frame = 0; frame < 30 * 60; frame++)
        {
            Engine.Step(1f / 30f);

            if (app.Curtain.Percent.text != percent)
            {
                percent = app.Curtain.Percent.text;
                if (!string.IsNullOrEmpty(percent))
                    Console.WriteLine("curtain: " + percent);
            }
            // placements carries over between frames, so each entry in ShownPlacements is printed
            // once.
            for (; placements < AndroidDevice.ShownPlacements.Count; placements++)
                Console.WriteLine("ad shown: " + AndroidDevice.ShownPlacements[placements]);
            // Add returns false for an element already in the set, so an element seen before is
            // not printed again.
            foreach (var splash in app.PopMsg.GetComponentsInChildren<UIPopupMsgElement>())
                if (splashes.Add(splash))
                    Console.WriteLine("splash: " + splash.Text);

            // Printed once, on the first frame the lobby's lane slots are set.
            if (!lobbyShown && app.Lobby.LaneSlots != null)
            {
                lobbyShown = true;
                Console.WriteLine("lobby fence: " + app.Lobby.LobbyFence + ", lane slots: " + app.Lobby.LaneSlots.Count);
            }
            var tutorial = app.Lobby.Tutorial;
            if (tutorial != null && tutorial.Scenario != null)
            {
                Console.WriteLine("tutorial step: " + tutorial.Scenario.EpisodeTitle);
                return;
            }
        }
        Console.WriteLine("the boot did not reach the tutorial");
    }
}
