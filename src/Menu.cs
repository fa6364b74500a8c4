/*
 * Runs the menu scene's screens for MenuClickHandler, which holds this Menu. Each Show sets one
 * panel object active and refreshes its labels from Controller, and each Hide deactivates it. The
 * game starts store the game type, plus the adventure number or battle type, in Controller before
 * they ask for the Game scene, whose GameController reads them back in its Start. Start opens the
 * upgrades menu when the game scene asked for it through shouldSwitchToUpgrades.
 */
using UnityEngine;

/// <summary>
/// The menu scene: its menus and the game starts that MenuClickHandler asks for.
/// </summary>
public class Menu : MonoBehaviour {

    public GameObject adventuresMenu;
    public GameObject upgradesMenu;
    public GameObject upgradesPopup;
    public GameObject killsMenu;
    public GameObject battlesMenu;

    public UILabel coinsLabel;
    public UILabel strengthPointsLabel;
    public UILabel speedPointsLabel;
    public UILabel staminaPointsLabel;
    public UILabel strengthPriceLabel;
    public UILabel speedPriceLabel;
    public UILabel staminaPriceLabel;
    /// <summary>
    /// One label for each enemy type from kEnemyTiger to kEnemyEagle, in that order.
    /// </summary>
    public UILabel[] killsLabels;
    public UILabel totalKillsLabel;
    /// <summary>
    /// Level buttons 1 to Controller.maxAdventures, in that order.
    /// </summary>
    public UIButton[] levelButtons;

    void Start()
    {
        // Controller.Init runs first, before any read from Controller here.
        Controller.Init();
        ShowCoins();
        if (Controller.shouldSwitchToUpgrades)
        {
            // The flag is cleared before the menu opens, so the next menu load opens on the main
            // menu again; GameController.UpgradesPressed sets it.
            Controller.shouldSwitchToUpgrades = false;
            ShowUpgradesMenu(false);
        }
    }

    public void StartWildPlay()
    {
        Controller.SetGameType(Constants.GameType.kGameTypeNormal);
        Application.LoadLevel("Game");
    }

    public void ShowAdventuresMenu()
    {
        adventuresMenu.SetActive(true);
        // levelButtons[i] is adventure i + 1. A locked level's button is disabled, and
        // UIButton.OnClick ignores taps on it.
        for (int i = 0; i < Controller.maxAdventures; i++) levelButtons[i].isEnabled = Controller.IsAdventureUnlocked(i + 1);
    }

    public void HideAdventuresMenu()
    {
        adventuresMenu.SetActive(false);
    }

    /// <summary>
    /// Level 0 comes from a button name that could not be read.
    /// </summary>
    public void LoadAdventure(int level)
    {
        // The lock is checked again here, whatever the button's state.
        if (level == 0 || !Controller.IsAdventureUnlocked(level)) return;
        // Both values are stored before LoadLevel; the load itself waits for the host's next
        // frame.
        Controller.adventureNumber = level;
        Controller.SetGameType(Constants.GameType.kGameTypeAdventures);
        Application.LoadLevel("Game");
    }

    public void ShowUpgradesMenu(bool showPopup)
    {
        upgradesMenu.SetActive(true);
        // Passing false hides a popup left open from an earlier failed upgrade.
        upgradesPopup.SetActive(showPopup);
        ShowCoins();
        // These are refreshed on every call, so after an upgrade the labels show the new points
        // and prices.
        strengthPointsLabel.text = Controller.GetStrengthPoints().ToString();
        speedPointsLabel.text = Controller.GetSpeedPoints().ToString();
        staminaPointsLabel.text = Controller.GetStaminaPoints().ToString();
        strengthPriceLabel.text = Controller.GetStrengthUpgradePrice().ToString();
        speedPriceLabel.text = Controller.GetSpeedUpgradePrice().ToString();
        staminaPriceLabel.text = Controller.GetStaminaUpgradePrice().ToString();
    }

    public void HideUpgradesMenu()
    {
        upgradesMenu.SetActive(false);
    }

    public void UpgradeStength()
    {
        // The price is read before the stat is raised, so the old price is the one charged.
        Upgrade(Controller.GetStrengthUpgradePrice(), Controller.UpdateStrength);
    }

    public void UpgradeSpeed()
    {
        Upgrade(Controller.GetSpeedUpgradePrice(), Controller.UpdateSpeed);
    }

    public void UpgradeStamina()
    {
        Upgrade(Controller.GetStaminaUpgradePrice(), Controller.UpdateStamina);
    }

    /// <summary>
    /// With too few coins nothing changes and the popup says so.
    /// </summary>
    private void Upgrade(int price, System.Action raiseStat)
    {
        // With 40 coins and a price of 50 nothing is spent; a price equal to the coins is allowed.
        if (Controller.GetCurrency() < price)
        {
            ShowUpgradesMenu(true);
            return;
        }
        Controller.UpdateCurrency(-price);
        raiseStat();
        ShowUpgradesMenu(false);
    }

    public void HideUpgradesPopup()
    {
        upgradesPopup.SetActive(false);
    }

    public void ShowKillsMenu()
    {
        killsMenu.SetActive(true);
        for (int type = (int)Constants.EnemyType.kEnemyTiger; type <= (int)Constants.EnemyType.kEnemyEagle; type++)
        {
            // killsLabels[type - 1] assumes kEnemyTiger has the value 1.
            killsLabels[type - 1].text = Controller.GetKills(type).ToString();
        }
        totalKillsLabel.text = Controller.GetTotalKills().ToString();
    }

    public void HideKillsMenu()
    {
        killsMenu.SetActive(false);
    }

    public void ShowBattlesMenu()
    {
        battlesMenu.SetActive(true);
    }

    public void HideBattlesMenu()
    {
        battlesMenu.SetActive(false);
    }

    public void StartBattle(Constants.EnemyType type)
    {
        Controller.SetBattleType(type);
        Controller.SetGameType(Constants.GameType.kGameTypeBattles);
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// Only the ad SDK reports a completed video, so the reward is paid on Android and iPhone only.
    /// </summary>
    public void ShowRewardedVideo()
    {
        // The completion callback is registered before the show, so it is in place when the report
        // arrives.
        AdManager.RegisterRewardVideoCompletion(RewardedVideoCompleted);
        AdManager.ShowRewardedVideo();
    }

    private void RewardedVideoCompleted()
    {
        // The current reward is paid first, then Controller updates the value for the next video.
        Controller.UpdateCurrency(Controller.GetRewardVideoValue());
        Controller.UpdateRewardVideoValue();
        ShowCoins();
    }

    private void ShowCoins()
    {
        coinsLabel.text = Controller.GetCurrency().ToString();
    }
}
