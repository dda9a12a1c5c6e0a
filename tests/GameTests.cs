/*
 * Plays whole rounds of the game scene through the Play helpers. Strokes from the gesture file are
 * drawn and simulated seconds are waited; then the scene, PlayerPrefs, the static GameControl
 * fields and the log are checked. A test passes saved values to StartGame to skip the tutorial
 * (start=1), to preset failures, money or a best score, or to own items (keys such as 00 and 02).
 * Balloons(null) lists the gesture of every balloon on screen, and Count counts active objects by
 * name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void FirstRunTutorialEndsOnceBothEnemiesAreCleared()
	{
		StartGame();
		// By 4 s the tutorial's first enemy and its Horizline hint are up; the Vertline enemy
		// follows only after the first is popped.
		Do("wait 4");
		Assert.NotNull(GameObject.Find("Canvas/HorizlineMove"));
		Assert.Equal(new string[] { "Horizline" }, Balloons(null));
		Draw("Horizline");
		Do("wait 7");
		Assert.NotNull(GameObject.Find("Canvas/VertlineMove"));
		Assert.Equal(new string[] { "Vertline" }, Balloons(null));
		Draw("Vertline");
		// The tip appears once both enemies are gone, and start is saved as 1, which later games
		// read to skip the tutorial.
		Assert.NotNull(WaitFor("Canvas/TipText", 12));
		Assert.Equal(1, PlayerPrefs.GetInt("start"));
	}

	[Fact]
	public void TutorialDoesNotEndWhileAnEnemyIsLeft()
	{
		StartGame();
		Do("wait 4");
		Draw("Horizline");
		Do("wait 16");
		Assert.Equal(0, PlayerPrefs.GetInt("start"));
		Assert.Null(GameObject.Find("Canvas/TipText"));
	}

	[Fact]
	public void GesturePopsItsBalloonAndTheEnemyFallsAndGoes()
	{
		StartGame();
		Do("wait 4");
		// Slash matches no balloon, so nothing pops and the Horizline balloon stays.
		Draw("Slash");
		Do("wait 1");
		Assert.Equal(new string[] { "Horizline" }, Balloons(null));
		Draw("Horizline");
		Assert.NotNull(WaitFor("Explosion(Clone)", 4));
		Assert.Empty(Balloons(null));
		// One popped enemy gives score 1 and money 4, and spawns four coin and four particle
		// objects along with the explosion.
		Assert.Equal(1, GameControl.score);
		Assert.Equal(4, GameControl.Money);
		Assert.Equal(4, Count("Coin(Clone)"));
		Assert.Equal(4, Count("Particle(Clone)"));
		Do("wait 0.1");
		// The HUD texts show the new values only after a further 0.1 s.
		Assert.Equal("4", Text("Canvas/Coins"));
		Assert.Equal("1", Text("Canvas/ScoreBoard/Score"));
	}

	[Fact]
	public void DotsOfStrokesDrawnBackToBackAllGo()
	{
		StartGame("start=1");
		Draw("Circle");
		Draw("Horizline");
		Draw("Vertline");
		// LinePos holds the dots of drawn strokes; 0.2 s after the last stroke every one of them
		// must be gone.
		Assert.NotEqual(0, GameObject.Find("LinePos").transform.childCount);
		Do("wait 0.2");
		Draw("Circle");
		Do("wait 0.2");
		Assert.Equal(0, GameObject.Find("LinePos").transform.childCount);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void LandedEnemyEndsTheGameAndEveryThirdFailureShowsAnAd()
	{
		// FailTimes=2 makes this landing the third failure (2 + 1), which shows the interstitial
		// ad. With no strokes drawn, an enemy lands within 25 s.
		StartGame("FailTimes=2");
		Assert.NotNull(WaitFor("Canvas/GameOverPanel", 25));
		Assert.Equal(GameState.GameOver, GameControl.gamestate);
		Assert.Equal("CURRENT:\n0", Text("GameOverPanel/CurrentScore"));
		Assert.Equal("BEST:\n<color=#ffc329>0</color>", Text("GameOverPanel/BestScore"));
		Assert.True(PlayerPrefs.HasKey("Score"));
		Assert.Contains("ShowIntersAds", Log);
		Assert.DoesNotContain("ShowVideoAds", Log);
	}

	[Fact]
	public void SixthFailureAsksForTheVideoInstead()
	{
		// FailTimes=5 makes this the sixth failure, where the video ad is requested instead; no
		// video is ready, so the tip text shows.
		StartGame("FailTimes=5");
		WaitFor("Canvas/GameOverPanel", 25);
		Assert.Contains("ShowVideoAds", Log);
		Assert.DoesNotContain("ShowIntersAds", Log);
		Assert.Equal("VIDEO IS NOT READY!", Text("Panel_Tip/Tip"));
	}

	[Fact]
	public void BestScoreIsSavedOnlyWhenBeaten()
	{
		StartGame();
		Do("wait 4");
		Draw("Horizline");
		WaitFor("Canvas/GameOverPanel", 25);
		// The first game scores 1 and saves it together with its 4 coins; the replay scores 0, so
		// the best score shown and saved stays 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Assert.Equal(4, PlayerPrefs.GetInt("Money"));
		Do("click ReplayBtn", "wait 0.5");
		WaitFor("Canvas/GameOverPanel", 25);
		Assert.Equal("BEST:\n<color=#ffc329>1</color>", Text("GameOverPanel/BestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void ReplayReloadsTheGame()
	{
		StartGame();
		WaitFor("Canvas/GameOverPanel", 25);
		GameControl old = GameControl.Instance;
		Do("click ReplayBtn", "wait 0.5");
		Assert.Null(GameObject.Find("Canvas/GameOverPanel"));
		// Replay reloads the scene, giving a new GameControl, the Playing state and score 0; when
		// started from the pause panel it also restores timeScale 1.
		Assert.NotSame(old, GameControl.Instance);
		Assert.Equal(GameState.Playing, GameControl.gamestate);
		Assert.Equal(0, GameControl.score);
		old = GameControl.Instance;
		Do("click PauseBtn", "click ReplayBtn", "wait 0.5");
		Assert.NotSame(old, GameControl.Instance);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PropsSpendStockOrOpenTheBoostPanel()
	{
		StartGame("start=1", "prop1=1", "prop2=1");
		// With one of each prop in stock, Prop1 halves timeScale for about 6 s and uses up its
		// stock. Prop2 clears every balloon, and once its stock is spent another click opens the
		// boost panel and stops time.
		Do("wait 2", "click Prop1");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("prop1"));
		Do("wait 6.1");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEmpty(Balloons(null));
		Do("click Prop2", "wait 1");
		Assert.Empty(Balloons(null));
		Do("click Prop2");
		Assert.NotNull(GameObject.Find("BoostPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("number"));
	}

	[Fact]
	public void ItemChestBreaksOnItsIconsGestureOrOnThunder()
	{
		StartGame("start=1");
		GameControl.score = 21;
		GameObject chest = WaitFor("ItemChest(Clone)", 20);
		string icon = chest.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite.name;
		// The gesture is the icon's name from character 15 on, with its first letter upper-cased.
		Draw(char.ToUpper(icon[15]) + icon.Substring(16));
		Do("wait 0.1");
		Assert.Equal(22, GameControl.score);
		Assert.Equal(20, GameControl.Money);
		Assert.Equal(8, Count("Coin(Clone)"));
		Assert.Equal(3, Count("Particle(Clone)"));
		chest = Object.Instantiate(Get<EnemyCreateControl>("EnemyCreator").ItemChest, new Vector3(-0.85f, 0.6f, 0), Quaternion.identity);
		chest.GetComponent<ItemChestControl>().InitValues(0);
		Do("wait 0.1");
		int score = GameControl.score;
		// Drawing 01 near a chest placed by hand adds to the score only after a delay of between
		// 0.4 and 0.7 s.
		Draw("01");
		Do("wait 0.4");
		Assert.Equal(score, GameControl.score);
		Do("wait 0.3");
		Assert.Equal(score + 1, GameControl.score);
	}

	[Fact]
	public void PotionPopsFiveTimesThenGoes()
	{
		// Score=0 is saved so that the owned item 00 loads. The potion's balloon shows five
		// different gestures, one per pop, and the potion is gone after the fifth.
		StartGame("start=1", "Score=0", "00=true");
		GameControl.score = 21;
		GameObject potion = WaitFor("Potion(Clone)", 20);
		SpriteRenderer balloon = potion.transform.Find("Balloon").GetComponent<SpriteRenderer>();
		List<string> shown = new List<string>();
		for (int i = 0; i < 5; i++)
		{
			shown.Add(balloon.sprite.name);
			Draw(balloon.sprite.name);
			Do("wait 1.2");
		}
		Assert.Equal(5, new HashSet<string>(shown).Count);
		Assert.True(potion == null);
	}

	[Fact]
	public void PotionPathIsReversedForSide1AndItsEndRemovesIt()
	{
		StartGame();
		GameObject potion = Object.Instantiate(Get<EnemyCreateControl>("EnemyCreator").Potion);
		potion.GetComponent<PotionControl>().InitValue(1);
		string last = potion.transform.Find("Balloon").GetComponent<SpriteRenderer>().sprite.name;
		// Side 1 reverses the path, so the potion starts at (0.8, 0.5) and is near x = 0 after 10
		// s. It is removed by 20.1 s, and drawing its last gesture afterwards logs no exception.
		Assert.Equal(new Vector3(0.8f, 0.5f, 0), potion.GetComponent<PotionControl>().paths[0]);
		Do("wait 10");
		Assert.Equal(0, potion.transform.position.x, 2);
		Do("wait 10.1");
		Assert.True(potion == null);
		Draw(last);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void BubbleShowsAnOwnedItemAndItsGestureUsesIt()
	{
		StartGame("start=1", "Score=0", "00=true");
		GameControl.score = 1;
		GameObject bubble = WaitFor("Bubble(Clone)", 6);
		// At score 1 the bubble shows the owned item 00. Drawing 00 slows time to 0.5 and removes
		// the bubble, and no new bubble appears in the next 6 s.
		Assert.Equal("00", bubble.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite.name);
		Draw("00");
		Assert.Equal(0.5f, Time.timeScale);
		Do("wait 0.1");
		Assert.True(bubble == null);
		Do("wait 6");
		Assert.Equal(0, Count("Bubble(Clone)"));
	}

	[Fact]
	public void OwnedItemsLoadOnlyOnceABestScoreIsSaved()
	{
		StartGame("00=true");
		// Owned items are not loaded while no best score is saved. After Restart the same item
		// loads once Score=3 is saved, and 3 also becomes BestScore.
		Assert.Empty(GameControl.Instance.CanCreateItemIndex);
		Assert.False(GameControl.Instance.m_shop.Owned[0]);
		Restart();
		StartGame("00=true", "Score=3");
		Assert.Equal(new int[] { 0 }, GameControl.Instance.CanCreateItemIndex);
		Assert.True(GameControl.Instance.m_shop.Owned[0]);
		Assert.Equal(3, GameControl.BestScore);
	}

	[Fact]
	public void ExtraLifeBurnsTheNextLandingEnemyAndTheWallFollows()
	{
		StartGame("start=1", "Score=0", "02=true");
		GameControl.score = 41;
		Do("wait 5");
		Draw("Vertline");
		Draw("Slash");
		Draw("02");
		// Drawing 02 sets Burned, and the FireWall rises to -450.
		Assert.True(GameControl.Instance.Burned);
		Do("wait 0.6");
		Assert.Equal(-450, GameObject.Find("FireWall").transform.position.y);
		GameObject first = GameObject.Find("BigEnemy(Clone)");
		Assert.Equal(2, Balloons(first).Count);
		// Waits up to 300 × 0.1 = 30 s for a landing enemy to use up the burn. The game keeps
		// playing, that enemy is gone and the wall drops back to -700.
		for (int i = 0; i < 300 && GameControl.Instance.Burned; i++)
			Do("wait 0.1");
		Assert.Equal(GameState.Playing, GameControl.gamestate);
		Assert.True(first == null);
		Do("wait 0.6");
		Assert.Equal(-700, GameObject.Find("FireWall").transform.position.y);
	}

	[Fact]
	public void AtMostOneDarkAndOneBigEnemyWithTheirBalloons()
	{
		StartGame("start=1");
		GameControl.score = 21;
		Do("wait 12");
		// At score 21, twelve seconds bring one dark enemy with a single balloon from three
		// gestures, and one big enemy with three distinct balloons, none of them Check.
		Assert.Equal(1, Count("DarkEnemy(Clone)"));
		Assert.Equal(1, Count("BigEnemy(Clone)"));
		List<string> dark = Balloons(GameObject.Find("DarkEnemy(Clone)"));
		Assert.Single(dark);
		Assert.Contains(dark[0], new string[] { "Backslash", "Caret", "Check" });
		List<string> big = Balloons(GameObject.Find("BigEnemy(Clone)"));
		Assert.Equal(3, new HashSet<string>(big).Count);
		Assert.DoesNotContain("Check", big);
	}

	[Fact]
	public void NormalEnemysBalloonsDependOnTheScore()
	{
		StartGame("start=1");
		Do("wait 12");
		// At score 0 only Horizline and Vertline balloons appear, at score 7 Circle and Slash join
		// them, and the counts show that each normal enemy carries one balloon.
		Assert.Subset(new HashSet<string> { "Horizline", "Vertline" }, new HashSet<string>(Balloons(null)));
		Restart();
		StartGame("start=1");
		GameControl.score = 7;
		Do("wait 12");
		Assert.Subset(new HashSet<string> { "Circle", "Horizline", "Slash", "Vertline" }, new HashSet<string>(Balloons(null)));
		Assert.Equal(Count("Balloon(Clone)"), Count("Enemy0(Clone)") + Count("Enemy1(Clone)") + Count("Enemy2(Clone)"));
	}
}
