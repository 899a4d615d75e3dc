/*
 * Holds the tutorial UI elements that scenarios share and drives the sequence of episodes.
 * Initialize builds ScenarioBook and starts the episode stored in UserProperty.Tutorial.
 * StartScenario runs that episode's Ready, then plays its Film in a coroutine. When Film ends, an
 * analytics event is sent and either the next episode is started through PlayNext or, after
 * LastEpisode, the finished state is saved and the tutorial is destroyed. Initialize must run
 * before StartScenario, because it creates the dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using Allanex.GameSupporter;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UITutorial : MonoBehaviour
{
    public UIScenario Scenario { get; set; }
    public Dictionary<eTutorial, UIScenario> ScenarioBook;
    
    public GraphicRaycaster[] TouchPads;

    public ParticleSystem ArrowMove;
    public Transform Arrow;
    public Transform ArrowHold;

    public RectTransform Circle;
    public Image CircleImg;
    public Button Faker;

    public Animator UpperScreenMask;

    public GameObject FloorTutorial;

    public Animator IntroAni;

    public UITutorialLockGauge LockGauge;

    public UIBeastLockTutorialWindow LockDescriptWindow;
    [Space(10)]
    public Button BeastCreator;

    public bool FlagInitBeforeBattle { get; set; }
    public bool FlagInitBeforeMainMenu { get; set; }
    public bool FlagInitBeforeLevelUp { get; set; }
    public bool FlagInitReturnToLobby { get; set; }

    public void Initialize()
    {
        ScenarioBook = new Dictionary<eTutorial, UIScenario>()
        {
            { eTutorial.Intro, new UIScenarioIntro()},
            { eTutorial.LearnCreate, new UIScenarioLearnCreate()},
            { eTutorial.LearnUnion, new UIScenarioLearnUnion()},
            { eTutorial.BattleScreen, new UIScenarioBattleScreen()},
            { eTutorial.LearnSlot, new UIScenarioLearnSlot()},
            { eTutorial.MainMenu, new UIScenarioMainMenu()},
            { eTutorial.LearnBeastLevelUp, new UIScenarioLearnBeastLevelUp()},
            { eTutorial.ReturnToLobby, new UIScenarioReturnToLobby()},
        };
        // StartScenario's lookup throws KeyNotFoundException for a stored value that has no entry.
        eTutorial myScenario = (eTutorial)UserProperty.Tutorial;
        StartScenario(myScenario);
    }

    public void DestroyTutorial()
    {
        Destroy(UpperScreenMask.gameObject);
        Destroy(gameObject);
    }

    public void StartScenario(eTutorial step)
    {
        // Ready runs synchronously, before the coroutine starts.
        this.Scenario = ScenarioBook[step];
        Scenario.Ready();
        StartCoroutine(PlayScenario());
    }

    IEnumerator PlayScenario()
    {
        // One frame passes between Ready and Film.
        yield return null;

        // Yielding the nested enumerator runs the whole Film to completion before the lines below.
        yield return Scenario.Film();
        App.Instance.Analytics.SendTutorialCompleteEvent(Scenario.EpisodeTitle);

        if(Scenario.NextEpisode != eTutorial.LastEpisode)
            Scenario.PlayNext(Scenario.NextEpisode);
        else
        {
            App.Instance.Analytics.SendAccountLevelEvent(1);
            // Stores the finished value so no scenario matches it on the next launch.
            UserProperty.Tutorial = UserProperty.FinishedTutorial;
            // Resets the app's RequestWaitBackkey value to 0.
            App.Instance.RequestWaitBackkey = 0;
            DestroyTutorial();
        }
    }
}
