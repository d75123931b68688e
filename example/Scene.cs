/*
 * Builds, in one call, the objects the game needs before its first frame. It makes one root object
 * per screen holding named text meshes, and the board with its colliders and a seat per player. It
 * also makes inactive templates for brains, power-ups and floating text, and a manager object
 * carrying the managers with each state as a child. The fields wired here are what the states and
 * screens read later, and text names double as the command names Program presses. The helpers at
 * the end each make one object, place it under its parent and add a component.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using CyraRix;
using HHZ;

/// <summary>
/// Builds the game's scene in code, as Unity would load it, with every field set as the inspector
/// would. Art is a blank placeholder: sprites are plain colours and sounds are names.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Must run once before any frame; the managers and states are set up last, so their fields can
	/// point at the screens, board and templates made before them.
	/// </summary>
	public static void Build()
	{
		// The achievements set up for the game on the games platform.
		foreach (string id in Enum.GetNames(typeof(HHZSocialManager.AchievementId)))
			if (id != "invalid")
				Local.descriptions.Add(new AchievementDescription("YOUR_ACHIEVEMENT_ID_" + id, id, "unlock " + id));

		Obj("ScreenCamera", null).AddComponent<Camera>().gameObject.tag = "ScreenCamera";

		LogoScreen logo = Screen<LogoScreen>();
		// The logo screen is the one set as the ScreenManager's InitialScreen further down.
		logo.logo = Obj("logo", logo.gameObject);
		logo.monkeySound = new AudioClip("logo sound");

		TitleScreen title = Screen<TitleScreen>();
		// Pairs of method name then label; each button's object and its text are both named for
		// the method, so typing QuickPlayGame presses it.
		string[] menu = { "QuickPlayGame", "QUICK PLAY", "ClassicGame", "CLASSIC", "ZombieApocalypsesGame", "ZOMBIE APOCALYPSE",
			"OpenOptions", "OPTIONS", "OpenStore", "STORE", "OpenLeaderboards", "LEADERBOARDS", "OpenAcheivements", "ACHIEVEMENTS",
			"OpenCredits", "CREDITS" };
		// Stepping i by two puts button k at y = -2k: QuickPlayGame at 0, ClassicGame at -2,
		// OpenCredits at -14.
		for (int i = 0; i < menu.Length; i += 2)
			Text(Obj(menu[i], title.gameObject, 0, -i).AddComponent<MenuButton>(), menu[i], menu[i + 1]);
		Text(title, "version", "").gameObject.AddComponent<VersionDisplay>();

		CreditsScreen credits = Screen<CreditsScreen>();
		Text(credits, "credits", "CREDITS");
		Text(credits, "OpenMoreGames", "MORE GAMES");
		Text(credits, "OpenMenu", "BACK");

		OptionsScreen options = Screen<OptionsScreen>();
		// The slider and its percentage text share the name music (or sfx); Program sets the
		// slider's Value and calls OnMusicSliderChange or OnSFXSliderChange itself.
		options.musicSlider = Obj("music", options.gameObject).AddComponent<tk2dUIScrollbar>();
		options.musicPercentage = Text(options, "music", "");
		options.sfxSlider = Obj("sfx", options.gameObject).AddComponent<tk2dUIScrollbar>();
		options.sfxPercentage = Text(options, "sfx", "");
		Text(options, "OpenMenu", "BACK");

		StoreScreen store = Screen<StoreScreen>();
		store.marketTitle = Text(store, "marketTitle", "");
		store.marketDesc = Text(store, "marketDesc", "");
		store.buyDisplay = Obj("buyDisplay", store.gameObject);
		// Texts under buyDisplay and purchasedDisplay follow those groups' active state.
		Text(store.buyDisplay.transform, "BuyRemoveAds", "BUY");
		store.purchasedDisplay = Obj("purchasedDisplay", store.gameObject);
		Text(store.purchasedDisplay.transform, "purchased", "ADS REMOVED");
		Text(store, "RestorePurchases", "RESTORE PURCHASES");
		store.backButton = Text(store, "OpenMenu", "BACK").gameObject;

		PlayerSelectionScreen selection = Screen<PlayerSelectionScreen>();
		// One text per player, named TogglePlayer 1 to TogglePlayer N: typing TogglePlayer 2 finds
		// that text, and Program calls TogglePlayer with the int 2.
		selection.zombieControllerText = new tk2dTextMesh[HHZGameManager.NUM_PLAYERS];
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i)
			selection.zombieControllerText[i] = Text(selection, "TogglePlayer " + (i + 1), "");
		selection.selectRoundsOptions = Obj("selectRoundsOptions", selection.gameObject);
		selection.roundCounter = Text(selection.selectRoundsOptions.transform, "roundCounter", "");
		Text(selection.selectRoundsOptions.transform, "IncreaseRoundCount", "+");
		Text(selection.selectRoundsOptions.transform, "DecreaseRoundCount", "-");
		Text(selection, "PlayGame", "PLAY");
		Text(selection, "OpenMenu", "BACK");

		InstructionsScreen instructions = Screen<InstructionsScreen>();
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i)
		{
			// One hint per player; its touch area's colour runs from a quarter-opaque white to
			// full white.
			ChompHint hint = Obj("hint " + (i + 1), instructions.gameObject).AddComponent<ChompHint>();
			hint.textMesh = Text(hint, "hint " + (i + 1), "TAP HERE TO CHOMP");
			hint.touchArea = hint.gameObject.AddComponent<tk2dSprite>();
			hint.touchAreaStartColor = new Color(1, 1, 1, 0.25f);
			hint.touchAreaEndColor = Color.white;
		}
		Text(instructions, "Continue", "CONTINUE");

		PlayGameScreen play = Screen<PlayGameScreen>();
		play.playerNameMesh = new tk2dTextMesh[HHZGameManager.NUM_PLAYERS];
		play.playerScoreMesh = new tk2dTextMesh[HHZGameManager.NUM_PLAYERS];
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i)
		{
			play.playerNameMesh[i] = Text(play, "name " + (i + 1), "");
			play.playerScoreMesh[i] = Text(play, "score " + (i + 1), "");
		}
		play.brainsLeftText = Text(play, "brainsLeft", "");
		play.roundCounter = Text(play, "roundCounter", "");
		// Hidden at first; GetReadyState shows it on Enter and hides it again on Exit.
		play.getReadyText = Text(play, "getReady", "GET READY!").gameObject;
		play.getReadyText.SetActive(false);
		play.pauseButton = Text(play, "OnPause", "PAUSE").gameObject;

		PauseGameScreen pause = Screen<PauseGameScreen>();
		Text(pause, "paused", "PAUSED");
		Text(pause, "OnResumeGame", "RESUME");
		Text(pause, "OnQuitGame", "QUIT");

		RoundOverScreen roundOver = Screen<RoundOverScreen>();
		roundOver.roundOverMesh = Text(roundOver, "roundOver", "");
		roundOver.winnerLabelMesh = Text(roundOver, "winner", "");
		roundOver.tieWinnersLabelMesh = Text(roundOver, "tieWinners", "");
		roundOver.winnerScoreMesh = Text(roundOver, "winnerScore", "");
		roundOver.replayButton = Text(roundOver, "Replay", "REPLAY").gameObject;
		Text(roundOver, "Continue", "CONTINUE");

		GameOverScreen gameOver = Screen<GameOverScreen>();
		Text(gameOver, "gameOver", "GAME OVER");
		gameOver.rankingLines = new GameRankingLine[HHZGameManager.NUM_PLAYERS];
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i)
		{
			// GameOverState fills rankingLines[i] for every i below NUM_PLAYERS, so the array
			// needs that many entries; these texts are not named for methods, so they are not
			// buttons.
			GameRankingLine line = gameOver.rankingLines[i] = Obj("rank " + (i + 1), gameOver.gameObject).AddComponent<GameRankingLine>();
			line.playerName = Text(line, "rank " + (i + 1) + " name", "");
			line.rounds = Text(line, "rank " + (i + 1) + " rounds", "");
			line.brains = Text(line, "rank " + (i + 1) + " brains", "");
		}
		Text(gameOver, "Continue", "CONTINUE");

		// The board: the spawner in the middle of a round arena, a seat on each side and a wall in
		// each corner for the brains to bounce off.
		GameObject board = Obj("GameBoard", null);
		// The spawner, arena, walls and seats are children of GameBoard, so the board's active
		// state, read by Status and cleared by GameOverState, covers them all.
		BrainSpawner spawner = Obj("BrainSpawner", board).AddComponent<BrainSpawner>();
		GameObject arena = Obj("Arena", board);
		// A power-up that leaves this Respawn-tagged trigger is moved back to its position, the
		// board's centre; being a trigger, it blocks nothing.
		arena.tag = "Respawn";
		Circle(arena, 8.0f, true);
		for (int i = 0; i < 4; ++i)
			Circle(Obj("Wall " + (i + 1), board, i < 2 ? 5.66f : -5.66f, i % 2 == 0 ? 5.66f : -5.66f), 3.5f, false);
		Player[] players = new Player[HHZGameManager.NUM_PLAYERS];
		// These tables hold four entries, so a NUM_PLAYERS above four runs off their ends; the
		// seats lie on the arena's edge at bottom, right, top and left.
		Color[] seatColors = { Color.red, Color.green, Color.blue, new Color(1, 1, 0, 1) };
		float[] seatX = { 0, 8, 0, -8 }, seatY = { -8, 0, 8, 0 };
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i)
		{
			GameObject seat = Obj("Seat " + (i + 1), board, seatX[i], seatY[i]);
			seat.tag = "Player";
			Player player = players[i] = seat.AddComponent<Player>();
			Zombie zombie = player.zombie = seat.AddComponent<Zombie>();
			zombie.player = player;
			// As built no seat is LocalPlayer, so Player.GetLocalPlayer returns null until some
			// seat's controlledBy is set to LocalPlayer.
			player.controlledBy = i == 0 ? Player.ControllerType.Player : Player.ControllerType.CPU;
			zombie.sprite = Sprite(seat, seatColors[i]);
			// The seat's solid circle, radius 2.5, is what movers hit and bounce off through
			// Mover's collision handler.
			Circle(seat, 2.5f, false);
			zombie.mouth = Obj("mouth", seat);
			zombie.mouth.tag = "Mouth";
			// The mouth is a trigger tagged Mouth under the seat, which is how Powerup finds the
			// Zombie with GetComponentInParent when it touches a chomping mouth.
			Circle(zombie.mouth, 2.0f, true);
			zombie.leadMarker = Obj("leadMarker", seat);
			zombie.leadMarker.SetActive(false);
			// Three clips, indexed by the AnimClipType values idle, chomp and stunned.
			zombie.animations = new[] { seat.AddComponent<Animation>(), seat.AddComponent<Animation>(), seat.AddComponent<Animation>() };
			// The mouth reaches from the seat to 3 units from the middle.
			zombie.chompReach = new Vector3(-seatX[i], -seatY[i], 0) * (5.0f / 8.0f);
		}

		// Prefabs wait inactive: they are templates, not part of the running scene.
		spawner.brainPrefab = BrainPrefab("Brain", Brain.BrainType.normal, 1, Color.white);
		// Points 1, 5 and 10 feed Player.BrainEaten: a mega brain eaten at scoreMultiplier 2 adds
		// 20 to BRAINS_EATEN.
		spawner.superBrainPrefab = BrainPrefab("SuperBrain", Brain.BrainType.super, 5, Color.green);
		spawner.megaBrainPrefab = BrainPrefab("MegaBrain", Brain.BrainType.mega, 10, Color.magenta);
		spawner.powerupSpawnSound = new AudioClip("power-up spawn");
		BrainChargePowerup charge = Powerup<BrainChargePowerup>();
		charge.chargedColor = new Color(1, 0.5f, 0, 1);
		BrainFogPowerup fog = Powerup<BrainFogPowerup>();
		fog.foggedColor = new Color(0.5f, 0.5f, 0.5f, 1);
		ExplosiveBrainPowerup explosive = Powerup<ExplosiveBrainPowerup>();
		explosive.stunnedEffectPrefab = Prefab("StunnedEffect");
		Sprite(explosive.stunnedEffectPrefab, Color.white);
		explosive.explosionSound = new AudioClip("explosion");
		spawner.powerups = new[] { charge.gameObject, fog.gameObject, Powerup<BrainFreezePowerup>().gameObject,
			Powerup<BrainMeltPowerup>().gameObject, explosive.gameObject };
		GameObject floatingText = Prefab("FloatingText");
		floatingText.tag = "FloatingText";
		// FloatingText and its tk2dTextMesh share one object, so Status can read each tagged
		// object's text with GetComponent.
		floatingText.AddComponent<FloatingText>().textMesh = floatingText.AddComponent<tk2dTextMesh>();

		// The managers, and the states as children of the state manager's object.
		GameObject manager = Obj("GameManager", null);
		manager.AddComponent<Globals>();
		HHZGameManager game = manager.AddComponent<HHZGameManager>();
		game.gameBoard = board;
		game.floatingTextPrefab = floatingText;
		game.players = players;
		manager.AddComponent<ScreenManager>().InitialScreen = logo;
		StateManager stateManager = manager.AddComponent<StateManager>();
		manager.AddComponent<AdManager>();
		manager.AddComponent<Analytics>();
		manager.AddComponent<HHZSocialManager>();
		manager.AddComponent<AudioManager>();
		manager.AddComponent<HHZStoreManager>();

		MainMenuState mainMenu = State<MainMenuState>(manager);
		mainMenu.mainMenuScreen = title;
		mainMenu.creditsScreen = credits;
		mainMenu.menuMusic = new AudioClip("menu music");
		mainMenu.blackBackground = Obj("BlackBackground", null);
		stateManager.initialState = mainMenu;
		PlayerSelectionState playerSelection = State<PlayerSelectionState>(manager);
		playerSelection.screen = selection;
		playerSelection.gameMusic = new AudioClip("game music");
		playerSelection.togglePlayerSound = new AudioClip("toggle");
		State<InstructionsState>(manager).instructionsScreen = instructions;
		State<GetReadyState>(manager).playGameScreen = play;
		State<PlayGameState>(manager).playGameScreen = play;
		PauseGameState pauseState = State<PauseGameState>(manager);
		pauseState.screen = pause;
		pauseState.playGameScreen = play;
		State<RoundOverState>(manager).roundOverScreen = roundOver;
		State<GameOverState>(manager).gameOverScreen = gameOver;
		OptionsState optionsState = State<OptionsState>(manager);
		optionsState.screen = options;
		optionsState.sfxTestSound = new AudioClip("sfx test");
		State<StoreState>(manager).storeScreen = store;
	}

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
	{
		// A null parent leaves the object at the root; x and y are local to the parent, and z is
		// always 0.
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Prefab(string name)
	{
		GameObject go = Obj(name, null);
		go.SetActive(false);
		return go;
	}

	static T Screen<T>() where T : BaseScreen
	{
		return Obj(typeof(T).Name, null).AddComponent<T>();
	}

	static T State<T>(GameObject manager) where T : BaseGameState
	{
		return Obj(typeof(T).Name, manager).AddComponent<T>();
	}

	/// <summary>
	/// A text named for what it shows; a button's text is named for the method that it calls.
	/// </summary>
	static tk2dTextMesh Text(Component parent, string name, string text)
	{
		// The text gets its own child object, named name, under parent's object; a Transform can
		// be passed as parent since it is a Component.
		tk2dTextMesh mesh = Obj(name, parent.gameObject).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	static tk2dSprite Sprite(GameObject go, Color color)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.color = color;
		return sprite;
	}

	static void Circle(GameObject go, float radius, bool isTrigger)
	{
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = isTrigger;
	}

	static GameObject BrainPrefab(string name, Brain.BrainType type, int points, Color color)
	{
		GameObject go = Prefab(name);
		Brain brain = go.AddComponent<Brain>();
		brain.brainType = type;
		brain.Points = points;
		brain.brainCollideSounds = new[] { new AudioClip("brain bump") };
		Circle(go, 0.4f, false);
		Sprite(go, color);
		return go;
	}

	static T Powerup<T>() where T : Powerup
	{
		GameObject go = Prefab(typeof(T).Name);
		go.AddComponent<Renderer>();
		Circle(go, 0.4f, false);
		return go.AddComponent<T>();
	}
}
