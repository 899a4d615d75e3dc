using Allanex.UI;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The pop-up layer, the screen blocker with its text, and the UI element asset whose pop-up
    /// prefab (a text and its shadow) the pop-up pool clones.
    /// </summary>
    public static void BuildMessages(App app, Transform root)
    {
        GameObject popMsg = Child(root, "PopMsg");
        popMsg.SetActive(false);
        app.PopMsg = popMsg.AddComponent<UIPopMsg>();

        GameObject blocker = Child(root, "BlockMessage");
        blocker.SetActive(false);
        app.BlockMessage = blocker.AddComponent<UIBlockMessage>();
        app.BlockMessage.Message = Child(blocker.transform, "Message").AddComponent<Text>();

        var prefab = new GameObject("PopMsgElement");
        prefab.SetActive(false);
        var element = prefab.AddComponent<UIPopupMsgElement>();
        element.PopText = Child(prefab.transform, "PopText").AddComponent<TextMesh>();
        element.ShadowText = Child(prefab.transform, "ShadowText").AddComponent<TextMesh>();
        app.UIElements = ScriptableObject.CreateInstance<UIElements>();
        app.UIElements.PopMsgElement = element;
    }
}
