using System.Collections;
using UnityEngine;

/// <summary>
/// One tutorial step: Ready sets its title and next step, Film plays it on the lobby's UITutorial.
/// </summary>
public class UIScenario
{
    public eTutorial EpisodeTitle { get; protected set; }
    public eTutorial NextEpisode { get; protected set; }

    /// <summary>The lobby's tutorial, which holds the shared guide UI.</summary>
    protected UITutorial Master { get { return GameHost.Bind.Lobby.Tutorial; } }
    protected SubScene_Lobby Bind { get { return GameHost.Bind.Lobby; } }

    public virtual void Ready()
    {
    }

    public virtual IEnumerator Film()
    {
        yield break;
    }

    /// <summary>
    /// Saves the step first, so a relaunch resumes from it, then starts it.
    /// </summary>
    public void PlayNext(eTutorial next)
    {
        UserProperty.Tutorial = (int)next;
        Master.StartScenario(next);
    }

    /// <summary>
    /// Runs once: hides the guide marks left by earlier steps and puts the creator button in place.
    /// </summary>
    protected void BeforMainMenuInit()
    {
        if (Master.FlagInitBeforeMainMenu)
            return;
        Master.FlagInitBeforeMainMenu = true;

        Master.Circle.gameObject.SetActive(false);
        Master.Arrow.gameObject.SetActive(false);
        Master.ArrowMove.gameObject.SetActive(false);
        SetCreatorPos();
    }

    protected void EnableTouchPads()
    {
        foreach (var pad in Master.TouchPads)
            pad.enabled = true;
    }

    /// <summary>
    /// Keeps the tutorial's creator button on the lobby's creator while the lobby area moves.
    /// </summary>
    protected void SetCreatorPos()
    {
        Master.BeastCreator.transform.position = Bind.BeastCreator.transform.position;
    }
}
