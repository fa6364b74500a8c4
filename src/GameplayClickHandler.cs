/*
 * Button callbacks for the in-game UI that forward to the shared GameController. Attack and pause
 * act only while interaction is allowed and the game has started. Resume acts only when
 * interaction is blocked, as while paused. The camera button switches the main camera's view, and
 * the more-apps button shows an interstitial through AdManager.
 */
using UnityEngine;

public class GameplayClickHandler : MonoBehaviour {

    void Start()
    {
    }

    public void AttackClicked()
    {
        if (GameController.SharedController().CanInteract && GameController.SharedController().HasGameStarted) GameController.SharedController().player.Attack();
    }

    public void PauseClicked()
    {
        if (GameController.SharedController().CanInteract && GameController.SharedController().HasGameStarted) GameController.SharedController().PauseGame(true);
    }

    public void HomeClicked()
    {
        GameController.SharedController().HomePressed();
    }

    public void RestartClicked()
    {
        GameController.SharedController().RestartPressed();
    }

    public void ResumeClicked()
    {
        // The inverted CanInteract check matches the paused state that PauseGame(true) is entered
        // from.
        if (!GameController.SharedController().CanInteract && GameController.SharedController().HasGameStarted) GameController.SharedController().PauseGame(false);
    }

    public void AdventuresPlayClicked()
    {
        GameController.SharedController().AdventuresPlayClicked();
    }

    public void UpgradesClicked()
    {
        GameController.SharedController().UpgradesPressed();
    }

    public void CameraClicked()
    {
        Camera.main.GetComponent<KTCamera>().SwitchCamera();
    }

    public void MoreAppsClicked()
    {
        AdManager.ShowInterstial();
    }
}
