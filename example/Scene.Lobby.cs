using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The lobby as the scene holds it: a canvas with the lobby area, the floor and the main menu's
    /// top edge in the camera's view (menu top at the camera's centre, floor 4 below the view's top
    /// edge), the beast creator, the lane slot sample under its parent, one colour per
    /// role, the lock buttons and the game-service triggers.
    /// </summary>
    static void BuildLobby(App app, Transform root)
    {
        var lobbyObject = Child(root, "Lobby");
        var lobby = lobbyObject.AddComponent<SubScene_Lobby>();
        app.Lobby = lobby;
        Transform lobbyRoot = lobbyObject.transform;

        var canvas = Child(lobbyRoot, "Canvas");
        lobby.UIScaler = canvas.AddComponent<CanvasScaler>();
        lobby.LobbyAreaRect = Child(canvas.transform, "LobbyArea").AddComponent<RectTransform>();
        lobby.LobbyAreaRect.anchorMin = Vector2.zero;
        lobby.LobbyAreaRect.anchorMax = Vector2.one;

        Vector3 cam = app.LobbyCamera.transform.position;
        float halfHeight = app.LobbyCamera.orthographicSize;
        lobby.MainMenuTop = Child(lobbyRoot, "MainMenuTop");
        lobby.MainMenuTop.transform.position = new Vector3(cam.x, cam.y, 0f);
        lobby.Floor = Child(lobbyRoot, "Floor");
        lobby.Floor.transform.position = new Vector3(cam.x, cam.y + halfHeight - 4f, 0f);
        lobby.BeastParent = Child(lobbyRoot, "Beasts");

        lobby.BeastCreator = Child(lobbyRoot, "BeastCreator").AddComponent<UIBeastCreator>();
        lobby.BeastCreator.PositionCorrectY = 1f;
        lobby.BeastCreator.Radius = 3f;

        var lanes = Child(canvas.transform, "LaneSlots");
        lobby.LaneSlotSample = Child(lanes.transform, "LaneSlot").AddComponent<UIBeastLaneSlot>();
        lobby.EquipRoleColors = new List<SubScene_Lobby.RoleColor>();
        var colors = new[] { Color.blue, Color.red, Color.cyan, Color.green };
        foreach (eBeastRole role in Enum.GetValues(typeof(eBeastRole)))
            lobby.EquipRoleColors.Add(new SubScene_Lobby.RoleColor { Role = role, Color = colors[(int)role] });

        lobby.LockButtons = new List<UILockButton>();
        foreach (var name in new[] { "LockQuest", "LockEquip", "LockBoss" })
        {
            var lockButton = Child(canvas.transform, name);
            lockButton.AddComponent<Button>();
            lockButton.SetActive(false);
            lobby.LockButtons.Add(lockButton.AddComponent<UILockButton>());
        }

        lobby.Option = Child(canvas.transform, "Option").AddComponent<Button>();
        lobby.GSLeaderBoard = Child(canvas.transform, "GSLeaderBoard").AddComponent<EventTrigger>();
        lobby.GSLeaderBoardEvent = lobby.GSLeaderBoard.gameObject.AddComponent<UIAnimationEvent>();
        lobby.GSAchievement = Child(canvas.transform, "GSAchievement").AddComponent<EventTrigger>();
        lobby.GSAchievementEvent = lobby.GSAchievement.gameObject.AddComponent<UIAnimationEvent>();

        BuildTutorialParts(lobby, root);
    }
}
