using UniRx;
using UnityEngine;

namespace Allanex.UI
{
    /// <summary>
    /// 화면 전체를 막는 블로커와 스플래시 메시지. App.UI 로 쓴다.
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
        /// true 면 블로커를 띄워 터치를 막고, false 면 내린다.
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
        /// 팝업 메시지를 띄우고, 연출이 끝나면 풀에 돌려준다.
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
