/*
 * Runs one match at a time. NewGame sets up a random map in the Pause state with 100 survivors.
 * StartGame switches to Start and hands control to the player's car. SurvivorDie ends the match in
 * a loss when the player dies, or in a win when one survivor remains. The static fields hold the
 * state and counts that other scripts read. PlayAgain closes both end menus and resets the scene
 * objects before building a new game.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// FireControlSystem only aims and SimulationEventSystem only fires events while this is Start.
    /// </summary>
    public static GameState gameState;
    /// <summary>
    /// Survivors not yet killed this match; it starts at 100 and drops by one on each death.
    /// </summary>
    public static int leftSurvivorCount;
    /// <summary>
    /// Cars that have registered through GetID and have not yet died.
    /// </summary>
    public static int liveSurvivorCount;

    [SerializeField]
    private GameResetSystem gameResetSystem;
    [SerializeField]
    private GameCamera gameCamera;
    [SerializeField]
    private GamePlayingMenu gamePlayingMenu;
    [SerializeField]
    private GameOverMenu gameOverMenu;
    [SerializeField]
    private GameWinMenu gameWinMenu;
    [SerializeField]
    private GameTutorial gameTutorial;
    [SerializeField]
    private AmbientSystem ambientSystem;
    [SerializeField]
    private CloudSystem cloudSystem;
    [SerializeField]
    private AD ad;
    [SerializeField]
    private GameObject logo;
    [SerializeField]
    private GameObject startGameButton;
    [SerializeField]
    private AudioClip getMoney_AudioClip;
    [SerializeField]
    private int killMoney = 10;
    [SerializeField]
    private int winMoney = 500;

    /// <summary>
    /// The last ID given to an AI car. The player always gets 0, so AI IDs start at 1.
    /// </summary>
    private int lastID;
    private int killCount;
    private int getMoneyCount;
    private float startTime;

    private void Start()
    {
        GameOptions.Initialize();
        NewGame();
    }

    private void NewGame()
    {
        // The match starts paused, so cars hold fire and deaths cannot end the game until
        // StartGame.
        gameState = GameState.Pause;
        leftSurvivorCount = 100;
        liveSurvivorCount = 0;
        lastID = 0;
        killCount = 0;
        getMoneyCount = 0;
        gameResetSystem.RandomMapAndShow();
        ambientSystem.RandomAmbientlLight();
        cloudSystem.PersetCloud();
        ad.CreateAdBanner();
    }

    //开始按钮
    public void StartGame()
    {
        startGameButton.SetActive(false);
        ad.DestroyBanner();
        gameState = GameState.Start;
        startTime = Time.time;
        gameResetSystem.ActiveAll();
        gamePlayingMenu.OpenMenu();
        gameTutorial.CheckTutorialWasFinished();
        // Relies on PlayerCreater having set gameCamera.player to the spawned car before the
        // button is pressed.
        gameCamera.player.GetComponent<Car>().ActivePlayerControl();
    }

    //再玩一次按钮
    public void PlayAgain()
    {
        gameOverMenu.CloseMenu();
        gameWinMenu.CloseMenu();
        gameResetSystem.ResetAll();
        NewGame();
    }

    /// <summary>
    /// Each call counts one more live survivor, so each car should call it once.
    /// </summary>
    public int GetID(bool isPlayer)
    {
        liveSurvivorCount++;
        return isPlayer ? 0 : ++lastID;
    }

    public bool IsMyID(int id)
    {
        return id == 0;
    }

    /// <summary>
    /// Both counters drop on any death, even while paused, but only a death during Start can end
    /// the match. With 100 survivors, the AI death that leaves the count at 1 leaves only the
    /// player, and the player wins.
    /// </summary>
    public void SurvivorDie(bool isPlayer)
    {
        leftSurvivorCount--;
        liveSurvivorCount--;

        if (gameState != GameState.Start)
        {
            return;
        }
        if (isPlayer)
        {
            GameOver();
        }
        else if (leftSurvivorCount == 1)
        {
            Win();
        }
    }

    private void GameOver()
    {
        gameState = GameState.Over;
        ad.SetPlayOnce(true);
        // The player's own death has already been subtracted, so adding one gives their finishing
        // place. Dying with 20 others left gives 21.
        int survivor = leftSurvivorCount + 1;
        gameOverMenu.SetSurvivor(survivor);
        gameOverMenu.SetKill(killCount);
        gameOverMenu.SetGetMoney(getMoneyCount);
        gameOverMenu.SetTime(FormatConvetor.TimeFormatTo_hh_mm_ss((int)(Time.time - startTime)));
        // A lower place is better. The stored best defaults to 100, so the first finish below 100
        // sets a record.
        if (survivor < PlayerInformation.theBestSurviveScore)
        {
            PlayerInformation.theBestSurviveScore = survivor;
            gameOverMenu.NewScore();
        }
        gamePlayingMenu.CloseMenu();
        gameOverMenu.OpenMenu();
    }

    private void Win()
    {
        gameState = GameState.Over;
        ad.SetPlayOnce(true);
        gameCamera.player.GetComponent<Car>().Win();
        gamePlayingMenu.CloseMenu();
        gameWinMenu.OpenMenu();
    }

    public void PlayerKill()
    {
        killCount++;
        // getMoneyCount is this match's total, shown on the game-over menu; Money is the saved
        // wallet.
        getMoneyCount += killMoney;
        PlayerInformation.Money += killMoney;
        gamePlayingMenu.GetMoney();
        PlayGetMoneySound();
    }

    public void WinAddMoney()
    {
        PlayerInformation.Money += winMoney;
    }

    public void PlayGetMoneySound()
    {
        AudioSource.PlayClipAtPoint(getMoney_AudioClip, Vector3.zero);
    }

    public void GetItem(GameItemType gameItemType, WeaponType weaponType)
    {
        gamePlayingMenu.GetItem(gameItemType, weaponType);
    }

    public void WeaponReloading()
    {
        gamePlayingMenu.WeaponReloading();
    }

    public void ShowWarning_LeaveThePoisonGas()
    {
        gamePlayingMenu.ShowWarning_LeaveThePoisonGas();
    }

    public void HideWarning_LeaveThePoisonGas()
    {
        gamePlayingMenu.HideWarning_LeaveThePoisonGas();
    }

    public void DestroyLogo()
    {
        // Destroys the logo only if it still exists, so a second call does nothing.
        if (logo)
        {
            Destroy(logo);
        }
    }

    public void StartGameButtonOpen()
    {
        startGameButton.SetActive(true);
    }
}
