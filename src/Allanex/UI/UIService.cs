using UniRx;
using UnityEngine;

namespace Allanex.UI
{
    /// <summary>
    /// The full-screen blocker and splash messages, used as App.UI.
    /// </summary>
    public class UIService
    {
        #region method
        public UIService(UIBlockMessage blockMessage, UIPopMsg popMsg)
        {
            this.blockMessage = blockMessage;
            this.popMsg = popMsg;
        }

        public void Initialize()
        {
            popMsg.Initialize();
        }

        /// <summary>
        /// True shows the blocker over the screen to stop touches; false takes it down.
        /// </summary>
        public void CallBlocker(bool isBlock)
        {
            if (isBlock)
            {
                blockMessage.ShowMsg(string.Empty);
            }
            else
            {
                blockMessage.StopMsg();
            }
        }

        public void DismissBlocker()
        {
            CallBlocker(false);
        }

        /// <summary>
        /// Shows a pop-up message and returns it to the pool when its show ends.
        /// </summary>
        public void ShowSplash(string message)
        {
            UIPopupMsgElement element = popMsg.ShowPopMsg(message);
            element.transform.localPosition = Vector3.zero;
            element.TextShowEvent(ePopMsgMoveType.Up).Subscribe(_ => popMsg.PushPopMsg(element));
        }
        #endregion

        #region field
        UIBlockMessage blockMessage;
        UIPopMsg popMsg;
        #endregion
    }
}
