using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A step that guides with the tutorial's circle, arrows and the faker button over the target.
/// </summary>
public class UIScenarioLearn : UIScenario
{
    const int BabiesToLearnUnion = 3;
    const float FadeInTime = 0.3f;

    protected Button Faker { get { return Master.Faker; } }
    protected ParticleSystem ArrowMove { get { return Master.ArrowMove; } }
    protected Transform ArrowMoveT { get { return Master.ArrowMove.transform; } }
    protected RectTransform Circle { get { return Master.Circle; } }
    protected Image CircleImg { get { return Master.CircleImg; } }
    protected Transform Arrow { get { return Master.Arrow; } }

    /// <summary>
    /// Runs once: makes sure the lobby holds the three babies LearnUnion needs and leaves them
    /// untouchable until a step enables them.
    /// </summary>
    protected void BeforBattleInit()
    {
        if (Master.FlagInitBeforeBattle)
            return;
        Master.FlagInitBeforeBattle = true;

        var ruler = GameHost.LobbyRuler;
        while (ruler.Babies.Count < BabiesToLearnUnion)
            ruler.CreateBaby();
        ruler.RequestBeastTouchDisable();
    }

    /// <summary>
    /// Runs once: a step resumed here finds the lobby as MainMenu leaves it, with the area slid down.
    /// </summary>
    protected void BeforReturnToLobbyInit()
    {
        if (Master.FlagInitReturnToLobby)
            return;
        Master.FlagInitReturnToLobby = true;

        BeforMainMenuInit();
        Bind.LobbyAreaRect.anchorMin = new Vector2(Bind.LobbyAreaRect.anchorMin.x, 0f);
        SetCreatorPos();
        Faker.enabled = false;
    }

    /// <summary>
    /// Shows the target and raises its alpha from 0 to 1 over 0.3 unscaled seconds.
    /// </summary>
    protected IEnumerator FadeInTarget(Image target)
    {
        target.gameObject.SetActive(true);
        Color color = target.color;
        for (float time = 0f; time < FadeInTime; time += Time.unscaledDeltaTime)
        {
            color.a = time / FadeInTime;
            target.color = color;
            yield return null;
        }
        color.a = 1f;
        target.color = color;
    }
}
