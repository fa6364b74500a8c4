/*
 * Button callbacks for the main menu that forward to the assigned Menu. Each battle button starts
 * a battle against a fixed enemy type. Level buttons derive their adventure number from the name
 * of the pressed button.
 */
using UnityEngine;

public class MenuClickHandler : MonoBehaviour 
{
    public Menu menu;

    void Start()
    {
    }

	public void WildPlayClicked()
	{
		menu.StartWildPlay();
	}	

	public void AdventuresClicked()
	{
        menu.ShowAdventuresMenu();
	}
	
	public void UpgradesClicked()
	{
        menu.ShowUpgradesMenu(false);
	}
    
    public void KillsClicked()
    {
        menu.ShowKillsMenu();
    }

    public void BattlesClicked()
    {
        menu.ShowBattlesMenu();
    }

    public void BattlesBackClicked()
    {
        menu.HideBattlesMenu();
    }

    public void KillsBackClicked()
    {
        menu.HideKillsMenu();
    }

    public void AdventuresBackClicked()
	{
        menu.HideAdventuresMenu();
	}

	public void UpgradesBackClicked()
	{
        menu.HideUpgradesMenu();
	}

    public void StrengthUpgradeClicked()
    {
        menu.UpgradeStength();
    }

    public void SpeedUpgradeClicked()
    {
        menu.UpgradeSpeed();
    }
    
    public void StaminaUpgradeClicked()
    {
        menu.UpgradeStamina();
    }

    public void LevelButtonClicked()
    {
        // UIButton.current is the button whose click is being handled, so the same method serves
        // every level button.
        string buttonName = UIButton.current.name;
        int level = 0;
        string str = string.Empty;
        // A 14-character name yields its last two characters and any other name its last one, so a
        // 14-character name ending in "12" loads level 12. If parsing fails, int.TryParse leaves
        // level at 0.
        if (buttonName.Length == 14) str = buttonName.Substring(buttonName.Length - 2, 2);
        else str = buttonName.Substring(buttonName.Length - 1, 1);
        int.TryParse(str, out level);

        menu.LoadAdventure(level);
    }

    public void Battle1Clicked()
    {
        menu.StartBattle(Constants.EnemyType.kEnemyTiger);
    }

    public void Battle2Clicked()
    {
        menu.StartBattle(Constants.EnemyType.kEnemyLion);
    }

    public void Battle3Clicked()
    {
        menu.StartBattle(Constants.EnemyType.kEnemyCat);
    }

    public void Battle4Clicked()
    {
        menu.StartBattle(Constants.EnemyType.kEnemyPuma);
    }

    public void Battle5Clicked()
    {
        menu.StartBattle(Constants.EnemyType.kEnemyDoberman);
    }

    public void Battle6Clicked()
    {
        menu.StartBattle(Constants.EnemyType.kEnemyEagle);
    }

    public void UpgradesPopupClicked()
    {
        menu.HideUpgradesPopup();
    }

    public void ShowRewardedVideo()
    {
        menu.ShowRewardedVideo();
    }

    /// <summary>
    /// Same call as the gameplay more-apps button: an interstitial shows only on device, without
    /// the pro flag, and when one is ready.
    /// </summary>
    public void MoreAppsClicked()
    {
        AdManager.ShowInterstial();
    }
}
