using UnityEngine.EventSystems;

/// <summary>
/// 로비의 랭킹보드 / 업적 버튼. 요청이 끝날 때까지 다시 누르는 것은 무시한다.
/// </summary>
public class LobbyGameService
{
    #region method
    public void Initialize(SubScene_Lobby lobby)
    {
        addClick(lobby.GSLeaderBoard, () => App.Instance.GameService.ShowLearderboardUI());
        addClick(lobby.GSAchievement, () => App.Instance.GameService.ShowAchievementUI());
    }

    /// <summary>
    /// GameService 가 UI 요청을 마치면 부른다.
    /// </summary>
    public void SetDismissNetworkRequest()
    {
        isNetworkRequest = false;
    }

    void addClick(EventTrigger trigger, System.Action request)
    {
        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener(data => {
            if (isNetworkRequest)
            {
                return;
            }
            isNetworkRequest = true;
            request();
        });
        trigger.triggers.Add(entry);
    }
    #endregion

    #region field
    bool isNetworkRequest;
    #endregion
}
