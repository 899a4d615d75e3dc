using System.Collections.Generic;
using System.Reflection;
using Allanex.GameSupporter;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>The beasts' ids, as the beast table holds them; the lobby unites them in this order.</summary>
    public static readonly int[] BeastIDs = { 1000010, 1000020, 1000351, MechaBeastID };

    /// <summary>
    /// The tutorial's guide UI over the lobby canvas (touch pads off, guide marks hidden, the lock
    /// window with its gauge at the world origin, closed), the main menu's tabs, the new-beast window
    /// (closed) and the level tab's sample item.
    /// </summary>
    static void BuildTutorialParts(SubScene_Lobby lobby, Transform root)
    {
        Transform canvas = lobby.LobbyAreaRect.parent;

        var tutorialObject = Child(canvas, "Tutorial");
        tutorialObject.SetActive(false);
        var tutorial = tutorialObject.AddComponent<UITutorial>();
        Transform tutorialRoot = tutorialObject.transform;
        var pad = canvas.gameObject.AddComponent<GraphicRaycaster>();
        pad.enabled = false;
        tutorial.TouchPads = new[] { pad };
        tutorial.ArrowMove = Hidden(tutorialRoot, "ArrowMove").AddComponent<ParticleSystem>();
        tutorial.Arrow = Hidden(tutorialRoot, "Arrow").transform;
        tutorial.ArrowHold = Hidden(tutorialRoot, "ArrowHold").transform;
        var circle = Hidden(tutorialRoot, "Circle");
        tutorial.Circle = circle.AddComponent<RectTransform>();
        tutorial.CircleImg = circle.AddComponent<Image>();
        tutorial.Faker = Child(tutorialRoot, "Faker").AddComponent<Button>();
        tutorial.Faker.enabled = false;
        tutorial.UpperScreenMask = Child(canvas, "UpperScreenMask").AddComponent<Animator>();
        tutorial.FloorTutorial = Child(tutorialRoot, "FloorTutorial");
        tutorial.IntroAni = Child(tutorialRoot, "IntroAni").AddComponent<Animator>();
        tutorial.BeastCreator = Child(tutorialRoot, "BeastCreator").AddComponent<Button>();

        var lockWindow = Hidden(tutorialRoot, "LockDescriptWindow");
        tutorial.LockDescriptWindow = lockWindow.AddComponent<UIBeastLockTutorialWindow>();
        tutorial.LockDescriptWindow.Close = Child(lockWindow.transform, "Close").AddComponent<Button>();
        var gauge = Child(lockWindow.transform, "LockGauge");
        gauge.transform.position = Vector3.zero;
        gauge.SetActive(false);
        tutorial.LockGauge = gauge.AddComponent<UITutorialLockGauge>();
        tutorial.LockGauge.SelfAnim = gauge.AddComponent<Animator>();
        tutorial.LockGauge.Fail = Child(gauge.transform, "Fail").AddComponent<Animator>();
        tutorial.LockGauge.GaugeBar = GaugeSlider(gauge.transform, "GaugeBar");
        tutorial.LockGauge.Circle = GaugeSlider(gauge.transform, "Circle");
        gauge.SetActive(true);
        lobby.Tutorial = tutorial;
        tutorialObject.SetActive(true);

        lobby.MainMenu = Child(canvas, "MainMenu").AddComponent<UITabMenu>();
        var tabs = new List<Button>();
        foreach (var name in new[] { "TabLevel", "TabQuest", "TabEquip", "TabBook", "TabShop" })
            tabs.Add(Child(lobby.MainMenu.transform, name).AddComponent<Button>());
        lobby.MainMenu.TabButtons = tabs.ToArray();

        var newBeast = Hidden(canvas, "NewBeastWindow");
        lobby.NewBeast = newBeast.AddComponent<UINewBeastWindow>();
        lobby.NewBeast.Close = Child(newBeast.transform, "Close").AddComponent<Button>();

        lobby.LevelBeastTab = Child(canvas, "LevelBeastTab").AddComponent<UILevelBeastTab>();
        var item = Child(lobby.LevelBeastTab.transform, "Item").AddComponent<UILevelBeastItem>();
        item.LevelUp = Child(item.transform, "LevelUp").AddComponent<Button>();
        item.LevelUp.enabled = false;
        lobby.LevelBeastTab.ItemSample = item;
    }

    /// <summary>
    /// The beasts' asset: per id a blank icon and an inactive prefab that serves the lobby and the
    /// battle, filled into its serialized fields as the engine loads them. The prefab holds the
    /// spirit with a 2x2 box collider, a body sprite with the animator, the stamina gauge with its
    /// fill, the shadow, and the battle beast (the mecha's own kind for the mecha), not yet set up.
    /// </summary>
    static void BuildBeastElements(App app)
    {
        var elements = ScriptableObject.CreateInstance<BeastElements>();
        var beasts = new List<BeastElements.BeastSet>();
        var icons = new List<BeastElements.BeastIconSet>();
        foreach (int id in BeastIDs)
        {
            var prefab = new GameObject("Beast_" + id);
            prefab.SetActive(false);
            var spirit = prefab.AddComponent<BeastSpirit>();
            var collider = prefab.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(2f, 2f);
            spirit.Coll2D = collider;
            spirit.ID = id;

            GameObject body = Child(prefab.transform, "Body");
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<Animator>();
            GameObject gauge = Child(prefab.transform, "Gauge");
            gauge.transform.localPosition = new Vector3(0f, 4f, 0f);
            gauge.AddComponent<PawnGauge>().Fill = Child(gauge.transform, "Fill").AddComponent<SpriteRenderer>();
            Child(prefab.transform, "Shadow").AddComponent<ShadowMarker>();
            if (id == MechaBeastID)
                prefab.AddComponent<BeastMechaKaiju>();
            else
                prefab.AddComponent<Beast>();

            beasts.Add(new BeastElements.BeastSet { ID = id, Prefab = prefab });
            icons.Add(new BeastElements.BeastIconSet { ID = id, Icon = new Sprite() });
        }
        SetSerialized(elements, "beasts", beasts.ToArray());
        SetSerialized(elements, "beastIconList", icons);
        SetSerialized(elements, "lobbyMaterial", new Material());
        app.BeastElements = elements;
    }

    static GameObject Hidden(Transform parent, string name)
    {
        var child = Child(parent, name);
        child.SetActive(false);
        return child;
    }

    static Slider GaugeSlider(Transform parent, string name)
    {
        var slider = Child(parent, name).AddComponent<Slider>();
        slider.maxValue = 1.5f;
        return slider;
    }

    /// <summary>Fills a private serialized field, as the engine does when it loads the asset.</summary>
    public static void SetSerialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
