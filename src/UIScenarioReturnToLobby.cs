/*
 * Runs the final tutorial episode. It makes sure main-menu tab 0 is selected, guiding the player
 * with the circle, arrow and Faker button if it is not. It then enables level-up on two items,
 * shows the lock description window, grants resources, and opens four event reward windows in
 * turn, each awaited through a callback flag. If the network is available it initializes the game
 * service and its checker, and it always ends by setting up reward video ads. Its next episode is
 * LastEpisode, so UITutorial completes the tutorial after it.
 */
using System.Collections;
using Allanex.Service;
using UnityEngine;
using UnityEngine.UI;

public class UIScenarioReturnToLobby : UIScenarioLearn
{
    LobbyRuler ruler;

    public UIScenarioReturnToLobby()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.ReturnToLobby;
        NextEpisode = eTutorial.LastEpisode;

        BeforReturnToLobbyInit();
        ruler = GameHost.LobbyRuler;
        // Film adds a Faker listener only when tab 0 is not already selected.
        Faker.onClick.RemoveAllListeners();
    }

    public override IEnumerator Film()
    {
        var mainMenu = GameHost.Bind.Lobby.MainMenu;
        int index = 0;
        if (!mainMenu.IsSelectedTabIndex(index))
        {
            Vector3 swapPos = mainMenu.GetButtonIndex(index).transform.position;
            Circle.transform.position = swapPos;

            yield return AppearMainMenuGuide();
            // A Faker click selects tab 0, hides the guide and turns Faker off. It also removes
            // its own listener, so a second click does nothing.
            Faker.onClick.AddListener(()=> {
                Faker.enabled = false;
                mainMenu.RequestActiveTab(index);
                Circle.gameObject.SetActive(false);
                Arrow.gameObject.SetActive(false);
                Faker.onClick.RemoveAllListeners();
            });
        }
        // Waits for tab 0 to be selected, whether through Faker or any other way.
        while (!mainMenu.IsSelectedTabIndex(index))
        {
            yield return null;
        }

        // The dictionary indexer throws KeyNotFoundException if either key is absent.
        var levelUpButton1 = GameHost.LobbyRuler.LevelBeast.ItemDic[1000010].LevelUp;
        levelUpButton1.enabled = true;

        var levelUpButton2 = GameHost.LobbyRuler.LevelBeast.ItemDic[1000020].LevelUp;
        levelUpButton2.enabled = true;

        yield return new WaitForSecondsRealtime(0.2f);

        Master.LockDescriptWindow.ShowWindow();
        while(Master.LockDescriptWindow.IsWindowOpen)
        {
            yield return null;
        }

        yield return new WaitForSecondsRealtime(0.33f);

        // Candy is increased by 100, while Gold and Meat are overwritten with fixed values.
        UserProperty.Candy.Value += 100;
        UserProperty.Gold.Value = 100d;
        UserProperty.Meat.Value = 2000;
        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(99999998));
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyGold");

        EnableTouchPads();
        ruler.RequestBeastTouchEnable();
        yield return null;
        yield return new WaitForSecondsRealtime(2f);

        bool isWindowOpen = true;
        // The callback clears the flag, and the loop below polls it once per frame, so each reward
        // window must finish before the next opens.
        UserProperty.EventReward181214(
            () => isWindowOpen = false
            ,0, true);
        while(isWindowOpen)
        {
            yield return null;
        }
        // The two waits together give a 0.8 s gap between reward windows.
        yield return new WaitForSecondsRealtime(0.5f);

        yield return new WaitForSecondsRealtime(0.3f);

        bool isWindowOpen2 = true;

        UserProperty.EventReward190122(
            () => isWindowOpen2 = false
            ,0, true);
        while (isWindowOpen2)
        {
            yield return null;
        }
        yield return new WaitForSecondsRealtime(0.5f);

        yield return new WaitForSecondsRealtime(0.3f);

        bool isWindowOpen3 = true;

        UserProperty.EventReward190214(
            () => isWindowOpen3 = false
            ,0, true);
        while (isWindowOpen3)
        {
            yield return null;
        }
        yield return new WaitForSecondsRealtime(0.5f);

        yield return new WaitForSecondsRealtime(0.3f);

        bool isWindowOpen4 = true;

        UserProperty.EventReward190419(
            () => isWindowOpen4 = false
            ,0, true);
        while (isWindowOpen4)
        {
            yield return null;
        }
        yield return new WaitForSecondsRealtime(0.5f);

        // Game service setup runs only when the device reports a network connection, after a
        // further 1.2 s wait.
        if(PhoneInfo.IsEnableNetwork)
        {
            yield return new WaitForSecondsRealtime(1.2f);

            GameService gameService = App.Instance.GameService;
            gameService.Initialize();

            {
                var checker = GameHost.Bind.GameServiceChecker;
                checker.CheckGameService();
            }
        }
        

        yield return null;

        // Reward video setup runs whether or not the network branch ran.
        App.Instance.ADs.InitializeRewardVideo();
        yield break;
    }

    /// <summary>
    /// Sizes the circle, fades it in, plays the arrow sound, places the arrow 1 unit above the
    /// circle and enables the Faker button so a tap can be caught.
    /// </summary>
    IEnumerator AppearMainMenuGuide()
    {
        Circle.sizeDelta = Vector2.one * 40f;
        yield return FadeInTarget(CircleImg);

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");

        Vector3 arrowPos = Circle.transform.position;
        arrowPos.y += 1f;
        Arrow.position = arrowPos;
        Arrow.gameObject.SetActive(true);

        Faker.enabled = true;
    }
}
