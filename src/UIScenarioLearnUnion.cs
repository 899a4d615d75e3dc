/*
 * Guides the player through merging creatures in the lobby by drawing a circle on the first
 * creature and an arrow that slides toward the second, repeating while more than two remain. Ready
 * sets the episode order and clears the shared Faker button. Film runs the guide loop, hides the
 * guide, waits for the new-beast window to close, then turns creature touch off. AppearGuide reads
 * the ruler field, so it needs Film to assign it first.
 */
using System.Collections;
using Allanex.GameSupporter;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UIScenarioLearnUnion : UIScenarioLearn
{
    LobbyRuler ruler;

    public UIScenarioLearnUnion()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.LearnUnion;
        NextEpisode = eTutorial.BattleScreen;

        BeforBattleInit();
        // Clears any click handlers left on the shared Faker button; this episode adds none of its
        // own.
        Faker.onClick.RemoveAllListeners();
    }

    public override IEnumerator Film()
    {
        yield return null;
        ruler = GameHost.LobbyRuler;
        var beast = ruler.Babies[0];
        // Turns on the first creature's 2D collider; AppearGuide places the circle from this
        // collider's bounds.
        beast.Coll2D.enabled = true;
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");

        // Each pass ends on a merge, when the arrow reaches the second creature, or after one
        // frame when the two are closer than 1.5 units.
        while ( ruler.Babies.Count > 2 )
        {
            yield return AppearGuide();
            ArrowMove.Stop();
            ArrowMove.Clear();
            ArrowMove.gameObject.SetActive(false);
        }

        // Hides the arrow again for the case where the loop never ran because two or fewer
        // creatures were already present; the circle is only hidden here.
        ArrowMove.Stop();
        ArrowMove.Clear();
        ArrowMove.gameObject.SetActive(false);
        Circle.gameObject.SetActive(false);

        yield return null;
        // Waits a frame first, then waits until the new-beast window has closed before creature
        // touch is turned off.
        while (Bind.NewBeast.IsWindowOpen)
        {
            yield return null;
        }
        ruler.RequestBeastTouchDisable();
        yield break;
    }

    /// <summary>
    /// Draws a circle on the first creature and an arrow that slides toward the second; ends early,
    /// after a frame, if they are closer than 1.5 units apart, or when a merge happens.
    /// </summary>
    IEnumerator AppearGuide()
    {
        var beast = GameHost.LobbyRuler.Babies[0];
        Vector3 circlePos = beast.Coll2D.bounds.center;
        // Raises the circle 0.2 units above the collider's centre.
        circlePos.y += 0.2f;
        Circle.sizeDelta = Vector3.one * 60f;
        Circle.transform.position = circlePos;
        // The circle is hidden while the mouse button or touch is held, and shown again on
        // release.
        if (Input.GetMouseButton(0))
        {
            Circle.gameObject.SetActive(false);
        }
        else
        {
            Circle.gameObject.SetActive(true);
        }

        Vector3 arrowPos = Circle.transform.position;
        ArrowMoveT.position = arrowPos;
        var union = GameHost.LobbyRuler.Babies[1];
        Vector3 delta = union.transform.position - arrowPos;
        float remain = 0f;
        // Example: with the second creature 3 units away, the arrow starts 1.75 units along the
        // line toward it, and remain is 3.
        if ( delta.magnitude >= 1.5f )
        {
            ArrowMoveT.position += delta.normalized * 1.75f;
            ArrowMoveT.rotation = Quaternion.LookRotation(delta);
            ArrowMoveT.gameObject.SetActive(true);
            ArrowMove.Play();
            remain = delta.magnitude;
        }
        else
        {
            // Waits a frame, so the caller's loop does not spin within one frame.
            yield return null;
            yield break;
        }

        // Runs until the arrow is within 0.9 units of the second creature.
        while ( remain > 0.9f )
        {
            // Two or fewer creatures left means the merge has happened, so the guide stops at
            // once.
            if ( ruler.Babies.Count <= 2 )
            {
                yield break;
            }
            if (Input.GetMouseButton(0))
            {
                Circle.gameObject.SetActive(false);
            }
            else
            {
                Circle.gameObject.SetActive(true);
            }

            circlePos = beast.Coll2D.bounds.center;
            circlePos.y += 0.2f;
            Circle.transform.position = circlePos;
            delta = union.transform.position - arrowPos;
            // The blend factor uses unscaled time, so at 60 fps the arrow closes about 5% of the
            // gap each frame, even when the game's timeScale is 0. Vector2.Lerp drops z, so the
            // arrow ends up at z 0.
            ArrowMoveT.position = Vector2.Lerp(ArrowMoveT.position, union.transform.position, Time.unscaledDeltaTime * 3f);
            arrowPos = ArrowMoveT.position;
            delta = union.transform.position - arrowPos;
            ArrowMoveT.rotation = Quaternion.LookRotation(delta);
            remain = delta.magnitude;
            yield return null;
        }

        // A short realtime pause before the caller hides the arrow and starts the next pass.
        yield return new WaitForSecondsRealtime(0.25f);
    }
}
