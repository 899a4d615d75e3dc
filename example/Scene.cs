using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the objects that the game's scene would hold (placeholder art),
/// as the engine would load them, then adds App and activates it. Each area's objects are built
/// in the Scene.*.cs file beside this one.
/// </summary>
public static partial class Scene
{
    public static App Build()
    {
        var appObject = new GameObject("App");
        appObject.SetActive(false);
        Transform root = appObject.transform;

        var cameraObject = new GameObject("LobbyCamera");
        cameraObject.transform.SetParent(root);
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        var camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = 20f;

        var app = appObject.AddComponent<App>();
        app.LobbyCamera = camera;
        app.Curtain = BuildCurtain(root);
        app.IAPChecker = Child(root, "IAPChecker").AddComponent<CheckDependedIAP>();
        BuildMessages(app, root);
        BuildBeastElements(app);
        BuildBattle(app, root);
        BuildLobby(app, root);

        appObject.SetActive(true);
        return app;
    }

    public static LoadingCurtain BuildCurtain(Transform root)
    {
        var curtainObject = Child(root, "LoadingCurtain");
        var curtain = curtainObject.AddComponent<LoadingCurtain>();
        curtain.TargetColor = new Color(0f, 0f, 0f, 1f);
        curtain.Background = Child(curtainObject.transform, "Background").AddComponent<Image>();
        curtain.Indicator = Child(curtainObject.transform, "Indicator");
        curtain.HelpMessage = Child(curtainObject.transform, "HelpMessage");
        curtain.Percent = Child(curtain.Indicator.transform, "Percent").AddComponent<Text>();
        curtainObject.SetActive(false);
        return curtain;
    }

    /// <summary>A new GameObject under the parent.</summary>
    public static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }
}
