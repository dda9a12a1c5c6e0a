/*
 * Checks the game scene's panels after StartGame: pause, the tutorial pages, the boost shop, the
 * playing, shop and game-over menus, the Android bridge with no activity, and the tip pop-ups.
 * Panels that stop time set timeScale to 0, and their close buttons restore it to 1 after a short
 * wait.
 */
using UnityEngine;
using Xunit;

public class PanelTests : Play
{
	[Fact]
	public void PauseStopsTimeMusicFlipsAndBackResumes()
	{
		StartGame();
		Do("click PauseBtn");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("PausePanel"));
		Do("click MusicBtn");
		Assert.Equal(0, Get<AudioSource>("SoundManager").volume);
		// A music value of 1 means muted and 0 means sound on.
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Do("click MusicBtn");
		Assert.Equal(1, Get<AudioSource>("SoundManager").volume);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Do("click BackBtn", "wait 0.5");
		Assert.Null(GameObject.Find("PausePanel"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TutorialPanelPagesThroughAndOkResumes()
	{
		StartGame();
		Do("click TutorialBtn");
		Assert.Equal(0, Time.timeScale);
		Do("click NextBtn");
		Assert.NotNull(GameObject.Find("TutorialPanel/Page2"));
		Assert.Null(GameObject.Find("TutorialPanel/Page1"));
		Assert.Equal("2", Text("TutorialPanel/Number"));
		Do("click LastBtn");
		Assert.NotNull(GameObject.Find("TutorialPanel/Page1"));
		Do("click OkBtn", "wait 0.5");
		Assert.Null(GameObject.Find("TutorialPanel"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TutorialPanelStopsAtItsFirstAndLastPage()
	{
		StartGame();
		Do("click TutorialBtn", "click LastBtn");
		// Number shows the current page. LastBtn on page 1 and NextBtn on page 3 leave the page
		// unchanged, so the panel has three pages.
		Assert.Equal("1", Text("TutorialPanel/Number"));
		Assert.NotNull(GameObject.Find("TutorialPanel/Page1"));
		Do("click NextBtn", "click NextBtn", "click NextBtn");
		Assert.Equal("3", Text("TutorialPanel/Number"));
		Assert.NotNull(GameObject.Find("TutorialPanel/Page3"));
		Assert.Null(GameObject.Find("TutorialPanel/Page2"));
	}

	[Fact]
	public void BoostShopSellsTheChosenPropForCoins()
	{
		StartGame();
		Do("click Prop2", "wait 0.1");
		Assert.Equal("BOLT", Text("BoostShop/Title"));
		// Prop2 with no stock opens the BOLT boost shop at 200 coins. A first game has 0 coins, so
		// buying fails with a tip. After two Watch clicks Money is 200, just enough to buy and
		// leave 0.
		Assert.Equal("-200", Text("BuyBtn/Price"));
		Do("click BuyBtn");
		Assert.Equal("Not Enough Money!", Text("Panel_Tip/Tip"));
		Assert.Equal(0, PlayerPrefs.GetInt("prop2"));
		Do("click WatchBtn", "click WatchBtn");
		Assert.Equal(200, PlayerPrefs.GetInt("Money"));
		Do("click BuyBtn", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("prop2"));
		Assert.Equal("0", Text("BoostPanel/Coins"));
		Do("click CloseBtn", "wait 0.5");
		Assert.Null(GameObject.Find("BoostPanel"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayingMenuPausesResumesReplaysShopsAndQuits()
	{
		StartGame("start=1", "prop2=1");
		// Menu toggles the pause menu and its blend, switching between the Menu state with time
		// stopped and the Playing state.
		Do("wait 14", "click Menu");
		Assert.Equal(1, Get<UIPanel>("PauseMenu").alpha);
		Assert.NotNull(GameObject.Find("PlayingMenu/Blend"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(GameState.Menu, GameControl.gamestate);
		Do("click Menu");
		Assert.Equal(0, Get<UIPanel>("PauseMenu").alpha);
		Assert.Null(GameObject.Find("PlayingMenu/Blend"));
		Assert.Equal(GameState.Playing, GameControl.gamestate);
		Do("click Prop2", "wait 10");
		// Ten seconds after the Prop2 bolt, enemies are on screen again.
		Assert.NotEqual(0, GameObject.Find("EnemyList").transform.childCount);
		Do("click Menu", "click PauseMenu/Play");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("PlayingMenu/Blend"));
		WaitFor("Canvas/GameOverPanel", 25);
		Do("click StoreBtn", "click ShopQuit");
		Assert.Equal(1, Get<UIPanel>("PlayingMenu/CurrentScore").alpha);
		Assert.Equal(0, Get<UIPanel>("ShopMenu").alpha);
		Assert.Equal(1, Get<UIPanel>("GameOverMenu").alpha);
		Assert.Null(GameObject.Find("ShopKeeper"));
		Do("click Shop");
		Assert.Equal(1, Get<UIPanel>("ShopMenu").alpha);
		GameControl old = GameControl.Instance;
		Do("click ShopQuit", "click GameOverMenu/Replay", "wait 0.1");
		// Replay from the game-over menu makes a new GameControl, and Quit in the pause menu sets
		// Host.quit.
		Assert.NotSame(old, GameControl.Instance);
		Do("click Menu", "click PauseMenu/Quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void ShopBrowsesAndSellsItemsForEnoughMoney()
	{
		// Score=0 is saved so that items load. Starting with 2500 coins, the second item costs
		// 2000 and leaves 500; its pref becomes "true" and its index joins CanCreateItemIndex.
		StartGame("Score=0", "Money=2500");
		WaitFor("Canvas/GameOverPanel", 25);
		Do("click StoreBtn", "wait 1");
		Assert.Null(GameObject.Find("Canvas/GameOverPanel"));
		Assert.Equal("gui_icon_slowdown", Get<UISprite>("ShopMenu/Item").spriteName);
		Assert.Equal("shop_preview_slowdown_locked", Get<UISprite>("ShopMenu/PreView").spriteName);
		Assert.Equal("coint_font_5", Get<UISprite>("MoneyList/Digit0").spriteName);
		Assert.Null(GameObject.Find("MoneyList/Digit3"));
		Do("click Next", "wait 1");
		Assert.Equal("shop_vial_blue", Get<UISprite>("ShopMenu/ItemBg").spriteName);
		Assert.Equal("coint_font_2", Get<UISprite>("MoneyList/Digit0").spriteName);
		Assert.Equal("coint_font_0", Get<UISprite>("MoneyList/Digit3").spriteName);
		Do("click ShopQuit", "click Shop", "wait 1");
		Assert.Null(GameObject.Find("MoneyList/Digit3"));
		Do("click Next", "wait 1");
		Do("click ShopMenu/BuyBtn");
		Assert.Equal(500, GameControl.Money);
		Assert.Equal("true", PlayerPrefs.GetString("01"));
		Assert.Contains(1, GameControl.Instance.CanCreateItemIndex);
		Assert.Equal("spell_unlocked", Get<UISprite>("ShopMenu/BuyBtn").spriteName);
		string frame = Get<UISprite>("PreViewShow").spriteName;
		Do("wait 0.2");
		// The preview of an unlocked item animates, changing frame within 0.2 s.
		Assert.NotEqual(frame, Get<UISprite>("PreViewShow").spriteName);
		Do("click Next", "click ShopMenu/BuyBtn");
		// With 500 coins left, the third item is not bought: the money, its pref and the absent
		// preview stay as they were.
		Assert.Equal(500, GameControl.Money);
		Assert.Equal("", PlayerPrefs.GetString("02"));
		Assert.Null(GameObject.Find("PreViewShow"));
	}

	[Fact]
	public void AndroidManagerReachesAnActivityWithNoAdsAndNoBilling()
	{
		StartGame();
		AndroidManager.ShowIntersAds();
		AndroidManager.ShowMoreGamesAds();
		AndroidManager.ShowFirstScreenIntersAds();
		// With no activity, ad requests are only logged with their codes. The video-ready and
		// payment callbacks receive false before those calls return.
		Assert.Contains("ShowAds(, 2)", Log);
		Assert.Contains("ShowAds(, 6)", Log);
		bool? ready = null, paid = null;
		AndroidManager.VideoAdsIsReady(r => ready = r);
		AndroidManager.Payment("coins", r => paid = r);
		Assert.False(ready.Value);
		Assert.False(paid.Value);
		AndroidManager.ShowVideoAds(null);
		Assert.Equal("VIDEO IS NOT READY!", Text("Panel_Tip/Tip"));
	}

	[Fact]
	public void TipsShowThenGo()
	{
		StartGame();
		Panel_Tip.Tip("hello");
		Assert.Equal("hello", Text("Panel_Tip/Tip"));
		// A tip goes within 1.5 s. A jump tip shows a signed amount, yellow for a gain and red for
		// a loss, and removes itself within 1.6 s; after a replay, the new scene's JumpTip does
		// the same.
		Do("wait 1.5");
		Assert.Null(GameObject.Find("Panel_Tip"));
		Model_JumpTip jump = GameObject.Find("Canvas").transform.Find("JumpTip").GetComponent<Model_JumpTip>();
		jump.Jump(null, 5);
		Assert.Equal("+5", Text("JumpTip/Num"));
		Assert.Equal(Color.yellow, Get<UnityEngine.UI.Text>("JumpTip/Num").color);
		Do("wait 1.6");
		Assert.True(jump == null);
		Do("click PauseBtn", "click ReplayBtn", "wait 0.5");
		GameObject.Find("Canvas").transform.Find("JumpTip").GetComponent<Model_JumpTip>().Jump(null, -3);
		Assert.Equal("-3", Text("JumpTip/Num"));
		Assert.Equal(Color.red, Get<UnityEngine.UI.Text>("JumpTip/Num").color);
	}
}
