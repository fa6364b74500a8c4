/*
 * Fills in and configures a UI panel for an adventure, either before it starts or after it ends.
 * Init activates the panel and sets the title and description. For the start type it shows the
 * heading and hides the stars and the home and restart buttons. For the other types it shows the
 * stars and those buttons, and switches each star beyond the earned count to its background
 * sprite.
 */
using UnityEngine;

public class AdventuresPanel : MonoBehaviour {
    
	public UILabel titleLabel;
	public UILabel headingLabel;
	public UILabel descriptionLabel;
	public UISprite[] stars;
	public UIButton restartButton;
	public UIButton homeButton;
	public UIButton playButton;
    
    void Start () 
	{
        
	}

    public void Init(Constants.AdventuresPanelType type, string title, string heading, string desc, int totalStars)
    {
        gameObject.SetActive(true);
        titleLabel.text = title;
        descriptionLabel.text = desc ;
        if (type == Constants.AdventuresPanelType.kAdventuresPanelStart)
        {
            homeButton.gameObject.SetActive(false);
            restartButton.gameObject.SetActive(false);
            headingLabel.gameObject.SetActive(true);

            for (int i = 0; i < stars.Length; i++) stars[i].gameObject.SetActive(false);
            
            headingLabel.text = heading;
        } else {

            homeButton.gameObject.SetActive(true);
            restartButton.gameObject.SetActive(true);

            // Only the failed type hides the play button.
            if (type == Constants.AdventuresPanelType.kAdventuresPanelFailed) playButton.gameObject.SetActive(false);

            for (int i = 0; i < stars.Length; i++) stars[i].gameObject.SetActive(true);

            headingLabel.gameObject.SetActive(false);

            for (int i = 0; i < stars.Length; i++)
            {
                // A star is dimmed when its 1-based position exceeds totalStars. For example, with
                // 3 stars and totalStars 1, stars[1] and stars[2] get "_Background" appended to
                // their sprite names.
                if (i + 1 > totalStars) stars[i].spriteName += "_Background";
            }
        }
    }
}
