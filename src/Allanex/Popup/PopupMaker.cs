using System;
using UnityEngine;
using UnityEngine.UI;

namespace Allanex.Popup
{
    /// <summary>
    /// Pop-ups built in code, without a prefab in the scene, under the App object.
    /// </summary>
    public static class PopupMaker
    {
        /// <summary>
        /// Network retry pop-up with a "Retry" and an "Ignore" button, each calling its callback.
        /// With closeOnPress a press also removes the pop-up.
        /// </summary>
        public static void ShowRetryConnectPopup(Action onRetry, Action onIgnore, bool closeOnPress)
        {
            GameObject popup = new GameObject("RetryConnectPopup");
            popup.transform.SetParent(App.Instance.transform);
            addButton(popup, "Retry", onRetry, closeOnPress);
            addButton(popup, "Ignore", onIgnore, closeOnPress);
        }

        static void addButton(GameObject popup, string name, Action onPress, bool closeOnPress)
        {
            GameObject buttonObject = new GameObject(name);
            buttonObject.transform.SetParent(popup.transform);
            buttonObject.AddComponent<Button>().onClick.AddListener(() =>
            {
                if (closeOnPress)
                    UnityEngine.Object.Destroy(popup);
                onPress();
            });
        }
    }
}
