using UnityEngine;

namespace Allanex.UI
{
    /// <summary>
    /// UI 프리팹 모음 에셋.
    /// </summary>
    public class UIElements : ScriptableObject
    {
        public UIPopupMsgElement PopMsgElement;
    }
}
