/*
 * Fills element tables through their serialized fields with Scene.SetSerialized, runs
 * InitializeElement and checks the lookups it builds. It also checks that EditorApp events reach
 * their listeners and that the LiveUpdateData1048 cost tables hold the listed values key by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Element tables, editor events and cost tables.</summary>
public class ElementTablesTests : TestBase
{
    [Fact]
    public void BeastElementsGivesPrefabAndIconById()
    {
        GameObject seven = new GameObject("7"), two = new GameObject("2");
        var icon = new Sprite();
        var elements = ScriptableObject.CreateInstance<BeastElements>();
        Scene.SetSerialized(elements, "beasts", new[]
            { new BeastElements.BeastSet { ID = 7, Prefab = seven }, new BeastElements.BeastSet { ID = 2, Prefab = two } });
        Scene.SetSerialized(elements, "beastIconList", new List<BeastElements.BeastIconSet> { new BeastElements.BeastIconSet { ID = 7, Icon = icon } });

        elements.InitializeElement();

        // KeyIDList comes back sorted, 2 before 7, even though the set for 7 was serialized first.
        Assert.Equal(new[] { 2, 7 }, elements.KeyIDList);
        Assert.Same(seven, elements.GetLobbyPrefab(7));
        Assert.Same(two, elements.GetBattlePrefab(2));
        Assert.Same(icon, elements.GetLobbyBeastIconSprite(7));
        Assert.Throws<KeyNotFoundException>(() => elements.GetLobbyPrefab(3));
    }

    [Fact]
    public void BossElementsKeepsFirstOfEachSubIdSorted()
    {
        GameObject first = new GameObject("first"), other = new GameObject("other");
        var elements = ScriptableObject.CreateInstance<BossElements>();
        Scene.SetSerialized(elements, "bossSets", new[] {
            new BossElements.BossSet { SubId = 9, MapPrefab = first }, new BossElements.BossSet { SubId = 4, MapPrefab = other },
            new BossElements.BossSet { SubId = 9, MapPrefab = new GameObject("second") } });
        var bossDic = new Dictionary<int, GameObject>();

        elements.InitializeElement(bossDic);

        // Of the two sets with SubId 9, only the first one is kept, and the kept sets are sorted
        // by SubId.
        Assert.Equal(new[] { 4, 9 }, elements.BossSets.Select(set => set.SubId));
        Assert.Equal(new[] { other, first }, bossDic.OrderBy(e => e.Key).Select(e => e.Value));
        // A second run feeds the same SubIds into the same dictionary, and the repeated keys are
        // rejected with ArgumentException.
        Assert.Throws<ArgumentException>(() => elements.InitializeElement(bossDic));
    }

    [Fact]
    public void EditorAppEventsReachTheirListeners()
    {
        var editor = new EditorApp();
        int ready = 0;
        var scenes = new List<UnityEngine.SceneManagement.Scene>();
        editor.OnReady.Listen(() => ready++);
        editor.OnReadyTool.Listen(scenes.Add);
        EditorApp.Default.OnReady.Listen(() => ready += 100);

        editor.Start();
        editor.Start();
        EditorApp.Default.Start();
        var scene = new UnityEngine.SceneManagement.Scene { name = "Tool" };
        editor.StartTool(scene);

        // The two Start calls on editor fire OnReady twice, and the listener added on
        // EditorApp.Default adds nothing to the count here.
        Assert.Equal(2, ready);
        Assert.Equal(new[] { scene }, scenes);
    }

    /// <summary>The costs of keys 0, 1, ... in order; a missing key throws.</summary>
    static int[] costs(Dictionary<int, int> table)
    {
        // The method indexes by position, so the keys must run from 0 with no gap. A table keyed 1
        // to 3, for instance, fails on key 0.
        return Enumerable.Range(0, table.Count).Select(key => table[key]).ToArray();
    }

    [Fact]
    public void CostTablesGiveTheListedCosts()
    {
        var data = new LiveUpdateData1048();

        // There are 49 auto costs: 300 each, except keys 46 and 47 at 5000 and the last key, 48,
        // at 0.
        Assert.Equal(Enumerable.Range(0, 49).Select(k => k == 46 || k == 47 ? 5000 : k == 48 ? 0 : 300), costs(data.BeforeAutoCostDic));
        Assert.Equal(Enumerable.Repeat(200, 35).Append(0), costs(data.BeforeCreatorStackCostDic));
        Assert.Equal(Enumerable.Repeat(200, 46), costs(data.BeforeLobbySpaceCostDic));
        // The time costs are 25 at 300, five at 500, two each at 1000 and 2000, then 3000 and a
        // final 0, 36 in all.
        Assert.Equal(Enumerable.Repeat(300, 25).Concat(new[] { 500, 500, 500, 500, 500, 1000, 1000, 2000, 2000, 3000, 0 }),
            costs(data.BeforeCreatorTimeCostDic));
    }
}
