/*
 * Drives the menu scene that every test starts on: the Play and start-menu buttons, the sound
 * toggle and its saved setting, ad requests, the opening logo, the option menu and the language
 * list.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PlayLoadsTheGameScene()
	{
		Do("click PlayBtn");
		Assert.NotNull(GameObject.Find("GameControl"));
		Assert.Null(GameObject.Find("Open_Panel"));
	}

	[Fact]
	public void SoundButtonMutesAndTheNextStartKeepsIt()
	{
		Do("click SoundBtn");
		Assert.Equal(0, Get<AudioSource>("SoundManager").volume);
		Assert.NotNull(GameObject.Find("SoundBtn/no"));
		Restart();
		// Muting saves music as 1, and the next start restores the mute from it; unmuting saves 0.
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, Get<AudioSource>("SoundManager").volume);
		Do("click SoundBtn");
		Assert.Equal(1, Get<AudioSource>("SoundManager").volume);
		Assert.Null(GameObject.Find("SoundBtn/no"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void MoreButtonsAskForTheMoreGamesAd()
	{
		Do("click MoreBtn");
		StartGame();
		Do("click PauseBtn", "click MoreBtn", "click BackBtn", "wait 0.5", "click Prop1", "click MoreBtn");
		// Split counts the logged ShowAds(, 5) calls: one from the menu, one from the pause panel
		// and one from the boost panel that Prop1 opens when it has no stock.
		Assert.Equal(3, Log.Split("currentActivity] ShowAds(, 5)").Length - 1);
	}

	[Fact]
	public void StartLogAnimatesThenTheMenuShowsAndStartPlays()
	{
		Do("wait 1");
		// After 1 s the logo frames have moved on while the start menu is still transparent; by 6
		// s the logo is gone and the menu is fully shown.
		Assert.NotEqual("start_00", Get<UISprite>("StartLog/Title").spriteName);
		Assert.NotEqual("start_05", Get<UISprite>("StartLog/Spark").spriteName);
		Assert.Equal(0, Get<UIWidget>("StartMenu").alpha);
		Do("wait 5");
		Assert.Null(GameObject.Find("StartLog"));
		Assert.Equal(1, Get<UIWidget>("StartMenu").alpha);
		Do("click Body");
		Assert.NotNull(GameObject.Find("GameControl"));
	}

	[Fact]
	public void OptionMenuPausesAndSwapsSpriteSets()
	{
		Do("wait 5.1", "click Option");
		// Option stops time and dims the mask to alpha 140/255; Audio and Music switch their
		// buttons to the _off sprite sets, and the Audio setting persists when the menu is
		// reopened.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(140f / 255f, Get<UISprite>("StartMenu/Mask").color.a);
		Do("click Audio", "click Music");
		Assert.Equal("audio_off", Get<UIButton>("Audio").normalSprite);
		Assert.Equal("music_off_press", Get<UIButton>("Music").pressedSprite);
		Do("click Audio", "click Option");
		Assert.Null(GameObject.Find("OptionMenu"));
		Assert.Equal(1, Time.timeScale);
		Do("click Option");
		Assert.Equal("audio_on", Get<UIButton>("Audio").normalSprite);
		Do("click Back");
		Assert.Null(GameObject.Find("OptionMenu"));
		Assert.Equal(0, Get<UISprite>("StartMenu/Mask").color.a);
	}

	[Fact]
	public void LanguagePopupListsLocalizationsLanguages()
	{
		Do("wait 0.1");
		// The items come from Localization in order, and choosing one sets Localization.language.
		Assert.Equal(new string[] { "English", "Chinese" }, Get<UIPopupList>("Language").items.ToArray());
		Do("click Language Chinese");
		Assert.Equal("Chinese", Localization.language);
	}
}
