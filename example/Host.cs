// The engine's part, done here without Unity: builds the two scenes in code, as their scene files would, loads
// the one that Application.LoadLevel names, calls Awake, Start and Update, taps buttons, brings enemies into
// the player's reach and hands on the ad SDK's reports once a frame. The tests play the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Every object of the loaded scene is kept in objects in creation order, which is the order that
/// Awake, Start and Update reach them. panels holds the subset made by Panel, which Describe lists.
/// </summary>
public class Host
{
	/// <summary>
	/// Each Frame sets Time.deltaTime to this, so game time moves a fixed step per frame whatever
	/// the real time. Wait turns seconds into frames with it.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	private readonly List<GameObject> objects = new List<GameObject>();
	private readonly List<GameObject> panels = new List<GameObject>();
	/// <summary>
	/// The enemy last made to meet the player, kept so the next Meet can send OnTriggerExit for it;
	/// cleared on every load.
	/// </summary>
	private Enemy enemyInReach;

	public Host()
	{
		// LoadLevel only records the name and raises isLoadingLevel; the Frame below builds the
		// menu, runs Awake and Start and the first Update.
		Application.LoadLevel("Menu");
		Frame();
	}

	public string SceneName { get { return Application.loadedLevelName; } }

	/// <summary>
	/// One frame: the level that LoadLevel asked for, then Update on each object shown, then the ad reports.
	/// </summary>
	public void Frame()
	{
		// The load comes before Update, so a scene asked for by a tap is built and started in the
		// Frame that Tap runs, and the old scene's objects get no further Update.
		if (Application.isLoadingLevel) Load();
		Time.deltaTime = FrameTime;
		// The snapshot keeps the loop safe if the list changes during an Update. An object hidden
		// by its own flag or by any parent, such as a closed panel's button, gets no Update.
		foreach (GameObject obj in objects.ToArray()) if (obj.activeInHierarchy) obj.SendMessage("Update");
		// Reports queued by an ad shown during this frame's taps or updates reach their listeners
		// here, after the Updates.
		Heyzap.HeyzapAds.DeliverReports();
	}

	public void Wait(float seconds)
	{
		// Rounds up so a part frame counts as a whole one: 0.05 seconds is 1.5 frames, so 2 run.
		// Zero or negative seconds run none.
		for (int frames = (int)Math.Ceiling(seconds / FrameTime); frames > 0; frames--) Frame();
	}

	/// <summary>
	/// Taps the button of that name that is shown, as NGUI does, and lets one frame pass.
	/// </summary>
	public bool Tap(string name)
	{
		// Button names repeat: Home, Restart and Upgrades sit on several game panels. The shown
		// check picks the one on the open panel, or the first created if two are open. A disabled
		// button is still found, so this returns true though its OnClick does nothing.
		GameObject button = objects.FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy && obj.GetComponent<UIButton>() != null);
		if (button == null) return false;
		// UIButton.OnClick sets UIButton.current to this button while its handler runs.
		button.SendMessage("OnClick");
		Frame();
		return true;
	}

	/// <summary>
	/// An enemy of that type walks into the player's reach; the one there before walks off.
	/// </summary>
	public Enemy Meet(Constants.EnemyType type)
	{
		// kEnemyTiger gives the name Tiger. The object joins objects, so Update and Describe see
		// it, and it stays there until the next load even after it walks off.
		GameObject obj = Add(type.ToString().Substring("kEnemy".Length), null, true);
		// Player.OnTriggerEnter looks up the Enemy through this collider.
		Collider collider = obj.AddComponent<Collider>();
		Enemy enemy = obj.AddComponent<Enemy>();
		enemy.type = type;
		// Needs GameController.Awake to have run in a loaded game scene; Step checks the scene
		// name for that.
		GameObject player = GameController.SharedController().player.gameObject;
		// Player.OnTriggerExit clears its enemy only when the leaving one is its current one.
		if (enemyInReach != null) player.SendMessage("OnTriggerExit", enemyInReach.GetComponent<Collider>());
		player.SendMessage("OnTriggerEnter", collider);
		enemyInReach = enemy;
		return enemy;
	}

	/// <summary>
	/// A button's name, "wait N" or "meet TYPE"; false for a line it does not know.
	/// </summary>
	public bool Step(string line)
	{
		// Empty entries are dropped, so extra spaces change nothing; an empty line has no words
		// and gives false.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The invariant culture makes "0.5" parse the same on any machine locale.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Wait(seconds);
			return true;
		}
		// kEnemy is put back in front, so "meet Tiger" gives kEnemyTiger. The match is
		// case-sensitive, and None is refused.
		if (words.Length == 2 && words[0] == "meet" && SceneName == "Game" && Enum.TryParse("kEnemy" + words[1], out Constants.EnemyType type) && type != Constants.EnemyType.kEnemyNone)
		{
			Meet(type);
			return true;
		}
		// Any other single word is taken as a button name. More words, or no such button shown,
		// give false.
		return words.Length == 1 && Tap(words[0]);
	}

	public T Find<T>(string name) where T : Component
	{
		// Unlike Tap, this ignores whether the object is shown. It throws
		// InvalidOperationException when no object of that name has a T.
		return objects.First(obj => obj.name == name && obj.GetComponent<T>() != null).GetComponent<T>();
	}

	public bool IsShown(string name)
	{
		return objects.Any(obj => obj.name == name && obj.activeInHierarchy);
	}

	/// <summary>
	/// The scene, the panels shown, the texts of their labels and sprites, and the buttons that take a tap.
	/// </summary>
	public string Describe()
	{
		List<GameObject> shown = objects.Where(obj => obj.activeInHierarchy).ToList();
		StringBuilder text = new StringBuilder();
		// The panels are listed in creation order. A child panel counts only while its parent is
		// shown too.
		text.AppendLine("scene " + SceneName + ": " + string.Join(", ", panels.Where(panel => panel.activeInHierarchy).Select(panel => panel.name)));
		List<string> texts = new List<string>();
		foreach (GameObject obj in shown)
		{
			// An object with both a label and a sprite adds two entries.
			if (obj.GetComponent<UILabel>() != null) texts.Add(obj.name + " = " + obj.GetComponent<UILabel>().text);
			if (obj.GetComponent<UISprite>() != null) texts.Add(obj.name + " = " + obj.GetComponent<UISprite>().spriteName);
		}
		if (texts.Count > 0) text.AppendLine("  " + string.Join(" | ", texts));
		// Disabled buttons are left out, such as locked level buttons, though Tap still finds
		// them.
		text.AppendLine("  buttons: " + string.Join(" ", shown.Where(obj => obj.GetComponent<UIButton>() != null && obj.GetComponent<UIButton>().isEnabled).Select(obj => obj.name)));
		// Enemy.TakeDamage hides the object when its health runs out, which shows here as dead.
		if (enemyInReach != null) text.AppendLine("  in reach: " + enemyInReach.name + (enemyInReach.gameObject.activeSelf ? ", health " + enemyInReach.health : ", dead"));
		if (SceneName == "Game")
		{
			// Camera.main is the camera that BuildGame made. The follow script stays disabled,
			// reported as the intro move, until something enables it.
			SmoothFollow follow = Camera.main.GetComponent<SmoothFollow>();
			text.AppendLine("  camera: " + (follow.enabled ? "following, height " + follow.height + ", distance " + follow.distance : "intro move"));
		}
		return text.ToString();
	}

	private void Load()
	{
		// Cleared before Awake and Start, so a LoadLevel made from one of them is kept and loaded
		// on the next Frame.
		Application.isLoadingLevel = false;
		// The old objects are only dropped. Static fields such as Camera.main or GameController's
		// shared instance keep pointing at them until a new scene sets them again.
		objects.Clear();
		panels.Clear();
		enemyInReach = null;
		// Any name but Menu builds the game scene.
		if (SceneName == "Menu") BuildMenu();
		else BuildGame();
		// Every Awake runs before any Start, so a Start can use what another object set in Awake,
		// such as GameController.SharedController. Objects that are not shown get both too.
		foreach (GameObject obj in objects.ToArray()) obj.SendMessage("Awake");
		foreach (GameObject obj in objects.ToArray()) obj.SendMessage("Start");
	}

	private void BuildMenu()
	{
		GameObject root = Add("Menu", null, true);
		Menu menu = root.AddComponent<Menu>();
		MenuClickHandler handler = root.AddComponent<MenuClickHandler>();
		// Wired here as a scene file would: the handler reaches the menu through this field.
		handler.menu = menu;

		GameObject main = Panel("MainMenu", null, true);
		menu.coinsLabel = Label("Coins", main);
		Button("WildPlay", main, handler.WildPlayClicked);
		Button("Adventures", main, handler.AdventuresClicked);
		Button("Upgrades", main, handler.UpgradesClicked);
		Button("Kills", main, handler.KillsClicked);
		Button("Battles", main, handler.BattlesClicked);
		Button("RewardedVideo", main, handler.ShowRewardedVideo);
		Button("MoreApps", main, handler.MoreAppsClicked);

		menu.adventuresMenu = Panel("AdventuresMenu", null, false);
		menu.levelButtons = new UIButton[Controller.maxAdventures];
		// All level buttons share one handler; only UIButton.current tells which was tapped. Index
		// i is adventure i + 1, as Menu.ShowAdventuresMenu assumes.
		for (int i = 0; i < Controller.maxAdventures; i++) menu.levelButtons[i] = Button("LevelButton_" + (i + 1), menu.adventuresMenu, handler.LevelButtonClicked);
		Button("AdventuresBack", menu.adventuresMenu, handler.AdventuresBackClicked);

		menu.upgradesMenu = Panel("UpgradesMenu", null, false);
		menu.strengthPointsLabel = Label("StrengthPoints", menu.upgradesMenu);
		menu.strengthPriceLabel = Label("StrengthPrice", menu.upgradesMenu);
		menu.speedPointsLabel = Label("SpeedPoints", menu.upgradesMenu);
		menu.speedPriceLabel = Label("SpeedPrice", menu.upgradesMenu);
		menu.staminaPointsLabel = Label("StaminaPoints", menu.upgradesMenu);
		menu.staminaPriceLabel = Label("StaminaPrice", menu.upgradesMenu);
		Button("StrengthUpgrade", menu.upgradesMenu, handler.StrengthUpgradeClicked);
		Button("SpeedUpgrade", menu.upgradesMenu, handler.SpeedUpgradeClicked);
		Button("StaminaUpgrade", menu.upgradesMenu, handler.StaminaUpgradeClicked);
		Button("UpgradesBack", menu.upgradesMenu, handler.UpgradesBackClicked);
		// The popup is a child of the upgrades menu, so it is shown only while that menu is.
		menu.upgradesPopup = Panel("UpgradesPopup", menu.upgradesMenu, false);
		Label("NotEnoughCoins", menu.upgradesPopup).text = "Not enough coins";
		Button("PopupOk", menu.upgradesPopup, handler.UpgradesPopupClicked);

		menu.killsMenu = Panel("KillsMenu", null, false);
		menu.killsLabels = new UILabel[(int)Constants.EnemyType.kEnemyEagle];
		// Enemy types 1 to kEnemyEagle go to index type - 1, with names such as TigerKills,
		// matching Menu.ShowKillsMenu.
		for (int type = 1; type <= (int)Constants.EnemyType.kEnemyEagle; type++) menu.killsLabels[type - 1] = Label(((Constants.EnemyType)type).ToString().Substring("kEnemy".Length) + "Kills", menu.killsMenu);
		menu.totalKillsLabel = Label("TotalKills", menu.killsMenu);
		Button("KillsBack", menu.killsMenu, handler.KillsBackClicked);

		menu.battlesMenu = Panel("BattlesMenu", null, false);
		Action[] battles = { handler.Battle1Clicked, handler.Battle2Clicked, handler.Battle3Clicked, handler.Battle4Clicked, handler.Battle5Clicked, handler.Battle6Clicked };
		for (int i = 0; i < battles.Length; i++) Button("Battle" + (i + 1), menu.battlesMenu, battles[i]);
		Button("BattlesBack", menu.battlesMenu, handler.BattlesBackClicked);
	}

	private void BuildGame()
	{
		GameObject root = Add("GameController", null, true);
		GameController game = root.AddComponent<GameController>();
		GameplayClickHandler handler = root.AddComponent<GameplayClickHandler>();
		// The player has no Collider; Meet sends its trigger messages straight to it.
		game.player = Add("Player", null, true).AddComponent<Player>();

		GameObject hud = Panel("HUD", null, true);
		Button("Attack", hud, handler.AttackClicked);
		Button("Pause", hud, handler.PauseClicked);
		Button("Camera", hud, handler.CameraClicked);
		Button("MoreApps", hud, handler.MoreAppsClicked);

		GameObject adventures = Panel("AdventuresPanel", null, false);
		AdventuresPanel panel = adventures.AddComponent<AdventuresPanel>();
		game.adventuresPanel = panel;
		panel.titleLabel = Label("Title", adventures);
		panel.headingLabel = Label("Heading", adventures);
		panel.descriptionLabel = Label("Description", adventures);
		panel.stars = new UISprite[3];
		for (int i = 0; i < panel.stars.Length; i++)
		{
			panel.stars[i] = Add("Star" + (i + 1), adventures, true).AddComponent<UISprite>();
			panel.stars[i].spriteName = "Star";
		}
		panel.restartButton = Button("Restart", adventures, handler.RestartClicked);
		panel.homeButton = Button("Home", adventures, handler.HomeClicked);
		panel.playButton = Button("Play", adventures, handler.AdventuresPlayClicked);

		game.pausePanel = Panel("PausePanel", null, false);
		Button("Resume", game.pausePanel, handler.ResumeClicked);
		game.gameOverPanel = Panel("GameOverPanel", null, false);
		// Both end panels get the same three buttons, which is why Tap goes by what is shown.
		foreach (GameObject endPanel in new[] { game.pausePanel, game.gameOverPanel })
		{
			Button("Home", endPanel, handler.HomeClicked);
			Button("Restart", endPanel, handler.RestartClicked);
			Button("Upgrades", endPanel, handler.UpgradesClicked);
		}

		GameObject camera = Add("Main Camera", null, true);
		Camera.main = camera.AddComponent<Camera>();
		CameraMove move = camera.AddComponent<CameraMove>();
		move.targetPos = new Vector3(0f, 3f, -6f);
		move.targetAngles = new Vector3(15f, 0f, 0f);
		// Starts disabled; KTCamera sets its height and distance once CameraMove reports its move
		// done.
		camera.AddComponent<SmoothFollow>().enabled = false;
		camera.AddComponent<KTCamera>();

		GameObject effects = Add("Effects", null, true);
		// Both rain panels are children of Effects and start hidden.
		effects.AddComponent<EffectsHandler>().rainEffects = new[] { Panel("Rain1", effects, false), Panel("Rain2", effects, false) };
	}

	private GameObject Add(string name, GameObject parent, bool active)
	{
		GameObject obj = new GameObject(name);
		// The parent link is what activeInHierarchy follows.
		if (parent != null) obj.transform.parent = parent.transform;
		obj.SetActive(active);
		objects.Add(obj);
		return obj;
	}

	private GameObject Panel(string name, GameObject parent, bool active)
	{
		GameObject panel = Add(name, parent, active);
		panels.Add(panel);
		return panel;
	}

	private UILabel Label(string name, GameObject parent)
	{
		return Add(name, parent, true).AddComponent<UILabel>();
	}

	private UIButton Button(string name, GameObject parent, Action onClick)
	{
		UIButton button = Add(name, parent, true).AddComponent<UIButton>();
		button.onClick = onClick;
		return button;
	}
}
