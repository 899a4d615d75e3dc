/*
 * Builds the lobby and checks the layout values it derives from the screen shape: the UI area
 * anchors, the scaler match, the fence rectangle, the grid spacing and the creator position, then
 * the lane slots and role colors. Near compares floats to three decimal places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : TestBase
{
    static void Near(float expected, float actual) => Assert.Equal(expected, actual, 3);

    [Fact]
    public void BootLaysOutTheLobby()
    {
        // 1080x1920 (16:9): match 0.4; camera (0,0) size 20 sees 22.5 x 40; menu top 0, floor 16.
        App app = Scene.Build();
        var lobby = app.Lobby;
        // Boot has finished laying out the lobby once LaneSlots exists.
        Assert.True(RunUntil(() => lobby.LaneSlots != null));

        Assert.Equal(1f, lobby.LobbyAreaRect.anchorMax.y);
        Near(0.4f, lobby.LobbyAreaRect.anchorMin.y);
        Near(0.4f, lobby.UIScaler.matchWidthOrHeight);
        Assert.Equal(new Vector4(-6.25f, 7.25f, 1f, 11.5f), lobby.LobbyFence);
        Assert.Equal(new Vector2(0f, 6.25f), lobby.LobbyCenter);
        Near(1.35f, lobby.GridSpaceX);
        Near(1.05f, lobby.GridSpaceY);
        Assert.Equal(new Vector2(0f, 7.25f), lobby.CreatorPos);

        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, lobby.LaneSlots.Keys.OrderBy(k => k));
        Transform lanes = lobby.LaneSlotSample.transform.parent;
        Assert.Equal(5, lanes.childCount);
        foreach (var pair in lobby.LaneSlots)
        {
            Assert.Equal(pair.Key, pair.Value.Lane);
            Assert.Same(lanes, pair.Value.transform.parent);
        }
        // Slot 0 is the sample slot itself, and all five slots are distinct objects under the same
        // parent, with Lane equal to their key.
        Assert.Same(lobby.LaneSlotSample, lobby.LaneSlots[0]);
        Assert.Equal(5, lobby.LaneSlots.Values.Select(s => s.gameObject).Distinct().Count());

        Assert.Equal(lobby.EquipRoleColors.Count, lobby.RoleColorDic.Count);
        foreach (var entry in lobby.EquipRoleColors)
            Assert.Equal(entry.Color, lobby.RoleColorDic[entry.Role]);
        Near(15f, lobby.BeastRenderLimitY);
    }

    [Fact]
    public void FenceAndGridOnAThreeByFourScreen()
    {
        // 3:4: match 0.86 and a wider margin (5.5 more on each side, 0.5 off the floor edge).
        Screen.width = 1536;
        Screen.height = 2048;
        App app = Scene.Build();
        var lobby = app.Lobby;
        PhoneInfo.InitializeScreenInfo();
        // Initialize takes the UI area's top and bottom anchors, 0.8 and 0.1 here, and takes the
        // match value from the screen info set just before.
        lobby.Initialize(0.8f, 0.1f);
        Near(0.8f, lobby.LobbyAreaRect.anchorMax.y);
        Near(0.1f, lobby.LobbyAreaRect.anchorMin.y);
        Near(0.86f, lobby.UIScaler.matchWidthOrHeight);

        lobby.SetLobbyFence();
        lobby.InitializeGrid();
        // The fence reads as x from -4.5 to 5.5 and y from 1 to 11. The edge point (-4.5, 11)
        // counts as inside.
        Assert.Equal(new Vector4(-4.5f, 5.5f, 1f, 11f), lobby.LobbyFence);
        for (int cell = 0; cell < 10; cell++)
        {
            // Cells are one unit apart: cell (c, 9 - c) sits at x = -4 + c, y = 10.5 - c, half a
            // unit inside the fence edges, and the grid lookups map each position back to its
            // cell.
            Vector2 pos = lobby.GetLobbyPosByGrid(cell, 9 - cell);
            Near(-4f + cell, pos.x);
            Near(10.5f - cell, pos.y);
            Assert.Equal(cell, lobby.GetGridXFromPos(pos.x));
            Assert.Equal(9 - cell, lobby.GetGridYFromPos(pos.y));
        }
        Assert.True(lobby.IsInLobbyFence(new Vector2(-4.5f, 11f)));
        Assert.False(lobby.IsInLobbyFence(new Vector2(-4.6f, 5f)));
        Assert.False(lobby.IsInLobbyFence(new Vector2(0f, 0.9f)));

        lobby.BeastCreator.Initialize();
        Assert.Equal(new Vector2(0f, 7f), lobby.CreatorPos);
        for (int i = 0; i < 300; i++)
        {
            // With a margin of 0.5, the random points stay inside the fence shrunk by 0.5 on each
            // side (x from -4 to 5, y from 1.5 to 10.5) and never inside the creator's radius.
            Vector2 pos = lobby.GetRandomPosInsideFence(0.5f);
            Assert.True(pos.x >= -4f && pos.x <= 5f && pos.y >= 1.5f && pos.y <= 10.5f);
            Assert.True((pos - lobby.CreatorPos).magnitude > lobby.CreatorRadius);
            Assert.True(lobby.IsOutsideCreator(pos));
        }
    }
}
