using UnityEngine;

namespace Allanex.UI
{
    /// <summary>
    /// Asset holding the UI prefabs.
    /// </summary>
    public class UIElements : ScriptableObject
    {
        public UIPopupMsgElement PopMsgElement;
    }
}
