/*
 * Drives whole missions, the shop and the menus through Game's text commands and checks what the
 * player would see. The evidence is the drawn screen from show, the printed log, PlayerPrefs
 * values, statics such as PlayerHealth and DeathCounter, and the state of named scene objects.
 * Each test builds a new Game, which resets the game's statics. Many tests then load another level
 * within the same Game to check that a reload starts afresh. The Kill and AssertSpinsThenStops
 * helpers pack command sequences that several tests share.
 */
using UnityEngine;
using Xunit;

// One test for each thing the game offers, driven through the start's commands.
public class JobTests
{
	/// <summary>
	/// Aims at the named object, fires once and lets a second of game time pass; the kill-count
	/// tests call it once per soldier, so they rely on one shot from the starting gun being enough.
	/// </summary>
	static string[] Kill(string name)
	{
		return new[] { "aim " + name, "fire", "wait 1" };
	}

	// Still spinning after the given seconds, standing still a second after five, with time running.
	static void AssertSpinsThenStops(Game game, Transform blades, float seconds)
	{
		game.Run("wait " + seconds);
		Quaternion spin = blades.rotation;
		game.Run("wait 0.1");
		Assert.NotEqual(spin, blades.rotation);
		// The sample taken next always falls 6.1 s after the call began, whatever seconds is: for
		// 4.5 it is 4.5 + 0.1 + 1.5, and for 2.5 it is 2.5 + 0.1 + 3.5; the last check then spans
		// 6.1 s to 7.1 s.
		game.Run("wait " + (6 - seconds));
		spin = blades.rotation;
		game.Run("wait 1");
		Assert.Equal(spin, blades.rotation);
		// Time scale 1 shows that the blades stopped by themselves and not because the game was
		// paused.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BriefingShowsTheLevelHintThenStartsTheMission()
	{
		// The briefing after loading level 1 holds time at scale 0 until StartBtn is tapped, which
		// brings up the map camera and the pause button; level 13 shows an empty hint in hintstyle
		// instead.
		Game game = new Game("level 1");
		string screen = game.Run("show");
		Assert.Contains("label \"Hint\" DialogueStyle", screen);
		Assert.Contains("Clear the Entrance, There would be 4 Soldiers", screen);
		Assert.Contains("button StartBtn", screen);
		Assert.Equal(0, Time.timeScale);
		screen = game.Run("tap StartBtn", "show");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.Find("MapCamera").activeInHierarchy);
		Assert.Contains("button pausebtn", screen);
		Assert.Contains("label \"\" hintstyle", game.Run("level 13", "show"));
	}

	[Fact]
	public void HudShowsCashKillsHealthAndVest()
	{
		// With 300 cash and a vest, the HUD shows the cash and the kills against level 1's target
		// of 4. It also shows a full health bar 222 wide and a vest bar 186 wide. Setting Health
		// to 50 switches to the red bar, 50 wide, so the tested width follows the health value.
		Game game = new Game("prefs cash 300", "prefs vest 1", "level 1", "tap StartBtn");
		string screen = game.Run("show");
		Assert.Contains("label \"$ 300\"", screen);
		Assert.Contains("label \"  0/4\"", screen);
		Assert.Contains("texture HealthBar (771, 34, 222, 18)", screen);
		Assert.Contains("texture HealthBarBlue (807, 62, 186, 18)", screen);
		PlayerHealth.Health = 50;
		Assert.Contains("texture HealthBarRed (771, 34, 50, 18)", game.Run("show"));
	}

	[Fact]
	public void PauseMenuStopsTheGameAndResumesRestartsOrGoesHome()
	{
		Game game = new Game("level 1", "tap StartBtn");
		string screen = game.Run("tap pausebtn", "show");
		// Pausing shows the interstitial ad and the pause screen, stops time and silences the
		// battle noise; resuming restores both.
		Assert.Contains("Ad shown: ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID", screen);
		Assert.Contains("\"Game Paused\"", screen);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Game.Find("BattleNoise").audio.isPlaying);
		game.Run("tap ResumeBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.Find("BattleNoise").audio.isPlaying);
		Assert.Contains("\"Game Paused\"", game.Run("key escape", "show"));
		Assert.Contains("Loaded scene Mission", game.Run("tap RestartBtn"));
		// RestartBtn reloads the Mission scene, which opens on the briefing again, so StartBtn is
		// tapped before Escape pauses and HomeBtn goes to Menu.
		Assert.Contains("Loaded scene Menu", game.Run("tap StartBtn", "key escape", "tap HomeBtn"));
	}

	[Fact]
	public void MissionCompletePaysTheRewardAndUnlocksTheNextLevel()
	{
		Game game = new Game("prefs cash 100", "prefs vest 1", "level 1", "tap StartBtn");
		foreach (string s in new[] { "Soldier1", "Soldier2", "Soldier3", "Soldier4" })
			game.Run(Kill(s));
		// The wait of 4 s matches level 1's completion delay checked in RuleTests.
		string screen = game.Run("wait 4", "show");
		Assert.Contains("\"Mission Completed\"", screen);
		Assert.Contains("Heyzap interstitial shown", screen);
		// Expected cash is the 100 preset, plus level 1's reward of 100, plus 50 for each of the 4
		// kills: 400 in all. The vest is used up and PlayedLevels becomes 2, the next level.
		Assert.Equal(100 + 100 + 4 * 50, PlayerPrefs.GetInt("cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("vest"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayedLevels"));
		Assert.Contains("Loaded scene Levels", game.Run("tap NextBtn"));
	}

	[Fact]
	public void MissionFailsWhenHealthRunsOut()
	{
		Game game = new Game("prefs cash 100", "prefs vest 1", "level 1", "tap StartBtn");
		// The shot alerts the soldiers, and a minute of their fire takes health below zero.
		// Failing shows the interstitial ad, spends the vest and pays nothing, so cash stays at
		// 100.
		Assert.Contains("Ad shown: ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID", game.Run("fire", "wait 60"));
		Assert.True(PlayerHealth.Health < 0);
		Assert.Contains("\"Mission Failed\"", game.Run("show"));
		Assert.Equal(0, PlayerPrefs.GetInt("vest"));
		Assert.Equal(100, PlayerPrefs.GetInt("cash"));
		Assert.Contains("OpenURL market://details?id=", game.Run("tap MoreGamesBtn"));
	}

	[Fact]
	public void ShopBuysAndSelectsGunsAndTheVest()
	{
		// Trace: the shop opens on gun 1, and NextButton turns to gun 2, priced 500. Buying it
		// turns 1200 into 700, and selecting it sets the gun pref to 2.
		Game game = new Game("prefs cash 1200", "shop", "tap NextButton", "tap Buybtn");
		Assert.Equal(700, PlayerPrefs.GetInt("cash"));
		game.Run("tap Selectbtn");
		Assert.Equal(2, PlayerPrefs.GetInt("gun"));
		// The next page, gun 3 at 2000, costs more than the 700 left, so the purchase is refused
		// with a message that is gone 1.1 s later.
		Assert.Contains("\"Insufficient Cash\"", game.Run("tap NextButton", "tap Buybtn", "show"));
		Assert.Equal(700, PlayerPrefs.GetInt("cash"));
		Assert.DoesNotContain("Insufficient Cash", game.Run("wait 1.1", "show"));
		// Four more pages, gun 4, gun 5, gun 6 and then the vest, reach the vest priced 1000,
		// which spends all 1000; Backbtn and Escape both leave for Levels.
		game.Run("prefs cash 1000", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap Buybtn");
		Assert.Equal(1, PlayerPrefs.GetInt("vest"));
		Assert.Equal(0, PlayerPrefs.GetInt("cash"));
		Assert.Contains("Loaded scene Levels", game.Run("tap Backbtn"));
		Assert.Contains("Loaded scene Levels", game.Run("shop", "key escape"));
	}

	[Fact]
	public void PatrollingSoldiersWalkThenAttackAndDieToABulletOrAMissile()
	{
		// Starting the Soldier pref at 0 lets the test see it rise to 1 after one kill.
		Game game = new Game("prefs Soldier 0", "prefs vest 1", "level 1", "tap StartBtn");
		GameObject soldier = Game.Find("Soldier1");
		Vector3 start = soldier.transform.position;
		game.Run("wait 0.5");
		Assert.Equal("MG_Casual_walk", soldier.animation.playing);
		Assert.NotEqual(start, soldier.transform.position);
		// After the shot the soldier stops patrolling and shoots; with the vest on, its hits lower
		// VestHealth below 186 while Health stays at 222.
		game.Run("fire", "wait 10");
		Assert.Equal("MG_OneHand_shooting_staying", soldier.animation.playing);
		Assert.True(PlayerHealth.VestHealth < 186);
		Assert.Equal(222, PlayerHealth.Health);
		game.Run(Kill("Soldier1"));
		Assert.Equal("MG_Die_on_belt", soldier.animation.playing);
		Assert.False(soldier.collider.enabled);
		Assert.Equal(1, DeathCounter.DeadSoldier);
		Assert.Equal(1, PlayerPrefs.GetInt("Soldier"));
		// Level 1 is loaded again with gun 6, the launcher, and a missile kills Soldier2;
		// DeadSoldier reads 1, not 2, so the reload restarts the count.
		game.Run("prefs gun 6", "level 1", "tap StartBtn", "wait 1", "aim Soldier2", "fire", "wait 2");
		Assert.Equal("MG_Die_on_belt", Game.Find("Soldier2").animation.playing);
		Assert.Equal(1, DeathCounter.DeadSoldier);
	}

	[Fact]
	public void TerroristsRunToTheirPostShootAndDie()
	{
		// Level 8 is played without a vest: 6 s after the first shot the terrorist fires with
		// Nozzle1 showing and Health drops, and its death hides the nozzle.
		Game game = new Game("prefs vest 0", "level 8", "tap StartBtn", "fire", "wait 6");
		GameObject terrorist = Game.Find("Soldier1");
		Assert.Equal("Shot_Rifle", terrorist.animation.playing);
		Assert.True(Game.Find("Nozzle1").activeInHierarchy);
		Assert.True(PlayerHealth.Health < 222);
		game.Run(Kill("Soldier1"));
		Assert.Equal("Death", terrorist.animation.playing);
		Assert.False(Game.Find("Nozzle1").activeInHierarchy);
		Assert.Equal(1, DeathCounter.DeadSoldier);
	}

	[Fact]
	public void TowerSoldiersAttackFourSecondsAfterTheFirstShot()
	{
		// Level 3's guards react 4 s after the player's first shot: they are still idle at 3.9 s
		// and firing by 4.1 s.
		Game game = new Game("level 3", "tap StartBtn", "fire", "wait 3.9");
		GameObject guard = Game.Find("Soldier1");
		Assert.Equal("IDLE", guard.animation.playing);
		game.Run("wait 0.2");
		Assert.Equal("Fire_standing", guard.animation.playing);
		game.Run(Kill("Soldier1"));
		Assert.Equal("Daying_on_belt", guard.animation.playing);
		Assert.Equal(1, DeathCounter.DeadSoldier);
	}

	[Fact]
	public void ReinforcementsAppearAsSoldiersFall()
	{
		// Level 2 holds Soldier3 back through the first kill; the second kill brings in Soldier3
		// and Soldier4 together while Soldier5 stays hidden.
		Game game = new Game("level 2", "tap StartBtn", "wait 1");
		Assert.False(Game.Find("Soldier3").activeInHierarchy);
		game.Run(Kill("Soldier1"));
		Assert.False(Game.Find("Soldier3").activeInHierarchy);
		game.Run(Kill("Soldier2"));
		Assert.True(Game.Find("Soldier3").activeInHierarchy);
		Assert.True(Game.Find("Soldier4").activeInHierarchy);
		Assert.False(Game.Find("Soldier5").activeInHierarchy);
	}

	[Fact]
	public void TheThirdTowerKillShowsTheTransportHelicopter()
	{
		// On level 3 the third kill, not the second, starts the transport helicopter scene: the
		// pause button is no longer drawn, the helicopter climbs and AnimationCamera takes over.
		Game game = new Game("level 3", "tap StartBtn", "wait 1");
		game.Run(Kill("Soldier1"));
		game.Run(Kill("Soldier2"));
		Assert.False(Game.Find("TransportHeli").activeInHierarchy);
		game.Run(Kill("Soldier3"));
		GameObject heli = Game.Find("TransportHeli");
		Assert.True(heli.activeInHierarchy);
		float height = heli.transform.position.y;
		Assert.DoesNotContain("pausebtn", game.Run("show"));
		Assert.True(heli.transform.position.y > height);
		Assert.True(Game.Find("AnimationCamera").activeInHierarchy);
	}

	[Fact]
	public void EnemyChopperHoversFiresAndFallsToTheFourthHit()
	{
		// On level 7 the chopper's gun is still hidden 2 s in; by 7 s the chopper hovers within
		// 5.5 of HoverPoint and fires. Three bullet hits leave it flying. The fourth sets it on
		// fire, lets it fall under gravity and counts one kill. Its blades then spin for 4.5 s and
		// stop.
		Game game = new Game("prefs vest 1", "level 7", "tap StartBtn", "wait 2");
		Assert.False(Game.Find("HeliShoot").activeInHierarchy);
		game.Run("wait 5");
		GameObject chopper = Game.Find("Chopper");
		Assert.True(Vector3.Distance(chopper.transform.position, Game.Find("HoverPoint").transform.position) <= 5.5f);
		Assert.True(Game.Find("HeliShoot").activeInHierarchy);
		Assert.Equal("Fire_squat", Game.Find("Gunner").animation.playing);
		game.Run("aim Chopper", "fire", "wait 0.1", "fire", "wait 0.1", "fire", "wait 0.1");
		Assert.False(Game.Find("ChopperFire").activeInHierarchy);
		Assert.False(chopper.rigidbody.useGravity);
		game.Run("fire", "wait 0.1");
		Assert.True(Game.Find("ChopperFire").activeInHierarchy);
		Assert.True(chopper.rigidbody.useGravity);
		Assert.Equal(1, DeathCounter.DeadSoldier);
		AssertSpinsThenStops(game, Game.Find("ChopperBlades").transform, 4.5f);
	}

	[Fact]
	public void TankRollsOutThenFightsBackUntilFourMissilesDestroyIt()
	{
		// On level 5 the tank rolls out within 2 s after all 7 soldiers fall, and TankCamera faces
		// it to within about 8 degrees, which is what a dot product above 0.99 requires.
		Game game = new Game("prefs vest 1", "level 5", "tap StartBtn", "wait 1");
		for (int i = 1; i <= 7; i++)
			game.Run(Kill("Soldier" + i));
		Transform tank = Game.Find("Tank").transform, camera = Game.Find("TankCamera").transform;
		Vector3 start = tank.position;
		game.Run("wait 2");
		Assert.NotEqual(start, tank.position);
		Assert.True(Vector3.Dot(camera.forward, (tank.position - camera.position).normalized) > 0.99f);

		game.Run("prefs gun 6", "prefs vest 0", "level 6", "tap StartBtn", "aim Tank");
		Transform turret = Game.Find("Turret").transform;
		Quaternion aim = turret.rotation;
		// On level 6 three missiles make the turret turn but not fire: TankFiring is still off 2.4
		// s after the first missile and on by 4.0 s, and only then does Health fall.
		game.Run("fire", "wait 0.2", "fire", "wait 0.2", "fire", "wait 2");
		Assert.NotEqual(aim, turret.rotation);
		Assert.False(Game.Find("TankFiring").activeInHierarchy);
		Assert.False(Game.Find("TankFire").activeInHierarchy);
		game.Run("wait 1.6");
		Assert.True(Game.Find("TankFiring").activeInHierarchy);
		Assert.True(PlayerHealth.Health < 222);
		// The fourth missile sets the tank on fire, stops its firing and counts one kill.
		game.Run("fire", "wait 1");
		Assert.True(Game.Find("TankFire").activeInHierarchy);
		Assert.False(Game.Find("TankFiring").activeInHierarchy);
		Assert.Equal(1, DeathCounter.DeadSoldier);
	}

	[Fact]
	public void FighterHelicoptersDrainTheVestUntilAMissileDownsThem()
	{
		// Level 12's fighters drain the vest within 3.2 s while Health stays at 222. One missile
		// downs Fighter1 and counts a kill, and a second missile at the wreck adds none. Over the
		// 7.1 s the spin check takes, vest and health stay unchanged.
		Game game = new Game("prefs gun 6", "prefs vest 1", "level 12", "tap StartBtn", "wait 3.2");
		Assert.True(PlayerHealth.VestHealth < 186);
		Assert.Equal(222, PlayerHealth.Health);
		game.Run("aim Fighter1", "fire", "wait 1");
		GameObject fighter = Game.Find("Fighter1");
		Assert.True(fighter.rigidbody.useGravity);
		Assert.True(Game.Find("FighterFire1").activeInHierarchy);
		Assert.Equal(1, DeathCounter.DeadSoldier);
		game.Run("aim Fighter1", "fire", "wait 1");
		Assert.Equal(1, DeathCounter.DeadSoldier);
		float vest = PlayerHealth.VestHealth, health = PlayerHealth.Health;
		AssertSpinsThenStops(game, Game.Find("FighterBlades1").transform, 2.5f);
		Assert.Equal(vest, PlayerHealth.VestHealth);
		Assert.Equal(health, PlayerHealth.Health);
	}

	[Fact]
	public void AShotDamagesPushesAndLeavesABulletAndAFlash()
	{
		// A Health and a gravity-free Rigidbody added to Soldier1 let one shot show its damage (50
		// health left) and its push (a nonzero velocity). The shot also leaves the bullet and
		// muzzle flash it creates, named with the (Clone) suffix that Instantiate adds.
		Game game = new Game("level 1", "tap StartBtn", "wait 1");
		GameObject soldier = Game.Find("Soldier1");
		Health health = soldier.AddComponent<Health>();
		Rigidbody body = soldier.AddComponent<Rigidbody>();
		body.useGravity = false;
		string log = game.Run("aim Soldier1", "fire");
		Assert.Contains("Bullet has hit : Soldier1", log);
		Assert.Equal(50, health.health);
		Assert.True(body.velocity.magnitude > 0);
		Assert.NotNull(Game.Find("Bullet(Clone)"));
		Assert.NotNull(Game.Find("MuzzleFlash(Clone)"));
	}

	[Fact]
	public void SpawnerFillsUpToItsMaximum()
	{
		// Forty seconds into level 1 the spawner has made 5 Respawn-tagged objects, and the first
		// two stand at different spots.
		new Game("level 1", "tap StartBtn", "wait 40");
		GameObject[] crates = GameObject.FindGameObjectsWithTag("Respawn");
		Assert.Equal(5, crates.Length);
		Assert.NotEqual(crates[0].transform.position, crates[1].transform.position);
	}

	[Fact]
	public void SoundsStopWithTheMissionAndThePause()
	{
		// On level 6, pause and resume switch the battle noise. Four missiles destroy the tank,
		// stopping its sound and starting TankCamera's. Five seconds later the music and
		// TankCamera's sound have stopped too.
		Game game = new Game("prefs gun 6", "level 6", "tap StartBtn");
		Assert.True(Game.Find("BattleNoise").audio.isPlaying);
		Assert.DoesNotContain("sound playing", game.Run("tap pausebtn", "show BattleNoise"));
		Assert.Contains("sound playing", game.Run("tap ResumeBtn", "show BattleNoise"));
		Assert.True(Game.Find("Tank").audio.isPlaying);
		Assert.True(Game.Find("Music").audio.isPlaying);
		game.Run("aim Tank", "fire", "wait 0.2", "fire", "wait 0.2", "fire", "wait 0.2", "fire", "wait 1");
		Assert.False(Game.Find("Tank").audio.isPlaying);
		Assert.True(Game.Find("TankCamera").audio.isPlaying);
		game.Run("wait 5");
		Assert.False(Game.Find("Music").audio.isPlaying);
		Assert.False(Game.Find("TankCamera").audio.isPlaying);
	}

	[Fact]
	public void AdsShowTheBannerAtStartAndTheInterstitialOnPause()
	{
		// A Game with no commands lets the test capture the log of loading level 1, where the
		// interstitial is loaded and the banner shown; the interstitial itself appears only on
		// pause.
		Game game = new Game();
		string log = game.Run("level 1");
		Assert.Contains("HandleInterstitialLoaded event received.", log);
		Assert.Contains("Ad shown: ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID", log);
		Assert.Contains("Ad shown: ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID", game.Run("tap StartBtn", "tap pausebtn"));
	}
}
