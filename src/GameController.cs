using UnityEngine;

/// <summary>
/// The game scene: runs one game of the type Controller holds (wild play, an adventure or a battle) for
/// Controller.GetGameTime() seconds, and ends it.
/// </summary>
public class GameController : MonoBehaviour {

    public Player player;
    public AdventuresPanel adventuresPanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;

    private static GameController sharedController;
    private Constants.GameState gameState;
    private float timeLeft;
    private Constants.AdventuresData adventuresData;
    private int[] targetKills;
    private int battleKills;

    public static GameController SharedController()
    {
        return sharedController;
    }

    void Awake()
    {
        sharedController = this;
    }

    /// <summary>
    /// An adventure waits on its start panel for AdventuresPlayClicked; the other games run at once.
    /// </summary>
    void Start()
    {
        gameState = Constants.GameState.kGameStateNotStarted;
        timeLeft = Controller.GetGameTime();
        if (IsAdventure())
        {
            adventuresData = Controller.GetAdventuresData();
            targetKills = new int[adventuresData.TargetType().Length];
            ShowAdventuresPanel(Constants.AdventuresPanelType.kAdventuresPanelStart, 0);
        }
        else gameState = Constants.GameState.kGameStateStarted;
    }

    void Update()
    {
        if (gameState != Constants.GameState.kGameStateStarted) return;
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0) return;

        gameState = Constants.GameState.kGameStateEnded;
        if (IsAdventure()) ShowAdventuresPanel(Constants.AdventuresPanelType.kAdventuresPanelFailed, 0);
        else gameOverPanel.SetActive(true);
    }

    public bool CanInteract
    {
        get { return gameState == Constants.GameState.kGameStateStarted; }
    }

    public bool HasGameStarted
    {
        get { return gameState == Constants.GameState.kGameStateStarted || gameState == Constants.GameState.kGameStatePaused; }
    }

    public void PauseGame(bool pause)
    {
        gameState = pause ? Constants.GameState.kGameStatePaused : Constants.GameState.kGameStateStarted;
        pausePanel.SetActive(pause);
    }

    /// <summary>
    /// Every kill is stored. An adventure is completed once each of its targets has its kill count, and
    /// a battle is won with battleEnemyCount kills of the battle's type.
    /// </summary>
    public void EnemyKilled(Constants.EnemyType type)
    {
        Controller.UpdateKills((int)type, 1);
        if (IsAdventure())
        {
            bool completed = true;
            for (int i = 0; i < targetKills.Length; i++)
            {
                if (adventuresData.TargetType()[i] == type) targetKills[i]++;
                if (targetKills[i] < adventuresData.KillCount()[i]) completed = false;
            }
            if (completed) AdventureCompleted();
        }
        else if (Controller.GetGameType() == Constants.GameType.kGameTypeBattles && type == Controller.GetBattleType())
        {
            battleKills++;
            if (battleKills < Controller.battleEnemyCount) return;
            gameState = Constants.GameState.kGameStateEnded;
            gameOverPanel.SetActive(true);
        }
    }

    /// <summary>
    /// 3 stars with more than two thirds of the time left, 2 with more than a third, else 1.
    /// </summary>
    private void AdventureCompleted()
    {
        gameState = Constants.GameState.kGameStateEnded;
        int number = Controller.adventureNumber;
        int gameTime = Controller.GetGameTime();
        int stars = 1;
        if (timeLeft * 3 > gameTime * 2) stars = 3;
        else if (timeLeft * 3 > gameTime) stars = 2;

        if (stars > Controller.GetLevelStars(number)) Controller.SetAventureStars(number, stars);
        if (number < Controller.maxAdventures) Controller.UnlockAdventure(number + 1);
        Controller.UpdateCurrency(adventuresData.BonusValue());
        ShowAdventuresPanel(Constants.AdventuresPanelType.kAdventuresPanelCompleted, stars);
    }

    private void ShowAdventuresPanel(Constants.AdventuresPanelType type, int stars)
    {
        adventuresPanel.Init(type, "Adventure " + Controller.adventureNumber, adventuresData.Heading(), adventuresData.Description(), stars);
    }

    private bool IsAdventure()
    {
        return Controller.GetGameType() == Constants.GameType.kGameTypeAdventures;
    }

    public void HomePressed()
    {
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Controller still holds the game type, adventure and battle, so the same game runs again.
    /// </summary>
    public void RestartPressed()
    {
        Application.LoadLevel("Game");
    }

    public void UpgradesPressed()
    {
        Controller.shouldSwitchToUpgrades = true;
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Play on the start panel starts the adventure. The completed panel is the only other one with
    /// Play: it goes on to the next adventure, or to the menu after the last.
    /// </summary>
    public void AdventuresPlayClicked()
    {
        if (gameState == Constants.GameState.kGameStateNotStarted)
        {
            adventuresPanel.gameObject.SetActive(false);
            gameState = Constants.GameState.kGameStateStarted;
        }
        else if (gameState == Constants.GameState.kGameStateEnded)
        {
            if (Controller.adventureNumber < Controller.maxAdventures)
            {
                Controller.adventureNumber++;
                Application.LoadLevel("Game");
            }
            else Application.LoadLevel("Menu");
        }
    }
}
