using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyDeadTests {
	GameManager gm;
	EnemyDead enemy;
	GameObject player;

	public EnemyDeadTests ()
	{
		PlayerPrefs.DeleteAll();
		Object.scene.Clear();
		gm = new GameObject("GameManager").AddComponent<GameManager>();
		player = new GameObject("Player");
		player.AddComponent<PlayerManager>();
		enemy = new GameObject("Enemy").AddComponent<EnemyDead>();
	}

	[Fact]
	public void PlayerKillAddsScoreAndBestScoreAndEnemyDies ()
	{
		PlayerPrefs.SetInt("BestScore", 400);
		enemy.OnDead(player);
		Assert.Equal(250, gm.score);
		Assert.Equal(400, PlayerPrefs.GetInt("BestScore"));
		new GameObject("Enemy2").AddComponent<EnemyDead>().OnDead(player);
		Assert.Equal(500, PlayerPrefs.GetInt("BestScore"));
		Assert.False(enemy.gameObject);
	}

	[Fact]
	public void OtherNullOrDestroyedKillerAddsNothingButEnemyDies ()
	{
		Object.Destroy(player);
		foreach (GameObject killer in new[] { new GameObject("Rock"), null, player }) {
			EnemyDead e = new GameObject("Enemy").AddComponent<EnemyDead>();
			e.OnDead(killer);
			Assert.False(e.gameObject);
		}
		Assert.Equal(0, gm.score);
	}
}
