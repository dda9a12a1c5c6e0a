// The two scenes, built as their scene files would hold them: objects, tags, components, inspector values,
// prefabs as templates and NGUI atlases as placeholder sprite lists.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Scene 0 is built by Menu and scene 1 by Game; Player loads index 0 right after this, so the
	/// menu is the first scene.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, Game);
	}

	/// <summary>
	/// Creates the object with all listed components at once. Unity's parent setter keeps world
	/// position, so a child's localPosition is reset afterwards to put it at its parent's origin.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	/// <summary>
	/// Returns the single component rather than the object, so callers can store it straight into
	/// typed fields; x and y are local to the parent, or world values for a root.
	/// </summary>
	static T Add<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		GameObject go = Make(name, parent, typeof(T));
		go.transform.localPosition = new Vector3(x, y, 0);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Tagged objects are always created as roots; one that belongs under a parent must be moved
	/// afterwards, as CurrentScore and BestScore are.
	/// </summary>
	static GameObject Tagged(string name, string tag, params Type[] types)
	{
		GameObject go = Make(name, null, types);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// Reaches fields of any access, which is how the underscore fields of Panel_Tip and
	/// Model_JumpTip are filled. A name the type lacks makes GetField return null, and SetValue
	/// then throws NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static Sprite Art(string name)
	{
		return new Sprite(name, 0.01f, 0.01f);
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text t = Add<Text>(name, parent, 0, 0);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Deactivates and returns the same object, so a build step can hide it and store it in one
	/// assignment.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Makes an NGUI button whose click calls the named method on target through an EventDelegate;
	/// the handler is named as a string, so renaming a handler means editing these calls too.
	/// </summary>
	static UISprite NButton(string name, GameObject parent, MonoBehaviour target, string method)
	{
		GameObject go = Make(name, parent, typeof(UISprite), typeof(UIButton));
		go.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		// The sprite name is the object name in lower case: Option shows sprite=option, BuyBtn
		// shows sprite=buybtn.
		go.GetComponent<UISprite>().spriteName = name.ToLower();
		return go.GetComponent<UISprite>();
	}

	/// <summary>
	/// Adds count frames with a two-digit index: prefix start_ and count 10 give start_00 to
	/// start_09. A null parent leaves the atlas as a root.
	/// </summary>
	static UIAtlas Atlas(string name, GameObject parent, string prefix, int count)
	{
		UIAtlas atlas = Add<UIAtlas>(name, parent, 0, 0);
		for (int i = 0; i < count; i++)
			atlas.spriteList.Add(Frame(prefix + i.ToString("00")));
		return atlas;
	}

	static UISpriteData Frame(string name)
	{
		UISpriteData data = new UISpriteData();
		data.name = name;
		// Width grows with name length: start_03 has 8 characters and gets width 72, while height
		// stays 64.
		data.width = 64 + name.Length;
		data.height = 64;
		return data;
	}

	static Camera MainCamera()
	{
		// The MainCamera tag is the one Unity's Camera.main looks for, and z -10 puts the camera
		// in front of objects at z 0.
		Camera cam = Tagged("Main Camera", "MainCamera", typeof(Camera)).GetComponent<Camera>();
		cam.transform.localPosition = new Vector3(0, 0, -10);
		return cam;
	}

	/// <summary>
	/// The hover and press names are derived from the normal one: audio_on gives audio_on_hover and
	/// audio_on_press.
	/// </summary>
	static BtnStateSprite States(string name)
	{
		BtnStateSprite s = new BtnStateSprite();
		s.normal = name;
		s.hover = name + "_hover";
		s.press = name + "_press";
		return s;
	}

	/// <summary>
	/// Builds the menu scene: a uGUI opening panel on a Canvas, an NGUI start menu whose buttons
	/// call StartMenuControl, an animated logo drawn from StartAtlas, and a language popup.
	/// </summary>
	static void Menu()
	{
		MainCamera();
		Make("SoundManager", null, typeof(AudioSource), typeof(MusicManager));
		GameObject canvas = Make("Canvas", null, typeof(CanvasScaler));
		Open_Panel open = Make("Open_Panel", canvas, typeof(Open_Panel)).GetComponent<Open_Panel>();
		open.PlayBtn = Add<Image>("PlayBtn", open.gameObject, 0, -100);
		open.MoreBtn = Add<Image>("MoreBtn", open.gameObject, -200, -300);
		open.SoundBtn = Add<Image>("SoundBtn", open.gameObject, 200, -300);
		// has and no sit under SoundBtn, so their paths are Canvas/Open_Panel/SoundBtn/has and
		// Canvas/Open_Panel/SoundBtn/no.
		open.has = Make("has", open.SoundBtn.gameObject, typeof(Image));
		open.no = Make("no", open.SoundBtn.gameObject, typeof(Image));

		UIAtlas atlas = Atlas("StartAtlas", null, "start_", 10);
		GameObject menu = Make("StartMenu", null, typeof(UIWidget), typeof(StartMenuControl));
		StartMenuControl control = menu.GetComponent<StartMenuControl>();
		control.BodySpriteSpecial = "start_pressed";
		control.Audioonsprites = States("audio_on");
		control.Audiooffsprites = States("audio_off");
		control.MusiconSprites = States("music_on");
		control.MusicoffSprites = States("music_off");
		NButton("Body", menu, control, "StartBtnDown");
		NButton("Option", menu, control, "OptionBtnDown");
		// OptionMenu is filled while it is active and switched off only afterwards, so the scene
		// opens with Audio, Music and Back hidden, and click cannot find them until OptionMenu is
		// activated.
		GameObject option = Make("OptionMenu", menu);
		NButton("Audio", option, control, "AudioBtnDown");
		NButton("Music", option, control, "MusicBtnDown");
		NButton("Back", option, control, "MenuQuit");
		option.SetActive(false);
		// A fully transparent black mask; show prints it as color=, not alpha=, because Tint uses
		// the alpha form only for white.
		Make("Mask", menu, typeof(UISprite)).GetComponent<UISprite>().color = new Color(0, 0, 0, 0);

		GameObject log = Make("StartLog", null);
		// Both pieces share the ten StartAtlas frames: Title runs 0 to 4 as Continuity and Spark
		// runs 5 to 9 as Loop. A start of 10 or more would throw in LogPiece's spriteList lookup.
		LogPiece("Title", log, atlas, AnimType.Continuity, 0, 4);
		LogPiece("Spark", log, atlas, AnimType.Loop, 5, 9);
		UIPopupList popup = Make("Language", null, typeof(UIPopupList), typeof(LanguageSelection)).GetComponent<UIPopupList>();
		popup.items.Add("English");
	}

	/// <summary>
	/// The sprite is set to the first frame of its range before any animation runs, so Title shows
	/// start_00 and Spark shows start_05 at once.
	/// </summary>
	static void LogPiece(string name, GameObject parent, UIAtlas atlas, AnimType type, int start, int end)
	{
		GameObject go = Make(name, parent, typeof(UISprite), typeof(StartLogAnim));
		go.GetComponent<UISprite>().atlas = atlas;
		go.GetComponent<UISprite>().spriteName = atlas.spriteList[start].name;
		StartLogAnim anim = go.GetComponent<StartLogAnim>();
		anim.type = type;
		anim.Delaytime = 0.5f;
		anim.FrameRate = 8;
		anim.startindex = start;
		anim.endindex = end;
		anim.NeedSnap = true;
	}

	/// <summary>
	/// Gets the named template object from Host and adds each component to it; the results are
	/// handed to EnemyControl, the creator and the others as prefab fields.
	/// </summary>
	static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = Host.Prefab(name);
		foreach (Type t in types)
			go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Every enemy kind gets the same shared column, flame, explosion, balloon, particle and coin
	/// templates and the same values; only the name and sprite differ, so BigEnemy gets sprite
	/// bigenemy.
	/// </summary>
	static GameObject Enemy(string name, GameObject column, GameObject flame, GameObject blast, GameObject balloon, GameObject particle, GameObject coin)
	{
		GameObject go = Prefab(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(EnemyControl));
		go.GetComponent<SpriteRenderer>().sprite = Art(name.ToLower());
		go.GetComponent<Rigidbody2D>().gravityScale = 0;
		EnemyControl e = go.GetComponent<EnemyControl>();
		e.DownSpeed = 0.12f;
		e.LandPosY = -1.0f;
		e.columnprefab = column;
		e.columnY = -1.1f;
		e.fireprefab = flame;
		e.fireY = -1.05f;
		e.cfsizeX = 1;
		e.exploedprefab = blast;
		e.balloonprefab = balloon;
		e.Headpos = Make("Head", go);
		e.BalloonStartPos = new Vector3[] { new Vector3(-0.2f, 0.35f, 0), new Vector3(-0.2f, 0.55f, 0) };
		e.EnemyParticle = particle;
		e.MoneyPrefab = coin;
		return go;
	}

	/// <summary>
	/// Covers four frames from start: Anim(4) spans 4 to 7 and Anim(12) spans 12 to 15. Each
	/// position array has four entries, the same count as the frames in that range.
	/// </summary>
	static WizardAnimation Anim(int start)
	{
		WizardAnimation anim = new WizardAnimation();
		anim.StartIndex = start;
		anim.EndIndex = start + 3;
		anim.FrameRate = 10;
		anim.BodyAnimPos = new Vector3[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(4, 0, 0), new Vector3(2, 0, 0) };
		anim.HeadAnimPos = new Vector3[] { new Vector3(0, 60, 0), new Vector3(2, 61, 0), new Vector3(4, 62, 0), new Vector3(2, 61, 0) };
		return anim;
	}

	/// <summary>
	/// Builds the play scene: game control and gesture input, the enemy and item templates on
	/// EnemyCreator, the uGUI Canvas panels, the wizard, the fire wall, and the NGUI atlases and
	/// menus.
	/// </summary>
	static void Game()
	{
		Camera cam = MainCamera();
		GameControl game = Make("GameControl", null, typeof(GameControl)).GetComponent<GameControl>();
		// DisTinguish and PointCloudRecognizer share one object because the recognizer reports a
		// match with SendMessage on its own gameObject, so the OnCustomGesture receiver has to sit
		// there.
		DisTinguish dis = Tagged("GestureDis", "GestureDis", typeof(DisTinguish), typeof(PointCloudRecognizer)).GetComponent<DisTinguish>();
		dis.cam = cam;
		dis.LinePrefab = Prefab("LineDot", typeof(SpriteRenderer));
		dis.LinePrefab.GetComponent<SpriteRenderer>().sprite = new Sprite("line_dot", 0.02f, 0.02f);
		Tagged("LinePos", "LinePos");
		Tagged("EnemyList", "EnemyList");
		Tagged("BalloonList", "BalloonList");

		GameObject coin = Prefab("Coin", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(GoldControl));
		coin.GetComponent<SpriteRenderer>().sprite = Art("coin");
		coin.GetComponent<GoldControl>().VelocityX = 0.5f;
		GameObject particle = Prefab("Particle", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Enemyparticle));
		Enemyparticle ep = particle.GetComponent<Enemyparticle>();
		ep.MinAngleSpeed = 90;
		ep.MaxAngleSpeed = 360;
		ep.Velocity = 1.5f;
		GameObject column = Prefab("Column", typeof(SpriteRenderer));
		GameObject flame = Prefab("Flame", typeof(SpriteRenderer));
		GameObject blast = Prefab("Explosion", typeof(EffectDestroy));
		Make("Blast", blast, typeof(SpriteRenderer), typeof(Animator));
		GameObject balloon = Prefab("Balloon", typeof(SpriteRenderer), typeof(Animator), typeof(DistanceJoint2D), typeof(Balloon));
		balloon.GetComponent<DistanceJoint2D>().distance = 0.4f;

		EnemyCreateControl creator = Tagged("EnemyCreator", "EnemyCreator", typeof(EnemyCreateControl)).GetComponent<EnemyCreateControl>();
		creator.CreatePos = new Vector3(0, 1.4f, 0);
		creator.Xoffset = 0.5f;
		creator.NormalEnemys = new GameObject[3];
		for (int i = 0; i < creator.NormalEnemys.Length; i++)
			creator.NormalEnemys[i] = Enemy("Enemy" + i, column, flame, blast, balloon, particle, coin);
		creator.BigEnemy = Enemy("BigEnemy", column, flame, blast, balloon, particle, coin);
		creator.DarkEnemy = Enemy("DarkEnemy", column, flame, blast, balloon, particle, coin);

		creator.ItemChest = Prefab("ItemChest", typeof(SpriteRenderer), typeof(Animator), typeof(ItemChestControl));
		ItemChestControl chest = creator.ItemChest.GetComponent<ItemChestControl>();
		chest.MoveSpeed = 0.1f;
		chest.Item_Icon = Make("Icon", creator.ItemChest, typeof(SpriteRenderer), typeof(Image));
		chest.Particles = particle;
		chest.MoneyPrefab = coin;

		creator.Potion = Prefab("Potion", typeof(SpriteRenderer), typeof(PotionControl));
		PotionControl potion = creator.Potion.GetComponent<PotionControl>();
		potion.paths = new Vector3[] { new Vector3(-0.8f, 0.5f, 0), new Vector3(-0.4f, 0.8f, 0), new Vector3(0.4f, 0.8f, 0), new Vector3(0.8f, 0.5f, 0) };
		potion.balloon = Make("Balloon", creator.Potion, typeof(SpriteRenderer), typeof(Animator));
		potion.balloon.transform.localPosition = new Vector3(0, 0.2f, 0);
		potion.balloon.GetComponent<Animator>().enabled = false;

		creator.BubblePrefab = Prefab("Bubble", typeof(SpriteRenderer), typeof(BubbleControl));
		BubbleControl bubble = creator.BubblePrefab.GetComponent<BubbleControl>();
		bubble.MoveSpeed = 0.1f;
		bubble.Icon = Make("Icon", creator.BubblePrefab, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();

		GameObject canvas = Make("Canvas", null, typeof(CanvasScaler));
		GameObject board = Make("ScoreBoard", canvas);
		game.currentScore = Label("Score", board, "0");
		// The score label is both currentScore and the only entry of PlayingScoreshow, so both
		// fields point at one object.
		game.PlayingScoreshow = new GameObject[] { game.currentScore.gameObject };
		game.Coins = Label("Coins", canvas, "0");
		creator.HorizlineMove = Hidden(Make("HorizlineMove", canvas, typeof(Image)));
		creator.VertlineMove = Hidden(Make("VertlineMove", canvas, typeof(Image)));
		creator.TipText = Hidden(Label("TipText", canvas, "Draw the shape on a balloon to pop it!").gameObject);

		GamePanel panel = Make("GamePanel", canvas, typeof(GamePanel)).GetComponent<GamePanel>();
		panel.PauseBtn = Add<Image>("PauseBtn", panel.gameObject, 300, 580);
		panel.TutorialBtn = Add<Image>("TutorialBtn", panel.gameObject, 200, 580);
		panel.AppBtn = Add<Image>("AppBtn", panel.gameObject, 100, 580);
		panel.StoreAddBtn = Add<Image>("StoreAddBtn", panel.gameObject, -100, 580);
		panel.Prop1 = Add<Image>("Prop1", panel.gameObject, -300, -580);
		panel.Prop2 = Add<Image>("Prop2", panel.gameObject, 300, -580);
		// Both labels are named Number, so a bare name is ambiguous; click and show need a path
		// such as Canvas/GamePanel/Prop2/Number.
		panel.Prop1Number = Label("Number", panel.Prop1.gameObject, "0");
		panel.Prop2Number = Label("Number", panel.Prop2.gameObject, "0");

		PausePanel pause = Make("PausePanel", canvas, typeof(PausePanel)).GetComponent<PausePanel>();
		pause.BackBtn = Add<Image>("BackBtn", pause.gameObject, 0, 100);
		pause.ReplayBtn = Add<Image>("ReplayBtn", pause.gameObject, 0, 0);
		pause.MusicBtn = Add<Image>("MusicBtn", pause.gameObject, -100, -100);
		pause.MoreBtn = Add<Image>("MoreBtn", pause.gameObject, 100, -100);
		panel.PausePanel = Hidden(pause.gameObject);

		Panel_Tutorial tutorial = Make("TutorialPanel", canvas, typeof(Panel_Tutorial)).GetComponent<Panel_Tutorial>();
		tutorial.OkBtn = Add<Image>("OkBtn", tutorial.gameObject, 0, -400);
		tutorial.NextBtn = Add<Image>("NextBtn", tutorial.gameObject, 250, -300);
		tutorial.LastBtn = Add<Image>("LastBtn", tutorial.gameObject, -250, -300);
		tutorial.NumberText = Label("Number", tutorial.gameObject, "1");
		// Page1 to Page3 go into TutorialNumber in that order, with only Page1 left active.
		for (int i = 1; i <= 3; i++)
		{
			Image page = Add<Image>("Page" + i, tutorial.gameObject, 0, 100);
			page.sprite = Art("tutorial_" + i);
			page.gameObject.SetActive(i == 1);
			tutorial.TutorialNumber.Add(page.gameObject);
		}
		panel.TutorialPanel = Hidden(tutorial.gameObject);

		BoostPanel boost = Make("BoostPanel", canvas, typeof(BoostPanel)).GetComponent<BoostPanel>();
		boost.WatchBtn = Add<Image>("WatchBtn", boost.gameObject, -150, -200);
		boost.AppBtn = Add<Image>("AppBtn", boost.gameObject, 0, -300);
		boost.MoreBtn = Add<Image>("MoreBtn", boost.gameObject, 150, -300);
		boost.CloseBtn = Add<Image>("CloseBtn", boost.gameObject, 250, 300);
		boost.Coins = Label("Coins", boost.gameObject, "0");
		BoostShop shop = Add<BoostShop>("BoostShop", boost.gameObject, 0, 100);
		// The four shop arrays run in parallel, index 0 for SLOW DOWN and index 1 for BOLT, each
		// holding two entries.
		shop.icons = new Sprite[] { Art("boost_slowdown"), Art("boost_bolt") };
		shop.titles = new string[] { "SLOW DOWN", "BOLT" };
		shop.descriptions = new string[] { "Slows every enemy for 3 seconds", "Pops every balloon at once" };
		shop.prices = new int[] { -100, -200 };
		shop.icon = Add<Image>("Icon", shop.gameObject, 0, 100);
		shop.title = Label("Title", shop.gameObject, "");
		shop.description = Label("Description", shop.gameObject, "");
		// BuyBtn is stored on BoostPanel but parented under BoostShop, and Price under BuyBtn,
		// giving the path Canvas/BoostPanel/BoostShop/BuyBtn/Price.
		boost.BuyBtn = Add<Image>("BuyBtn", shop.gameObject, 150, -200);
		shop.price = Label("Price", boost.BuyBtn.gameObject, "");
		panel.boostPanel = Hidden(boost.gameObject);

		GameOverPanel over = Make("GameOverPanel", canvas, typeof(GameOverPanel)).GetComponent<GameOverPanel>();
		over.ReplayBtn = Add<Image>("ReplayBtn", over.gameObject, -150, -200);
		over.StoreBtn = Add<Image>("StoreBtn", over.gameObject, 150, -200);
		over.CurrentScore = Label("CurrentScore", over.gameObject, "");
		over.BestScore = Label("BestScore", over.gameObject, "");
		game.GameOverPanel = Hidden(over.gameObject);

		// The fields filled through Set here are _tip, _image and _num, and these strings must
		// match the names declared in Panel_Tip and Model_JumpTip.
		Panel_Tip tip = Make("Panel_Tip", canvas, typeof(RectTransform), typeof(Panel_Tip)).GetComponent<Panel_Tip>();
		Set(tip, "_tip", Label("Tip", tip.gameObject, ""));
		Model_JumpTip jump = Make("JumpTip", canvas, typeof(RectTransform), typeof(Model_JumpTip)).GetComponent<Model_JumpTip>();
		Set(jump, "_image", Add<Image>("Icon", jump.gameObject, -40, 0));
		Set(jump, "_num", Label("Num", jump.gameObject, ""));

		// Sixteen frames, wizard_00 to wizard_15, cover the four Anim ranges: Anim(12) ends at 15.
		UIAtlas wizardAtlas = Atlas("WizardAtlas", null, "wizard_", 16);
		GameObject wizard = Make("Wizard", null, typeof(WizardAnimControl), typeof(WizardMoveControl));
		wizard.transform.localPosition = new Vector3(0, -450, 0);
		Make("Body", wizard, typeof(UISprite)).GetComponent<UISprite>().atlas = wizardAtlas;
		Make("Head", wizard, typeof(UISprite)).GetComponent<UISprite>().atlas = wizardAtlas;
		WizardAnimControl wac = wizard.GetComponent<WizardAnimControl>();
		wac.StartAnim = Anim(0);
		wac.Idle = Anim(4);
		wac.Cast = Anim(8);
		wac.Spellcast = Anim(12);
		game.WizardAcon = wac;
		WizardMoveControl move = wizard.GetComponent<WizardMoveControl>();
		move.MinX = -250;
		move.MaxX = 250;
		move.XCastoffset = 100;
		move.CastMoveSpeed = 300;

		GameObject wall = Make("FireWall", null, typeof(fire), typeof(TweenPosition));
		wall.transform.localPosition = new Vector3(0, -700, 0);
		wall.GetComponent<fire>().FrameRate = 8;
		TweenPosition rise = wall.GetComponent<TweenPosition>();
		rise.from = new Vector3(0, -700, 0);
		rise.to = new Vector3(0, -450, 0);
		rise.duration = 0.5f;
		// The rise is built disabled, so the wall stays at y -700 until the tween is enabled.
		rise.enabled = false;
		for (int i = 1; i <= 3; i++)
			Add<UISprite>("Fire" + i, wall, i * 200 - 400, 0).spriteName = "ge_extralife_firewall_01";

		// Its eight icons are added in the listed order, so gui_icon_slowdown is index 0 and
		// gui_icon_dragon index 7.
		UIAtlas buttonAtlas = Tagged("ButtonAtlas", "ButtonAtlas", typeof(UIAtlas)).GetComponent<UIAtlas>();
		foreach (string icon in new string[] { "slowdown", "bolt", "extralife", "cannon", "frog", "speedup", "explosion", "dragon" })
			buttonAtlas.spriteList.Add(Frame("gui_icon_" + icon));
		GameObject atlases = Make("PreviewAtlases", null);
		// Eight atlases under PreviewAtlases with four frames each: Preview2 holds preview_2_00 to
		// preview_2_03. ShopControl receives the whole array.
		UIAtlas[] previews = new UIAtlas[8];
		for (int i = 0; i < previews.Length; i++)
			previews[i] = Atlas("Preview" + i, atlases, "preview_" + i + "_", 4);

		PlayingMenuControl playing = Make("PlayingMenu", null, typeof(PlayingMenuControl)).GetComponent<PlayingMenuControl>();
		GameObject nmenu = playing.gameObject;
		NButton("Menu", nmenu, playing, "MenuDown");
		playing.Blend = Hidden(Make("Blend", nmenu, typeof(UISprite)));
		game.Blend = playing.Blend;
		playing.PauseMenuPanel = Make("PauseMenu", nmenu, typeof(UIPanel)).GetComponent<UIPanel>();
		// The pause, game-over and shop panels start at alpha 0 but stay active, so show lists
		// them with alpha=0 and click can still find their buttons.
		playing.PauseMenuPanel.alpha = 0;
		NButton("Play", playing.PauseMenuPanel.gameObject, playing, "PlayDown");
		NButton("Replay", playing.PauseMenuPanel.gameObject, playing, "ReplayDown");
		NButton("Quit", playing.PauseMenuPanel.gameObject, playing, "QuitDown");
		playing.GameOverMenuPanel = Make("GameOverMenu", nmenu, typeof(UIPanel)).GetComponent<UIPanel>();
		playing.GameOverMenuPanel.alpha = 0;
		// Replay exists under both PauseMenu and GameOverMenu, each calling ReplayDown; a path
		// such as PlayingMenu/GameOverMenu/Replay picks one.
		NButton("Replay", playing.GameOverMenuPanel.gameObject, playing, "ReplayDown");
		NButton("Shop", playing.GameOverMenuPanel.gameObject, playing, "ShopBtnDown");
		// Tagged makes roots, so these two are moved under PlayingMenu afterwards.
		Tagged("CurrentScore", "CurrentScore", typeof(UIPanel)).transform.parent = nmenu.transform;
		Tagged("BestScore", "BestScore", typeof(UIPanel)).transform.parent = nmenu.transform;

		ShopControl shopControl = Make("ShopMenu", nmenu, typeof(UIPanel), typeof(ShopControl)).GetComponent<ShopControl>();
		GameObject shopObj = shopControl.gameObject;
		playing.ShopMenuPanel = shopObj.GetComponent<UIPanel>();
		playing.ShopMenuPanel.alpha = 0;
		shopControl.PreViewAtlas = previews;
		shopControl.FrameRate = 8;
		NButton("BuyBtn", shopObj, shopControl, "BuyBtnDown");
		NButton("Next", shopObj, shopControl, "NextBtnDown");
		NButton("Last", shopObj, shopControl, "LastBtnDown");
		// ShopQuit sits in the shop but calls ShopQuitDown on PlayingMenuControl, not ShopControl.
		NButton("ShopQuit", shopObj, playing, "ShopQuitDown");
		shopControl.ItemBg = Add<UISprite>("ItemBg", shopObj, 0, 100);
		shopControl.Item = Add<UISprite>("Item", shopObj, 0, 100);
		shopControl.PreViewSprite = Add<UISprite>("PreView", shopObj, 0, -100);
		shopControl.PreViewShow = Add<UISprite>("PreViewShow", shopObj, 0, -100);
		shopControl.PreViewShow.gameObject.SetActive(false);
		shopControl.MoneyList = Make("MoneyList", shopObj).transform;
		for (int i = 0; i < 5; i++)
			Add<UISprite>("Digit" + i, shopControl.MoneyList.gameObject, i * 30, 0).gameObject.SetActive(i < 3);
		shopControl.anim = Add<Animator>("ShopKeeper", nmenu, -200, 0);
		// The same Animator object is ShopControl.anim and PlayingMenuControl.ShopKeeper, and it
		// starts hidden.
		playing.ShopKeeper = Hidden(shopControl.anim.gameObject);
		game.m_shop = shopControl;

		GameObject sky = Make("Sky", null);
		GameObject cloud = Prefab("Cloud", typeof(SpriteRenderer), typeof(HorizontalScroll));
		HorizontalScroll scroll = cloud.GetComponent<HorizontalScroll>();
		scroll.RollSpeed = 0.05f;
		scroll.PrefabSprite = cloud;
		scroll.EndX = 0.3f;
		scroll.CreateX = -1.3f;
		scroll.DestroyX = 1.3f;
		Instantiate(cloud, sky, -0.4f, 1.2f);
		Add<BirdMove>("Bird", null, 0.8f, 1.0f);
	}

	/// <summary>
	/// Unity names a copy after its source with (Clone) appended, so the name is reset to keep the
	/// plain name, such as Sky/Cloud, usable for Find and show.
	/// </summary>
	static void Instantiate(GameObject prefab, GameObject parent, float x, float y)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
	}
}
