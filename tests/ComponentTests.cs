/*
 * Checks single components in a running game scene: each test starts a game through the Play
 * helpers and advances simulated time with wait commands. It covers the wizard's sprite frames and
 * position while strokes are drawn, the sky's clouds and the bird, and effect prefabs that remove
 * themselves.
 */
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using Xunit;

public class ComponentTests : Play
{
	[Fact]
	public void WizardCastsOnTheStrokeAndMovesWithinItsBounds()
	{
		StartGame();
		Get<WizardMoveControl>("Wizard").CastMoveSpeed = 480;
		Do("wait 1");
		Host.Press(360, 640);
		Do("wait 0.2");
		// Frames 12 to 15 show while the pointer is held, 8 to 11 just after release, and 4 to 7
		// once the wizard has settled. InRange compares the names as strings, which orders them
		// correctly because every number has two digits.
		Assert.InRange(Get<UISprite>("Wizard/Body").spriteName, "wizard_12", "wizard_15");
		Host.Release();
		Do("wait 0.1");
		Assert.InRange(Get<UISprite>("Wizard/Body").spriteName, "wizard_08", "wizard_11");
		Do("wait 1");
		Assert.InRange(Get<UISprite>("Wizard/Body").spriteName, "wizard_04", "wizard_07");
		// After the first stroke the wizard rests 100 units left or right of the centre, and six
		// more strokes must still leave it within 250 of it.
		Assert.Equal(100, Mathf.Abs(GameObject.Find("Wizard").transform.localPosition.x));
		for (int i = 0; i < 6; i++)
			Do("draw 300,300 400,300", "wait 1");
		Assert.InRange(GameObject.Find("Wizard").transform.localPosition.x, -250, 250);
	}

	[Fact]
	public void CloudsScrollSpawnTheirFollowerAndGoAndTheBirdDrifts()
	{
		StartGame();
		GameObject cloud = GameObject.Find("Sky/Cloud");
		Do("wait 15");
		Assert.Equal(2, GameObject.Find("Sky").transform.childCount);
		Do("wait 20");
		Assert.True(cloud == null);
		Assert.True(GameObject.Find("Bird").transform.position.x < 0.8f - 6.9f);
	}

	[Fact]
	public void SmallComponents()
	{
		StartGame();
		ActRotatorExample rotator = new GameObject("Rotator").AddComponent<ActRotatorExample>();
		EnemyControl enemy = Get<EnemyCreateControl>("EnemyCreator").NormalEnemys[0].GetComponent<EnemyControl>();
		GameObject blast = Object.Instantiate(enemy.exploedprefab);
		GameObject coin = Object.Instantiate(enemy.MoneyPrefab);
		GameObject part = Object.Instantiate(enemy.EnemyParticle, new Vector3(0, -1, 0), Quaternion.identity);
		Do("wait 0.9");
		// 4.5 degrees after 0.9 s means the rotator turns 5 degrees per second about y; the last
		// argument compares to 2 decimal places.
		Assert.Equal(4.5f, rotator.transform.rotation.eulerAngles.y, 2);
		Assert.False(blast == null || coin == null || part == null);
		Do("wait 2");
		// All three effects have removed themselves by 2.9 s, and entering the game scene still
		// leaves exactly one SoundManager.
		Assert.True(blast == null && coin == null && part == null);
		Assert.Equal(1, Count("SoundManager"));
	}
}
