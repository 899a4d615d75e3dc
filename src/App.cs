/*
 * Creates the services in Awake, publishes itself as Instance and hands itself to GameHost, then
 * Start runs the boot coroutine. The boot fades the curtain in and waits for the IAP check. It
 * then initializes the lobby and waits for the curtain's load effect to finish. Finally it starts
 * the tutorial, or else the game service (with network) and the reward video. Curtain.Process
 * advances 0.1, 0.5 and 1 across these steps.
 */
using System.Collections;
using System.Collections.Generic;
using Allanex.Service;
using Allanex.UI;
using Allanex.Utility;
using UnityEngine;

/// <summary>
/// The game's start: the first class the engine calls. It creates the services and runs the boot.
/// </summary>
public class App : MonoBehaviour
{
    #region Scene

    public Camera LobbyCamera;
    public LoadingCurtain Curtain;
    public CheckDependedIAP IAPChecker;
    public SubScene_Lobby Lobby;
    public SubScene_Battle Battle;
    public UIPopMsg PopMsg;
    public UIBlockMessage BlockMessage;
    public FXElements FXElements;
    public UIElements UIElements;
    public BeastElements BeastElements;

    #endregion

    #region Service

    public static App Instance { get; private set; }

    public ADService ADs { get; private set; }
    public UIService UI { get; private set; }
    public LanguageService Lang { get; private set; }
    public IAPSystem IAPSystem { get; private set; }
    public SoundService Sound { get; private set; }
    public AnalyticsService Analytics { get; private set; }
    public GameService GameService { get; private set; }
    public NativeInfo GetNativeInfo { get; private set; }
    public Dictionary<eLang, Dictionary<int, string>> LanguageWord { get; private set; }

    public bool IsPaused { get; set; }
    public int RequestWaitBackkey { get; set; }

    #endregion

    #region Life Cycle

    void Awake()
    {
        Instance = this;

        ADs = new ADService();
        UI = new UIService(BlockMessage, PopMsg);
        Lang = new LanguageService();
        // Holds the same dictionary object as Lang.LanguageWord, not a copy, so both views see the
        // same words.
        LanguageWord = Lang.LanguageWord;
        IAPSystem = new IAPSystem();
        Sound = new SoundService();
        Analytics = new AnalyticsService();
        GameService = new GameService();
        GetNativeInfo = new NativeInfo();

        BeastElements.InitializeElement();
        GameHost.Initialize(this);
    }

    void Start()
    {
        StartCoroutine(boot());
    }

    IEnumerator boot()
    {
        PhoneInfo.InitializeScreenInfo();
        BuildInfo.Initiaize();
        UI.Initialize();

        yield return Curtain.LoadScreenFadeIn();
        StartCoroutine(Curtain.Loading());
        Curtain.Process = 0.1f;

        bool isIAPChecked = false;
        // The listener is registered before the check starts, so a check that finishes during
        // CheckIAPService still sets the flag.
        IAPChecker.OnFinishIAPCheckBroadcater.Listen(() => isIAPChecked = true);
        IAPChecker.CheckIAPService(onRecoveryIAP);
        // Yields one frame at a time until the broadcast sets the flag; if it never fires, the
        // boot waits here indefinitely.
        while (isIAPChecked == false)
        {
            yield return null;
        }
        Curtain.Process = 0.5f;

        // The second argument is the screen match value only during the tutorial; otherwise it is
        // 0.
        Lobby.Initialize(1f, UserProperty.IsOnTutorial ? PhoneInfo.ScreenMatchValue : 0f);
        Lobby.LateInitialize();
        Curtain.Process = 1f;

        bool isCurtainDone = false;
        // The callback replaces any earlier one. It is set only after Process reaches 1.
        Curtain.OnLoadFXComplete = () => isCurtainDone = true;
        while (isCurtainDone == false)
        {
            yield return null;
        }

        if (UserProperty.IsOnTutorial)
        {
            Lobby.Tutorial.Initialize();
        }
        else
        {
            // Without network the game service is skipped, but the reward video is still
            // initialized.
            if (PhoneInfo.IsEnableNetwork)
            {
                GameService.Initialize();
                GameHost.Bind.GameServiceChecker.CheckGameService();
            }
            ADs.InitializeRewardVideo();
        }
    }

    void onRecoveryIAP(string productId)
    {
        Debug.Log("IAP recovery: " + productId);
    }

    #endregion
}
