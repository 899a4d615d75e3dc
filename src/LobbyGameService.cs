using UnityEngine.EventSystems;

/// <summary>
/// The lobby's leaderboard and achievement buttons; a press while a request runs is ignored.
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
    /// GameService calls this when its UI request is done.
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
