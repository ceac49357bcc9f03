/*
 * Checks the numeric and ordering rules behind the missions and the shop by setting statics and
 * PlayerPrefs directly instead of playing. Covered are each level's kill target and completion
 * delay, how the reward and PlayedLevels change, when health counts as failure, and shop prices.
 * The tests also cover state carried between missions, reinforcement counts, patrol order, kill
 * counting for the chopper, weapon fire rates, and the camera and gun chosen. Complete fakes a won
 * fight, so a test can time only what follows once the target is met.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, related cases together.
public class RuleTests
{
	/// <summary>
	/// Setting DeadSoldier to KillEnemy meets the level's kill target at once, so only the
	/// completion delay decides when missioncomplete turns on.
	/// </summary>
	static void Complete(Game game, float seconds)
	{
		DeathCounter.DeadSoldier = DeathCounter.KillEnemy;
		game.Run("wait " + seconds);
	}

	[Fact]
	public void EachLevelHasItsKillTargetAndWait()
	{
		// Kill targets for levels 1 to 12 in order; level 13 is checked separately, with a target
		// of 2.
		int[] targets = { 4, 10, 3, 1, 7, 1, 2, 4, 4, 6, 1, 2 };
		Game game = new Game();
		for (int level = 1; level <= 12; level++)
		{
			game.Run("level " + level);
			Assert.Equal(targets[level - 1], DeathCounter.KillEnemy);
		}
		game.Run("level 13");
		Assert.Equal(2, DeathCounter.KillEnemy);
		// Each pair is a level and its completion delay in seconds. missioncomplete must still be
		// off 0.2 s before the delay and on 0.2 s after it; for example, level 3 is off at 9.8 s
		// and on by 10.2 s.
		foreach (int[] wait in new[] { new[] { 1, 4 }, new[] { 3, 10 }, new[] { 5, 20 }, new[] { 10, 5 } })
		{
			game.Run("level " + wait[0], "tap StartBtn");
			Complete(game, wait[1] - 0.2f);
			Assert.False(GUI_Controller.missioncomplete);
			game.Run("wait 0.4");
			Assert.True(GUI_Controller.missioncomplete);
		}
		game.Run("level 5", "tap StartBtn");
		// One kill beyond the target still completes level 5 within 20.2 s and sets TankActivate.
		DeathCounter.DeadSoldier = DeathCounter.KillEnemy + 1;
		game.Run("wait 20.2");
		Assert.True(LvlFiveEnemy.TankActivate);
		Assert.True(GUI_Controller.missioncomplete);
	}

	[Fact]
	public void RewardIsPaidOnceAndPlayedLevelsOnlyRises()
	{
		// Level 3 starts with 50 cash and PlayedLevels at 9. The 50 plus a 300 reward plus 150 for
		// 3 kills at 50 gives 500, still 500 a second later. PlayedLevels stays 9 because
		// completing level 3 would only give 4.
		Game game = new Game("prefs cash 50", "prefs PlayedLevels 9", "level 3", "tap StartBtn");
		Complete(game, 10.5f);
		Assert.Equal(50 + 300 + 150, PlayerPrefs.GetInt("cash"));
		game.Run("wait 1");
		Assert.Equal(500, PlayerPrefs.GetInt("cash"));
		Assert.Equal(9, PlayerPrefs.GetInt("PlayedLevels"));
		// From 0, loading level 2 raises PlayedLevels to 2, and completing it raises it to 3.
		game.Run("prefs PlayedLevels 0", "level 2");
		Assert.Equal(2, PlayerPrefs.GetInt("PlayedLevels"));
		game.Run("tap StartBtn");
		Complete(game, 4.5f);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayedLevels"));
	}

	[Fact]
	public void OnlyHealthBelowZeroFailsAndAFailureIsNeverCompleted()
	{
		Game game = new Game("level 1", "tap StartBtn");
		// Health of exactly 0 is not a failure, but -0.01 is. After the target is met, Health at
		// -1 before level 1's 4 s delay runs out gives failure and no completion screen.
		PlayerHealth.Health = 0;
		game.Run("wait 0.1");
		Assert.False(GUI_Controller.missionfailed);
		PlayerHealth.Health = -0.01f;
		game.Run("wait 0.1");
		Assert.True(GUI_Controller.missionfailed);
		game.Run("level 1", "tap StartBtn");
		Complete(game, 1);
		PlayerHealth.Health = -1;
		string screen = game.Run("wait 5", "show");
		Assert.Contains("\"Mission Failed\"", screen);
		Assert.DoesNotContain("Mission Completed", screen);
		Assert.False(GUI_Controller.missioncomplete);
	}

	[Fact]
	public void ShopPricesAreCheckedBeforePaying()
	{
		int[] prices = { 500, 2000, 3000, 4000, 6000, 1000 };
		string[] owned = { "gun2unlocked", "gun3unlocked", "gun4unlocked", "gun5unlocked", "gun6unlocked", "vestunlock" };
		// Selecting on the first page sets gun 1. Each pass turns one page and first tries to buy
		// at the price minus one, which changes neither cash nor the owned flag. It then buys at
		// the exact price, which leaves 0 cash and sets the flag; for example, gun 2 fails at 499
		// and succeeds at 500.
		Game game = new Game("shop", "tap Selectbtn");
		Assert.Equal(1, PlayerPrefs.GetInt("gun"));
		for (int page = 0; page < prices.Length; page++)
		{
			game.Run("tap NextButton", "prefs cash " + (prices[page] - 1), "tap Buybtn");
			Assert.Equal(prices[page] - 1, PlayerPrefs.GetInt("cash"));
			Assert.Equal(0, PlayerPrefs.GetInt(owned[page]));
			game.Run("prefs cash " + prices[page], "tap Buybtn");
			Assert.Equal(0, PlayerPrefs.GetInt("cash"));
			Assert.Equal(1, PlayerPrefs.GetInt(owned[page]));
		}
	}

	[Fact]
	public void TankFlagsStartClearInEachMission()
	{
		// Firing at the tank on level 6 and then loading level 5 must not leave TankFiring on or
		// health reduced. Likewise, completing level 5, which activates its tank, must not have
		// moved level 6's tank from (20, 0, 50) 3 s in.
		Game game = new Game("level 6", "tap StartBtn", "fire", "wait 5", "level 5", "tap StartBtn", "wait 3");
		Assert.False(Game.Find("TankFiring").activeInHierarchy);
		Assert.Equal(222, PlayerHealth.Health);
		Complete(game, 21);
		game.Run("level 6", "tap StartBtn", "wait 3");
		Assert.Equal(new Vector3(20, 0, 50), Game.Find("Tank").transform.position);
	}

	[Fact]
	public void ReinforcementsFollowTheSoldierCount()
	{
		Game game = new Game("level 2", "tap StartBtn");
		string[][] pairs = { new[] { "Soldier5", "Soldier6" }, new[] { "Soldier7", "Soldier8" }, new[] { "Soldier9", "Soldier10" } };
		for (int i = 0; i < pairs.Length; i++)
		{
			// With the Soldier count at 4, 6 or 8 the next pair stays hidden; at 5, 7 or 9 both
			// soldiers of that pair appear, from Soldier5 and Soldier6 up to Soldier9 and
			// Soldier10.
			game.Run("prefs Soldier " + (4 + 2 * i));
			Assert.False(Game.Find(pairs[i][0]).activeInHierarchy);
			game.Run("prefs Soldier " + (5 + 2 * i));
			Assert.True(Game.Find(pairs[i][0]).activeInHierarchy);
			Assert.True(Game.Find(pairs[i][1]).activeInHierarchy);
		}
	}

	[Fact]
	public void PatrolLoopsOverTheWaypointsAndTheFirstShotCountsOnlyInTheMission()
	{
		// A shot during the briefing does not set firestatus; a shot after StartBtn does.
		Game game = new Game("level 1", "fire");
		Assert.False(FPSInputController.firestatus);
		Petrolling_Soldier soldier = Game.Find("Soldier1").GetComponent<Petrolling_Soldier>();
		string legs = "";
		game.Run("tap StartBtn");
		// Sampling the waypoint index every 0.5 s for 25 s and noting each change gives the visit
		// order; after waypoint 4 the soldier goes back to 1, not 0.
		for (int step = 0; step < 50; step++)
		{
			game.Run("wait 0.5");
			if (!legs.EndsWith(soldier.number.ToString()))
				legs += soldier.number;
		}
		Assert.True(legs.StartsWith("012341"), legs);
		game.Run("fire");
		Assert.True(FPSInputController.firestatus);
	}

	[Fact]
	public void TheChopperCountsOnceWhetherAMissileOrBulletsDownIt()
	{
		// On level 4 one missile after 7 s blows up the chopper, stops the pilot's fire and kills
		// the gunner. The count stays 1 when bullets and another missile follow. It also stays 1
		// when four bullet hits bring the chopper down first and a missile follows.
		Game game = new Game("prefs gun 6", "level 4", "tap StartBtn", "wait 7", "aim Chopper", "fire", "wait 2");
		Assert.True(Heli_Hit.HeliExplode);
		Assert.True(Game.Find("ChopperFire").activeInHierarchy);
		Assert.False(HeliMove.PioletFire);
		Assert.Equal("Daying_squat", Game.Find("Gunner").animation.playing);
		game.Run("scroll -1");
		for (int i = 0; i < 4; i++)
			game.Run("aim Chopper", "fire", "wait 0.1");
		game.Run("wait 0.5", "scroll 1", "aim Chopper", "fire", "wait 1.5");
		Assert.Equal(1, DeathCounter.DeadSoldier);
		game.Run("prefs gun 1", "level 4", "tap StartBtn", "wait 7");
		for (int i = 0; i < 4; i++)
			game.Run("aim Chopper", "fire", "wait 0.1");
		game.Run("scroll 1", "aim Chopper", "fire", "wait 2");
		Assert.Equal(1, DeathCounter.DeadSoldier);
	}

	[Fact]
	public void WeaponsKeepTheirFireRateSpreadAndShotgunRays()
	{
		// Two shots in the same frame give one hit, and after 0.1 s a third shot hits. Holding the
		// button through Engine.mouse for 0.5 s, the rifle fires more than 5 times and its spread
		// reaches errorLimit, falling back to 0 within 0.1 s of release. One shotgun shot casts 10
		// rays.
		Game game = new Game("level 1", "tap StartBtn", "wait 1", "aim Soldier3");
		Assert.Single(Regex.Matches(game.Run("fire", "fire"), "Bullet has hit"));
		Assert.Single(Regex.Matches(game.Run("wait 0.1", "fire"), "Bullet has hit"));
		GameObject[] guns = Game.Find("Player").GetComponent<WeaponController>().weapons;
		Weapon rifle = guns[1].GetComponent<Weapon>(), shotgun = guns[2].GetComponent<Weapon>();
		rifle.weaponType = Weapon.WeaponType.Rifle;
		shotgun.weaponType = Weapon.WeaponType.Shotgun;
		game.Run("scroll -1", "aim Soldier4");
		Engine.mouse[0] = true;
		Assert.True(Regex.Matches(game.Run("wait 0.5"), "Bullet has hit").Count > 5);
		Assert.Equal(rifle.errorLimit, rifle.disperse);
		Engine.mouse[0] = false;
		game.Run("wait 0.1");
		Assert.Equal(0, rifle.disperse);
		Assert.Equal(10, Regex.Matches(game.Run("scroll -1", "aim Soldier1", "fire"), "Bullet has hit").Count);
	}

	[Fact]
	public void ZoomScrollAndTheShopsGunChooseTheView()
	{
		// Gun pref 2 shows weapons[1] alone, and zooming sets the field of view to 40 and back to
		// 60. Gun pref 0 still gives a gun, the M24.
		Game game = new Game("prefs gun 2", "level 1", "tap StartBtn");
		GameObject[] guns = Game.Find("Player").GetComponent<WeaponController>().weapons;
		Assert.Equal(new[] { false, true, false, false, false, false }, System.Array.ConvertAll(guns, g => g.activeInHierarchy));
		game.Run("zoom on");
		Assert.Equal(40, Camera.main.fieldOfView);
		game.Run("zoom off");
		Assert.Equal(60, Camera.main.fieldOfView);
		game.Run("scroll 1", "scroll 1");
		Assert.True(guns[5].activeInHierarchy);
		game.Run("scroll -1");
		Assert.True(guns[0].activeInHierarchy);
		Assert.False(guns[5].activeInHierarchy);
		game.Run("prefs gun 0", "level 1");
		Assert.True(Game.Find("M24").activeInHierarchy);
	}

	[Fact]
	public void RocketLockIsDroppedForATargetBehind()
	{
		// Turning the player, the head and the launcher half round puts Soldier1 behind them, and
		// the lock texture is then no longer drawn.
		Game game = new Game("prefs gun 6", "level 1", "tap StartBtn", "aim Soldier1");
		Assert.Contains("texture lockedTexture", game.Run("show"));
		Quaternion back = Quaternion.Euler(0, 180, 0);
		foreach (string name in new[] { "Player", "Head", "Rocket Launcher" })
			Game.Find(name).transform.rotation = back;
		Assert.DoesNotContain("lockedTexture", game.Run("show", "show"));
	}
}
