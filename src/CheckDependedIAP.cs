using Allanex.Popup;
using Allanex.Utility;
using Allanex.Service;
using Allanex.UI;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// IAP 초기화 핸들링
/// </summary>
public class CheckDependedIAP : MonoBehaviour
{
    //---------------------
    // event methods
    //---------------------

    /// <summary>
    /// IAP 초기화 종료 알림 이벤트
    /// </summary>
    public Broadcaster OnFinishIAPCheckBroadcater { get { return onIAPCheckFinishMIC.Broadcaster; } }

    //---------------------
    // method
    //---------------------

    /// <summary>
    /// IAP 초기화 상태 핸들링
    /// </summary>
    public void CheckIAPService(Action<string> onRecoveryIAP)
    {
        // Runs the check as a coroutine so waiting for the store connection and for the retry
        // popup never blocks the frame.
        StartCoroutine(checkIAPService(onRecoveryIAP));
    }

    IEnumerator checkIAPService(Action<string> onRecoveryIAP)
    {
        IAPSystem iapSystem = App.Instance.IAPSystem;
        iapSystem.Initialize(onRecoveryIAP);
        iapSystem.Connect();

        // Connected? - 연결 완료 대기
        yield return waitIAPConnectProgress();

        // Loops until the store connects or the player chooses to ignore it; a failed retry brings
        // the popup back.
        while (iapSystem.IsConnected == false && ignoreIAPInit == false)
        {
            yield return new WaitForSecondsRealtime(0.75f);

            // 다시 시도 패널 호출
            retryIAPInit = false;
            // retryIAPInit is reset just before showing the popup so a press from an earlier round
            // cannot end the wait at once.
            PopupMaker.ShowRetryConnectPopup(onRetryConnect, onIgnoreIAPInit, true);

            // 확인 버튼 누를때까지 대기
            yield return waitPopupButtonResult();

            // Reached only when the ignore button was pressed, since the wait ends only on retry
            // or ignore.
            if (retryIAPInit == false)
                break;

            iapSystem.Connect();

            // 위의 대기 분기점과 완료될때까지 대기
            // 다시 시도 패널을 호출해야 될 수도 있기 때문
            yield return waitIAPConnectProgress();
        }

        // Fires on every exit path, connected or ignored, so listeners always get the finish event
        // once per check.
        onIAPCheckFinishMIC.Say();
    }

    /// <summary>
    /// IAP 연결 완료까지 대기
    /// </summary>
    IEnumerator waitIAPConnectProgress()
    {
        IAPSystem iapSystem = App.Instance.IAPSystem;
        int frame = 10;

        // Yields one frame per pass while a connect attempt runs; the frame counter wraps from 11
        // to 0 and changes nothing else.
        while (iapSystem.IsConnectingInProgress)
        {
            ++frame;
            if (frame > 10)
            {
                frame = 0;
            }

            yield return null;
        }
    }

    /// <summary>
    /// 네트워크 재시도 패널의 버튼 눌림 대기
    /// </summary>
    IEnumerator waitPopupButtonResult()
    {
        while (retryIAPInit == false && ignoreIAPInit == false)
            yield return null;
    }

    void onRetryConnect() { retryIAPInit = true; }
    void onIgnoreIAPInit() { ignoreIAPInit = true; }

    //---------------------
    // field
    //---------------------

    Broadcaster.MIC onIAPCheckFinishMIC = new Broadcaster.MIC();
    /// <summary>
    /// Once set, ignoreIAPInit stays true for this component, so later checks skip the retry popup
    /// entirely.
    /// </summary>
    bool ignoreIAPInit;
    bool retryIAPInit;
}
