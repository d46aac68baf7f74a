// The game's scene built in code, as Unity loads it from the scene file; also the player's clicks and swipes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene {
	public GameController GC;
	public PlayerData Player;
	public BallControl Ball;
	public SelfPlayer DemoBall;
	public Camera Camera;
	public GameObject Background, Home, Play, RewardButton, ItemPicker, OptionPrefab, Tip;
	public StyleController Style;
	public SwipeScript Swipe;
	public SettingsController Sound;
	public Mute Mute;
	public NumberController Numbers;
	public AchievementController Achievements;
	public SimpleAds Ads;
	public AdMobController AdMob;
	public FacebookLogin Facebook;
	public AndroidBackButtonController BackKey;
	public ColourSection Colours;
	public InstructionPages Instructions;
	public ParticleHider TrailZone;
	public DestroySelf Leaf;
	public LoadAllStyles IconLayout;
	public HighScorePanel HighScores, Achievement, VideoReward, BonusPrompt, NewItem, FacebookConfirm, Lives, Help;
	public SettingsPanel Settings, StyleScreen;
	public GameObject[] Bumpers, Trails;
	// The objects that panels show and hide, for "which panels are open".
	public readonly List<GameObject> Panels = new List<GameObject> ();

	GameObject gcGo, scGo, adsGo, sound, canvas;

	public static Scene Build () {
		Scene s = new Scene ();
		// Prefabs: kept under an inactive holder, so only their copies play.
		GameObject prefabs = Off (Go ("Prefabs", null));
		s.Bumpers = new[] { Bumper ("BumperA", prefabs), Bumper ("BumperB", prefabs) };
		s.Trails = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			s.Trails[i] = Go ("TrailFx" + i, prefabs, typeof (ParticleSystem));
		}
		// A locked icon at child 0 and an enabled Button are expected by the selection scripts;
		// the hat icon differs only in styleType 2.
		Button ballIcon = Filler ("BallIcon", prefabs);
		ballIcon.onClick.AddListener (ballIcon.gameObject.AddComponent<BallSelection> ().setStyle);
		Button accIcon = Filler ("AccessoryIcon", prefabs);
		accIcon.onClick.AddListener (accIcon.gameObject.AddComponent<AccessorySelection> ().setStyle);
		Button hatIcon = Filler ("HatIcon", prefabs);
		StyleSelection hatSel = hatIcon.gameObject.AddComponent<StyleSelection> ();
		hatSel.styleType = 2;
		hatIcon.onClick.AddListener (hatSel.setStyle);
		Button option = Btn ("Option", prefabs, null);
		option.onClick.AddListener (option.gameObject.AddComponent<SelectDecoration> ().Clicked);
		option.gameObject.AddComponent<ReScale> ();
		// This is set on the prefab, so every copied option starts at this scale.
		option.transform.localScale = new Vector3 (1.5f, 1.5f, 1);
		s.OptionPrefab = option.gameObject;
		GameObject buttonSet = ButtonSet (prefabs);

		// The world: camera, backgrounds, title, the game ball and the demo ball.
		GameObject camGo = Go ("MainCamera", null, typeof (Camera));
		camGo.transform.position = new Vector3 (0, 0, -10);
		s.Camera = camGo.GetComponent<Camera> ();
		s.Camera.orthographicSize = 5;
		s.Background = Go ("Background", null, typeof (SpriteRenderer), typeof (AudioSource));
		s.Background.transform.localScale = new Vector3 (6, 10, 1);
		GameObject scrolling = Go ("ScrollingBackground", null, typeof (SpriteRenderer));
		scrolling.transform.localScale = new Vector3 (6, 10, 1);
		GameObject title = Go ("Title", null, typeof (SpriteRenderer), typeof (titleBump));
		title.transform.position = new Vector3 (0, 2.5f, 0);
		title.transform.localScale = new Vector3 (3, 1, 1);
		GameObject startPoint = Go ("BallStartPoint", null);
		startPoint.transform.position = new Vector3 (0, 4.5f, -1);
		s.sound = Go ("AchievementSound", null, typeof (AudioSource));

		GameObject ball = MakeBall ("Ball", new Vector3 (0, 4, -1));
		ball.tag = "ball";
		ball.AddComponent<AudioSource> ();
		// Child 0 of the ball is the accessory (see MakeBall), so this second AudioSource sits on
		// it.
		ball.transform.GetChild (0).gameObject.AddComponent<AudioSource> ();
		// Only the game ball starts with no gravity; the demo ball keeps the default scale.
		ball.GetComponent<Rigidbody2D> ().gravityScale = 0;
		GameObject demo = MakeBall ("DemoBall", new Vector3 (1.5f, 4, -1));

		GameObject zone = Go ("TrailZone", null, typeof (BoxCollider2D), typeof (ParticleHider));
		zone.transform.position = new Vector3 (0, -2.5f, 0);
		zone.transform.localScale = new Vector3 (6, 1, 1);
		zone.GetComponent<BoxCollider2D> ().isTrigger = true;
		s.TrailZone = zone.GetComponent<ParticleHider> ();
		GameObject leaf = Go ("Leaf", null, typeof (SpriteRenderer), typeof (Rigidbody2D), typeof (DestroySelf));
		leaf.transform.position = new Vector3 (-2, 4.5f, 0);
		leaf.GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
		s.Leaf = leaf.GetComponent<DestroySelf> ();

		// Controllers. GameController's scripts are added last: its Start calls the other controllers.
		s.gcGo = new GameObject ("GameController");
		s.scGo = new GameObject ("StyleController");
		StyleController sc = s.Style = s.scGo.AddComponent<StyleController> ();
		GameObject setGo = new GameObject ("SettingsController");
		s.Sound = setGo.AddComponent<SettingsController> ();
		s.Mute = setGo.AddComponent<Mute> ();
		GameObject ncGo = new GameObject ("NumberController");
		s.Numbers = ncGo.AddComponent<NumberController> ();
		GameObject acGo = new GameObject ("AchievementController");
		AchievementController ac = s.Achievements = acGo.AddComponent<AchievementController> ();
		s.adsGo = new GameObject ("Ads");
		s.AdMob = s.adsGo.AddComponent<AdMobController> ();
		SimpleAds ads = s.Ads = s.adsGo.AddComponent<SimpleAds> ();
		s.adsGo.AddComponent<AdManager> ();
		GameObject fbGo = new GameObject ("FacebookLogin");
		FacebookLogin fb = s.Facebook = fbGo.AddComponent<FacebookLogin> ();
		s.BackKey = new GameObject ("BackButton").AddComponent<AndroidBackButtonController> ();
		// BallControl is added after the controllers it is wired to below. Its fields are set
		// later in Build, before any Start runs.
		BallControl bc = s.Ball = ball.AddComponent<BallControl> ();
		s.DemoBall = demo.AddComponent<SelfPlayer> ();
		AspectChanger aspect = camGo.AddComponent<AspectChanger> ();

		// The screen: score digits and buttons of the round, the home screen.
		GameObject canvas = s.canvas = Ui ("Canvas", null);
		GameObject hud = Ui ("Hud", canvas);
		s.Play = Btn ("Play", hud, bc.StartGame).gameObject;
		Button reward = Btn ("Reward", hud, ads.ShownAnAd);
		reward.gameObject.AddComponent<ChangeColour> ();
		s.RewardButton = reward.gameObject;
		GameObject scoreDigits = Ui ("ScoreDigits", hud), bestDigits = Ui ("BestDigits", hud), pointsDigits = Ui ("PointsDigits", hud);
		Image rpBadge = Img ("PointsBadge", hud);
		Image ballCounter = Img ("BallCounter", hud);

		GameObject home = s.Home = Ui ("Home", canvas);
		Image badge = Img ("AchievementBadge", home);
		s.Tip = Ui ("Tip", home, typeof (Text));
		s.Tip.GetComponent<Text> ().text = "Tap to place a bumper under the ball.";
		Button closeTip = Btn ("CloseTip", s.Tip, null);
		closeTip.onClick.AddListener (closeTip.gameObject.AddComponent<CloseSelf> ().Close);

		// Panels: their scripts sit on holders that stay active and show or hide a child.
		HighScorePanel hs = s.HighScores = s.Hsp ("HighScores");
		GameObject globalDigits = Ui ("GlobalDigits", hs._panel);
		Button full = Btn ("FullHighScores", hs._panel, null);
		full.onClick.AddListener (full.gameObject.AddComponent<OpenFullHighScores> ().OpenHighScores);
		Button login = Btn ("Login", hs._panel, fb.Login);
		Button logout = Btn ("Logout", hs._panel, fb.Logout);
		// Each login button has a logout partner that starts hidden; FacebookLogin gets both by
		// field name further down.
		logout.gameObject.SetActive (false);

		HighScorePanel achievement = s.Achievement = s.Hsp ("Achievement");
		achievement.achievementPanel = true;
		Image shownBadge = Img ("AchievementImage", achievement._panel);
		Text trailCaption = Txt ("TrailCaption", achievement._panel);

		s.VideoReward = s.Hsp ("Reward");
		s.VideoReward.rewardPanel = true;
		Txt ("RewardInfo", s.VideoReward._panel, "100 bonus points: each hit earns 3.");

		s.BonusPrompt = s.Hsp ("Prompt");
		Button promptReward = Btn ("PromptReward", s.BonusPrompt._panel, ads.ShownAnAd);

		s.NewItem = s.Hsp ("NewItem");
		Image newItem = Img ("NewItemImage", s.NewItem._panel);
		Text caption = Txt ("Caption", s.NewItem._panel);

		s.FacebookConfirm = s.Hsp ("Confirm");
		Btn ("ConfirmLogin", s.FacebookConfirm._panel, fb.Login);

		s.Lives = s.Hsp ("Lives");
		Button useLife = Btn ("UseLife", s.Lives._panel, bc.LifeUsed);
		// Listeners run in the order they were added, so LifeUsed runs before the Lives panel
		// closes.
		useLife.onClick.AddListener (s.Lives.PanelOff);

		s.Help = s.Hsp ("Instructions");
		GameObject pages = Ui ("Pages", s.Help._panel);
		InstructionPages ip = s.Instructions = pages.AddComponent<InstructionPages> ();
		for (int i = 1; i <= 3; i++) {
			// Only page 1 starts visible, which matches the "Page 1" label.
			Txt ("Page" + i, pages, "Instructions, page " + i).gameObject.SetActive (i == 1);
		}
		GameObject selector = Ui ("PageSelector", pages);
		Txt ("PageLabel", selector, "Page 1");
		Btn ("NextPage", selector, ip.NextPage);
		// Back is hidden at start because page 1 is the first page.
		Btn ("PrevPage", selector, ip.PrevPage).gameObject.SetActive (false);
		// Set assigns by field name. The string must match the target's field exactly, since the
		// compiler does not check it.
		Set (ip, "selector", selector);
		Button helpReward = Btn ("InstructionsReward", s.Help._panel, ads.ShownAnAd);

		// Settings: sound, sign-in, credits, links.
		GameObject setPanel;
		SettingsPanel sp = s.Settings = s.Sp ("Settings", out setPanel);
		Toggle sfx = Tgl ("Sfx", setPanel, s.Sound.toggleSFX);
		Toggle music = Tgl ("Music", setPanel, s.Sound.toggleMusic);
		Button mute = Btn ("Mute", setPanel, s.Mute.ToggleAll);
		Txt ("MuteLabel", mute.gameObject, "Mute");
		Button setLogin = Btn ("SettingsLogin", setPanel, fb.Login);
		Button setLogout = Btn ("SettingsLogout", setPanel, fb.Logout);
		setLogout.gameObject.SetActive (false);
		GameObject credits = Ui ("Credits", setPanel);
		CreditLinks links = credits.AddComponent<CreditLinks> ();
		Btn ("CreditSound", credits, links.AchievementSound);
		Btn ("CreditLogo", credits, links.LogoFont);
		Btn ("CreditAsap", credits, links.AsapFont);
		Button link = Btn ("Link", setPanel, null);
		link.onClick.AddListener (link.gameObject.AddComponent<openURL> ().OpenIt);
		Button setReward = Btn ("SettingsReward", setPanel, ads.ShownAnAd);
		Btn ("CloseSettings", setPanel, sp.PanelOff);

		// The style screen: the swipe panel with the four grids (in SwipeScript.listOfItems order) and a last
		// child holding the rest.
		GameObject swipeGo;
		SettingsPanel stp = s.StyleScreen = s.Sp ("Style", out swipeGo);
		s.Swipe = swipeGo.AddComponent<SwipeScript> ();
		Set (s.Swipe, "styleController", s.scGo);
		// This order must match the four Show calls at the tab buttons and the index in contents
		// and scrollers. Index 3 is the trails grid, which has no icon content field on
		// StyleController.
		string[] tabs = { "Balls", "Accessories", "Hats", "Trails" };
		GameObject[] scrollers = new GameObject[4], contents = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			scrollers[i] = Ui (tabs[i] + "Scroller", swipeGo);
			contents[i] = Ui (tabs[i] + "Page", Ui (tabs[i] + "Field", scrollers[i]));
			// Only the Balls grid is shown when the style screen first opens.
			scrollers[i].SetActive (i == 0);
		}
		// The trail buttons go on a page at child 1 of the trails field, after TrailsPage at child
		// 0. This is the same slot that Icon reads as a grid's first page.
		GameObject trailPage = Ui ("TrailsPage1", contents[3].transform.parent.gameObject);
		GameObject[] trailButtons = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			Button tb = Btn ("Trail" + i, trailPage, null);
			tb.onClick.AddListener (tb.gameObject.AddComponent<HatlSelection> ().setTrail);
			trailButtons[i] = tb.gameObject;
		}
		// The trails grid gets its own page buttons. The one built under prefabs is handed to
		// StyleController as buttonSet.
		ButtonSet (scrollers[3]);
		GameObject extras = Ui ("StyleExtras", swipeGo);
		GameObject tabButtons = Ui ("Tabs", extras);
		UnityAction[] shows = { sc.ShowBalls, sc.ShowAccessories, sc.ShowHats, sc.ShowTrails };
		for (int i = 0; i < 4; i++) {
			Btn (tabs[i], tabButtons, shows[i]);
		}
		GameObject display = Ui ("DisplayBall", extras, typeof (Image));
		Img ("DisplayHat", display);
		GameObject dbAcc = Img ("DisplayAccessory", display).gameObject;
		Img ("DisplayEyes", dbAcc);
		Img ("DisplayMouth", dbAcc);
		Ui ("DisplayTrail", display);
		Button styleReward = Btn ("StyleReward", extras, ads.ShownAnAd);
		Btn ("CloseStyle", extras, stp.PanelOff);
		s.Colours = s.MakeColours (extras);

		// The picker is not built by Hsp or Sp, so it is added to Panels by hand. Options must
		// stay its child 0, because UnlockItem_ChooseItem puts the choices under GetChild(0).
		s.ItemPicker = Off (Ui ("ItemPicker", canvas));
		Ui ("Options", s.ItemPicker);
		Txt ("PickerTitle", s.ItemPicker, "Choose a new item");
		s.Panels.Add (s.ItemPicker);

		// Home screen buttons (the home screen stays up: BallControl.playButton).
		Btn ("Settings", home, sp.PanelOn);
		Btn ("Style", home, stp.PanelOn);
		Btn ("HighScores", home, hs.PanelOn);
		Btn ("Instructions", home, s.Help.PanelOn);
		Button homeLogin = Btn ("HomeLogin", home, s.FacebookConfirm.PanelOn);
		Button homeLogout = Btn ("HomeLogout", home, fb.Logout);
		homeLogout.gameObject.SetActive (false);
		s.IconLayout = Ui ("IconLayout", canvas).AddComponent<LoadAllStyles> ();
		// The same locked ball icon doubles as the filler for the icon layout.
		s.IconLayout.iconFiller = ballIcon.gameObject;

		// Fields as the scene sets them.
		bc.backgroundScrolling = scrolling;
		// From here down, fields are wired by hand: public ones are assigned directly, and others
		// go through Set by name.
		bc.cam = s.Camera;
		bc.btn = s.Play;
		bc.GC = s.gcGo;
		bc.yourScore = Txt ("ScoreText", hud);
		bc.bonusPoints = Txt ("BonusText", hud);
		bc.rewardPoints = Txt ("RewardText", hud);
		bc.globalHighest = Txt ("GlobalText", hs._panel);
		bc.debug = Txt ("DebugText", hud);
		bc.playButton = home;
		bc.adMobAds = s.adsGo;
		bc.achievementController = acGo;
		// The game ball and the demo ball share the same vertical speed cap of 8.
		bc.maxVelY = 8;
		Set (bc, "rewardButton", reward.gameObject);
		Set (bc, "ballCounterImage", ballCounter.gameObject);
		Set (bc, "bonusPointPromptPanel", s.BonusPrompt.gameObject);

		s.DemoBall.maxVelY = 8;
		Set (s.DemoBall, "bumpers", s.Bumpers);
		Set (s.DemoBall, "mainBall", ball);

		foreach (var f in new (string, GameObject)[] { ("ball", ball), ("tempBall", demo), ("titleText", title), ("ballStartPoint", startPoint), ("GC", s.gcGo), ("backGround", s.Background) }) {
			Set (aspect, f.Item1, f.Item2);
		}

		sc.defaultBall = new Sprite ("defaultBall");
		sc.defaultSprite = new Sprite ("blank");
		// These counts set the inventory string length in GameController.DefaultInventory: 40 + 20
		// + 20 + 20 = 100 characters.
		sc.bodies = Sprites ("body", 40);
		sc.accessories_eyes = Sprites ("eyes", 20);
		sc.accessories_mouth = Sprites ("mouth", 20);
		sc.hats = Sprites ("hat", 20);
		sc.trails = s.Trails;
		sc.GC = s.gcGo;
		sc.ball = ball;
		sc.tempBall = demo;
		sc.displayBall = display;
		sc.newItem = newItem;
		sc.caption = caption;
		sc.itemPanelController = s.NewItem.gameObject;
		sc.ballsContent = contents[0];
		sc.accessoriesContent = contents[1];
		sc.hatsContent = contents[2];
		sc.iconBallFiller = ballIcon.gameObject;
		sc.iconAccessoryFiller = accIcon.gameObject;
		sc.iconHatFiller = hatIcon.gameObject;
		sc.ballsScroller = scrollers[0];
		sc.accessoriesScroller = scrollers[1];
		sc.hatsScroller = scrollers[2];
		sc.trailsScroller = scrollers[3];
		sc.buttonSet = buttonSet;
		sc.contentButtons = tabButtons;
		Set (sc, "styleMasterPanel", swipeGo);
		// Both balls start with body 0, which is the body unlocked by the default inventory.
		ball.GetComponent<SpriteRenderer> ().sprite = sc.bodies[0];
		demo.GetComponent<SpriteRenderer> ().sprite = sc.bodies[0];

		s.Sound.SC = setGo;
		s.Sound.sfxToggle = sfx.gameObject;
		s.Sound.musicToggle = music.gameObject;
		s.Sound.GC = s.gcGo;
		s.Mute.ball = ball;
		s.Mute.background = s.Background;
		s.Mute.button = mute.gameObject;
		s.Mute.achievementSound = s.sound;
		s.Mute.GC = s.gcGo;
		s.Mute.mutedSprite = new Sprite ("muted");
		s.Mute.unmutedSprite = new Sprite ("unmuted");

		// Ten sprites, named digit0 to digit9.
		Set (s.Numbers, "numbers", Sprites ("digit", 10));
		Set (s.Numbers, "yourScorePanel", scoreDigits);
		Set (s.Numbers, "yourHighestScorePanel", bestDigits);
		Set (s.Numbers, "globalHighestScorePanel", globalDigits);
		Set (s.Numbers, "RP_Until", pointsDigits);

		ac.currentAchievement = badge;
		ac.displayedAchievement = shownBadge;
		ac.achievementPanel = achievement.gameObject;
		// One sprite per achievement field. The numbers match the tags in
		// GameController.SetAchievementTags, and aNull is the extra field with no tag.
		foreach (string n in new[] { "a10", "a20", "a30", "a40", "a50", "a60", "a70", "a80", "a90", "a100", "a150", "a250", "a500", "aNull" }) {
			Set (ac, n, new Sprite (n));
		}
		Set (ac, "trailCaption", trailCaption);

		s.AdMob.gameController = s.gcGo;
		Set (s.AdMob, "ballController", ball);
		ads.GC = s.gcGo;
		ads.rewardButton = reward.gameObject;
		ads.settingsRewardButton = setReward;
		ads.promptRewardButton = promptReward;
		ads.stylePageRewardButton = styleReward;
		ads.instructionsRewardButton = helpReward;
		ads.videoRewardPanel = s.VideoReward.gameObject;
		ads.pointRenewPromptPanel = s.BonusPrompt.gameObject;
		Set (ads, "replayButton", s.Play);
		Set (ads, "tempBall", demo);

		foreach (var f in new (string, object)[] { ("gameController", s.gcGo), ("fbLoginButton", login), ("loginBtnGO", login.gameObject),
			("logoutBtnGO", logout.gameObject), ("loginBtnGOSettings", setLogin.gameObject), ("logoutBtnGOSettings", setLogout.gameObject),
			("loginBtnGOHome", homeLogin.gameObject), ("logoutBtnGOHome", homeLogout.gameObject),
			("fbConfirmPanel", s.FacebookConfirm.gameObject), ("fbDebugText", Txt ("FbDebugText", hud)) }) {
			Set (fb, f.Item1, f.Item2);
		}

		s.BackKey.GC = s.gcGo;
		// The back key knows the eight HighScorePanel holders and the two SettingsPanel holders.
		// The item picker is in neither list.
		s.BackKey.highScorepanels = new[] { hs, achievement, s.VideoReward, s.BonusPrompt, s.NewItem, s.FacebookConfirm, s.Lives, s.Help }.Select (p => p.gameObject).ToArray ();
		s.BackKey.settingsPanels = new[] { sp.gameObject, stp.gameObject };

		// The GameController object was created at the top of the controllers block, so other
		// fields could already point at it. Only its scripts wait until here, so that its Start
		// finds every other controller wired. Its fields are set right after AddComponent, so they
		// are ready before Start but not in Awake.
		GameController gc = s.GC = s.gcGo.AddComponent<GameController> ();
		s.Player = s.gcGo.AddComponent<PlayerData> ();
		gc.ball = ball;
		gc.tempBall = demo;
		gc.styleController = s.scGo;
		gc.settingsController = setGo;
		gc.numberController = ncGo;
		gc.achievementController = acGo;
		gc.rpBadge = rpBadge.gameObject;
		gc.rpSprite = new Sprite ("points");
		gc.rpBonusSprite = new Sprite ("bonusPoints");
		gc.itemPicker = s.ItemPicker;
		gc.optionPrefab = s.OptionPrefab;
		gc.livesPanel = s.Lives.gameObject;
		gc.mainCamera = camGo;
		gc.bumpers = s.Bumpers;
		// At most three bumpers can be placed in a round; see GameController.Update.
		gc.maxBumpers = 3;
		gc.trailButtons = trailButtons;
		gc.colourSection = s.Colours.gameObject;
		s.Player.facebookLogin = fbGo;
		s.Player.numberController = ncGo;
		s.Player.styleController = s.scGo;
		return s;
	}

	HighScorePanel Hsp (string name) {
		// The holder stays active and carries the script. Only the panel child is hidden or shown,
		// and that child is what Panels and OpenPanels track.
		GameObject holder = Ui (name + "Holder", canvas);
		GameObject panel = Off (Ui (name + "Panel", holder));
		HighScorePanel h = holder.AddComponent<HighScorePanel> ();
		h._panel = panel;
		h.GC = gcGo;
		h.adMobAds = adsGo;
		h.achievementSound = sound;
		Set (h, "styleC", scGo);
		// Each panel gets its own close button inside it, so the button hides along with the
		// panel.
		Btn ("Close" + name, panel, h.PanelOff);
		Panels.Add (panel);
		return h;
	}

	SettingsPanel Sp (string name, out GameObject panel) {
		GameObject holder = Ui (name + "Holder", canvas);
		panel = Off (Ui (name + "Panel", holder));
		SettingsPanel p = holder.AddComponent<SettingsPanel> ();
		p._panel = panel;
		p.GC = gcGo;
		p.SC = scGo;
		p.adMobAds = adsGo;
		Panels.Add (panel);
		return p;
	}

	// Colours and graphics: each group has its marker at child 0, then three buttons.
	ColourSection MakeColours (GameObject parent) {
		// Colour choices start shown and graphic choices hidden. The switcher starts
		// non-interactable, and the whole options block starts hidden.
		GameObject go = Ui ("ColourSection", parent);
		ColourSection cs = go.AddComponent<ColourSection> ();
		cs.GC = gcGo;
		cs.notUnlocked = Txt ("NotUnlocked", go, "Colours are not unlocked yet.").gameObject;
		GameObject all = cs.AllStyleOptions = Off (Ui ("StyleOptions", go));
		cs.colours = Choices ("Colour", all, cs.SetColour);
		cs.graphics = Off (Choices ("Graphic", all, cs.SetGraphic));
		Button switcher = Btn ("Switcher", all, cs.ToggleViews);
		switcher.interactable = false;
		cs.switcher = switcher.gameObject;
		cs.buttonActiveSprite = switcher.image;
		cs.lockedBadge = Img ("LockedBadge", all).gameObject;
		cs.defaultSprite = new Sprite ("switcher");
		cs.buttonActive = new Sprite ("switcherActive");
		return cs;
	}

	GameObject Choices (string name, GameObject parent, Action<int> call) {
		GameObject group = Ui (name + "s", parent);
		Img (name + "Marker", group);
		for (int i = 1; i <= 3; i++) {
			// This is a per-pass copy. Capturing i itself would let every lambda see its final
			// value, 4.
			int k = i;
			Button b = Btn (name + i, group, () => call (k));
			// Buttons sit at x = 50, 100 and 150, after the marker at child 0.
			b.transform.localPosition = new Vector3 (50 * i, 0, 0);
			b.gameObject.AddComponent<SetColour> ().gameController = gcGo;
		}
		return group;
	}

	public string OpenPanels () {
		// activeInHierarchy makes a panel count as closed when any of its parents is hidden. No
		// open panels gives "-".
		string open = string.Join (",", Panels.Where (p => p.activeInHierarchy).Select (p => p.name));
		return open.Length > 0 ? open : "-";
	}

	// An icon of a style grid ("balls", "accessories", "hats") by its index in that grid.
	public GameObject Icon (string grid, int index) {
		// Any grid name other than "hats" or "accessories" falls back to balls.
		GameObject content = grid == "hats" ? Style.hatsContent : grid == "accessories" ? Style.accessoriesContent : Style.ballsContent;
		// Pages start at child 1 of the grid field and hold 20 icons each. For example, index 45
		// is child 1 + 45 / 20 = 3, icon 45 % 20 = 5.
		return content.transform.parent.GetChild (1 + index / 20).GetChild (index % 20).gameObject;
	}

	// A click on the active object of that name (or on its copy): a button acts when active, enabled and
	// interactable, a toggle flips. It lands in a frame of its own, after the Starts of what has just been shown.
	public static void Click (string name) {
		// Find only sees active objects; "(Clone)" is the suffix Instantiate gives copies.
		GameObject go = GameObject.Find (name) ?? GameObject.Find (name + "(Clone)");
		// A missing object is only logged. The click still takes its two frames and does nothing.
		if (go == null) {
			Debug.Log ("click: no active object " + name);
		}
		Click (go);
	}

	public static void Click (GameObject go) {
		Engine.Frame ();
		// Unity's bool test also treats destroyed objects as missing. When an object has both, the
		// Button wins over the Toggle.
		Button b = go ? go.GetComponent<Button> () : null;
		Toggle t = go ? go.GetComponent<Toggle> () : null;
		if (b != null && b.isActiveAndEnabled && b.interactable) {
			b.onClick.Invoke ();
		} else if (t != null && t.isActiveAndEnabled && t.interactable) {
			t.isOn = !t.isOn;
		}
		Engine.Frame ();
	}

	// A quick swipe by dx pixels from the screen's centre: Began, four Moved frames, Ended (0.1 s in all).
	public static void SwipeBy (float dx) {
		// With the 480 × 800 screen, the swipe starts at (240, 400). For dx = 200 the touch moves
		// 0, 40, 80, 120, 160, then 200 pixels, and dx is a float, so nothing is truncated.
		Vector2 c = new Vector2 (Screen.width / 2f, Screen.height / 2f);
		for (int i = 0; i <= 5; i++) {
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved;
			Engine.Touches (new Touch { phase = phase, position = c + new Vector2 (dx * i / 5, 0) });
			Engine.Frame ();
		}
	}

	static GameObject Go (string name, GameObject parent, params Type[] types) {
		GameObject go = new GameObject (name, types);
		if (parent != null) {
			// false keeps the local position, rotation and scale as given, instead of keeping the
			// world ones.
			go.transform.SetParent (parent.transform, false);
		}
		return go;
	}

	static GameObject Ui (string name, GameObject parent, params Type[] types) {
		// RectTransform is placed first so the object is created as a UI element from the start.
		return Go (name, parent, types.Prepend (typeof (RectTransform)).ToArray ());
	}

	static GameObject Off (GameObject go) {
		go.SetActive (false);
		return go;
	}

	static Button Btn (string name, GameObject parent, UnityAction call) {
		Button b = Ui (name, parent, typeof (Image), typeof (Button)).GetComponent<Button> ();
		// This points the button's transitions at its own Image.
		b.image = b.GetComponent<Image> ();
		if (call != null) {
			b.onClick.AddListener (call);
		}
		return b;
	}

	static Toggle Tgl (string name, GameObject parent, UnityAction call) {
		Toggle t = Ui (name, parent, typeof (Image), typeof (Toggle)).GetComponent<Toggle> ();
		t.image = t.GetComponent<Image> ();
		// isOn is set before the listener is added, so this first value calls nothing. Later flips
		// call the action whatever the new value is.
		t.isOn = true;
		t.onValueChanged.AddListener (on => call ());
		return t;
	}

	static Image Img (string name, GameObject parent) { return Ui (name, parent, typeof (Image)).GetComponent<Image> (); }

	static Text Txt (string name, GameObject parent, string text = "") {
		Text t = Ui (name, parent, typeof (Text)).GetComponent<Text> ();
		t.text = text;
		return t;
	}

	static Sprite[] Sprites (string prefix, int n) {
		return Enumerable.Range (0, n).Select (i => new Sprite (prefix + i)).ToArray ();
	}

	static void Set (object target, string field, object value) { Engine.SetField (target, field, value); }

	// Locked icon: a disabled button showing its own image, with the lock cover at child 0.
	static Button Filler (string name, GameObject parent) {
		// Being disabled makes Click skip it and keeps the button from reacting. The lock image
		// ends up at child 0.
		Button b = Btn (name, parent, null);
		((RectTransform)b.transform).sizeDelta = new Vector2 (64, 64);
		b.enabled = false;
		Img ("Lock", b.gameObject);
		return b;
	}

	// Page buttons of a grid: 0 forward, 1 back, 2 the "page/pages" label.
	static GameObject ButtonSet (GameObject parent) {
		GameObject set = Ui ("ButtonSet", parent);
		InventoryButtonSet ibs = set.AddComponent<InventoryButtonSet> ();
		Btn ("PageForward", set, ibs.PageForward);
		Btn ("PageBack", set, ibs.PageBack);
		Txt ("PageCount", set);
		return set;
	}

	static GameObject Bumper (string name, GameObject parent) {
		GameObject b = Go (name, parent, typeof (SpriteRenderer), typeof (BoxCollider2D), typeof (Rigidbody2D), typeof (OnHit));
		b.transform.localScale = new Vector3 (7, 3, 1);
		// A kinematic body is not moved by the ball's hits, but still takes part in collisions.
		b.GetComponent<Rigidbody2D> ().isKinematic = true;
		return b;
	}

	// Children: 0 accessory (0 eyes, 1 mouth), 1 hat, 2 trail holder.
	static GameObject MakeBall (string name, Vector3 position) {
		GameObject b = Go (name, null, typeof (SpriteRenderer), typeof (CircleCollider2D), typeof (Rigidbody2D));
		b.transform.position = position;
		b.transform.localScale = new Vector3 (0.6f, 0.6f, 1);
		GameObject acc = Go (name + "Accessory", b, typeof (SpriteRenderer));
		Go (name + "Eyes", acc, typeof (SpriteRenderer));
		Go (name + "Mouth", acc, typeof (SpriteRenderer));
		Go (name + "Hat", b, typeof (SpriteRenderer));
		Go (name + "Trail", b);
		return b;
	}
}
