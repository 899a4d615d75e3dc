/*
 * Runs the main-menu tutorial episode: after half a second it slides the lobby area's bottom
 * anchor down to 0 over 1.5 seconds, keeping the creator button aligned each frame, then turns on
 * the touch pads and creature touch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIScenarioMainMenu : UIScenario
{
    LobbyRuler ruler;

    public UIScenarioMainMenu()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.MainMenu;
        NextEpisode = eTutorial.LearnBeastLevelUp;

        BeforMainMenuInit();

        ruler = GameHost.LobbyRuler;
        ruler.RequestBeastTouchEnable();
    }

    public override IEnumerator Film()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        float anchorMin = 0f;
        float anchorMinY = Bind.LobbyAreaRect.anchorMin.y;
        float time = 0f;
        float a;
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowMainMenu");

        while (time < 1.5f)
        {
            time += Time.unscaledDeltaTime;
            // The blend factor grows with elapsed time. At 60 fps it is about 0.083 at the start
            // and about 0.108 near 1.5 s, and it is capped at 1.
            a = Time.unscaledDeltaTime * (5f + time);
            a = Mathf.Min(a, 1f);
            anchorMinY = Mathf.Lerp(anchorMinY, anchorMin, a);

            Bind.LobbyAreaRect.anchorMin = new Vector2(Bind.LobbyAreaRect.anchorMin.x, anchorMinY);
            SetCreatorPos();
            yield return null;
        }
        // Sets the anchor to exactly 0, because the easing only approaches it.
        Bind.LobbyAreaRect.anchorMin = new Vector2(Bind.LobbyAreaRect.anchorMin.x, 0);

        yield return null;
        EnableTouchPads();
        ruler.RequestBeastTouchEnable();
        yield break;
    }
}
