/*
 * Checks game rules by calling the game's objects directly, with no screens involved. The Mode
 * helper starts a classic game and feeds it each round's brains. Other tests cover the spawner's
 * budget and cap, how often ads show, and achievement thresholds. They also cover the ranges of
 * achievement and leaderboard ids and how unlocked achievements are counted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using CyraRix;
using HHZ;
using Xunit;
using Id = HHZSocialManager.AchievementId;

public class RulesTests : GameTest
{
	/// <summary>
	/// Each round's brains are set between InitRound and ProcessEndOfRound, for seats 1 up to the
	/// array's length. The mode is returned so a caller can play more rounds on it.
	/// </summary>
	static GameMode Mode(params int[][] brainsEachRound)
	{
		HHZGameManager.instance.InitForClassic();
		GameMode mode = HHZGameManager.instance.gameMode;
		foreach (int[] brains in brainsEachRound)
		{
			mode.InitRound();
			for (int i = 0; i < brains.Length; ++i)
				Seat(i + 1).roundStats[GameMode.Stat.BRAINS_EATEN] = brains[i];
			mode.ProcessEndOfRound();
		}
		return mode;
	}

	[Fact]
	public void EveryTopScorerWinsTheRoundAndCarriesTheFlag()
	{
		// In round 1, seats 2 and 3 tie at 6, so both get a round won. Round 2 is won by seat 1
		// alone with 3, which makes seat 1's game brains 4 + 3 = 7.
		GameMode mode = Mode(new[] { 4, 6, 6, 1 });
		mode.InitRound();
		Seat(1).roundStats[GameMode.Stat.BRAINS_EATEN] = 3;
		IList<Player> winners = mode.ProcessEndOfRound();
		Assert.Equal(new[] { Seat(1) }, winners);
		// ROUND_WINNER marks the latest round only: 1 for the winner and 0 for the rest.
		Assert.Equal(1, Seat(1).roundStats[GameMode.Stat.ROUND_WINNER]);
		Assert.Equal(0, Seat(2).roundStats[GameMode.Stat.ROUND_WINNER]);
		Assert.Equal(1, Seat(2).gameStats[GameMode.Stat.ROUNDS_WON]);
		Assert.Equal(1, Seat(3).gameStats[GameMode.Stat.ROUNDS_WON]);
		Assert.Equal(7, Seat(1).gameStats[GameMode.Stat.BRAINS_EATEN]);

		// In a round where nobody eats, all four seats tie at 0 and all four are winners.
		mode.InitRound();
		Assert.Equal(4, mode.ProcessEndOfRound().Count);
	}

	[Fact]
	public void TheGameRanksByRoundsWonThenBrainsEaten()
	{
		// Seat 1 wins rounds 2 and 4. Seats 2 and 3 win one round each, with seat 2 ahead on
		// brains (9 against 3). Seat 4 wins none and ranks last.
		GameMode mode = Mode(new[] { 1, 9, 0, 0 }, new[] { 2, 0, 0, 0 }, new[] { 0, 0, 3, 0 }, new[] { 5, 0, 0, 1 });
		Assert.Equal(new[] { Seat(1), Seat(2), Seat(3), Seat(4) }, mode.ProcessEndOfGame());
	}

	[Fact]
	public void TheSpawnerSpendsItsBudgetWithTenBrainsAtMost()
	{
		// A budget of 15 brains over twenty 0.01-second updates fills the board to the cap of 10
		// active brains, with 5 left to spawn.
		Spawner.InitForRound(15);
		Spawner.spawnBrains = true;
		Spawner.chanceToSpawnPowerup = 0;
		for (int i = 0; i < 20; ++i)
			Spawner.DoUpdate(0.01f);
		Assert.Equal(10, Spawner.activeBrains);
		Assert.Equal(5, Spawner.brainsLeftToSpawn);
		Assert.Equal(10, Spawner.activeMovers.Count);
	}

	[Fact]
	public void TheInterstitialShowsEveryThirdRound()
	{
		int calls = 0;
		for (int round = 0; round < 4; ++round)
			Globals.adManager.ShowInterstitialAd(() => ++calls);
		Assert.Equal(4, calls);
		Assert.Equal(2, log.ToString().Split("interstitial shown").Length - 1);
	}

	[Fact]
	public void NoAdsShowOnceRemoved()
	{
		PlayerData.SetBool(PlayerData.Keys.NO_ADS_PURCHASED, true);
		// Split gives one more piece than there are matches, so comparing the piece counts before
		// and after shows that no new banner line was logged.
		int shown = log.ToString().Split("banner shown").Length;
		Globals.adManager.ShowAd();
		bool called = false;
		Globals.adManager.ShowInterstitialAd(() => called = true);
		Assert.True(called);
		Assert.Equal(shown, log.ToString().Split("banner shown").Length);
		Assert.DoesNotContain("interstitial shown", log.ToString());
	}

	[Fact]
	public void GlobalAchievementsUnlockAtTheirThresholds()
	{
		// A total of 10000 brains reaches HUSKY_ZOMBIE but not FAT_ZOMBIE. Ten quick play wins
		// reach QUICK_FAST, while nine classic wins fall short of DEAD_MAN_EATING.
		PlayerData.SetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 10000);
		PlayerData.SetInt(PlayerData.Keys.TOTAL_SOLO_QUICKPLAYS_WON, 10);
		PlayerData.SetInt(PlayerData.Keys.TOTAL_SOLO_CLASSICS_WON, 9);
		HHZSocialManager.instance.AwardAchievementsGlobal();
		Assert.True(Reported(Id.HUSKY_ZOMBIE));
		Assert.False(Reported(Id.FAT_ZOMBIE));
		Assert.True(Reported(Id.QUICK_FAST));
		Assert.False(Reported(Id.DEAD_MAN_EATING));
	}

	[Fact]
	public void OutOfRangeIdsAreRejected()
	{
		// The invalid ids and the casts to 15 and 2 are all rejected before anything reaches the
		// local platform.
		HHZSocialManager.instance.UnlockAchievement(Id.invalid);
		HHZSocialManager.instance.UnlockAchievement((Id)15);
		HHZSocialManager.instance.ReportScore(HHZSocialManager.LeaderboardId.invalid, 5);
		HHZSocialManager.instance.ReportScore((HHZSocialManager.LeaderboardId)2, 5);
		Assert.Empty(Local.achievements);
		Assert.Empty(Local.scores);
		// Valid ids do get through, giving one achievement and a single score.
		HHZSocialManager.instance.UnlockAchievement(Id.MORBIDLY_OBESE_ZOMBIE);
		HHZSocialManager.instance.ReportScore(HHZSocialManager.LeaderboardId.MOST_BRAINS_ALL_TIME, 5);
		Assert.True(Reported(Id.MORBIDLY_OBESE_ZOMBIE));
		Assert.Single(Local.scores);
	}

	[Fact]
	public void OnlyCompletedAchievementsCountAsUnlocked()
	{
		// Only the 100% report counts after Authenticate reloads the count. The 50% report does
		// not.
		Social.ReportProgress("done", 100.0, success => { });
		Social.ReportProgress("halfway", 50.0, success => { });
		Globals.social.Authenticate();
		Assert.Equal(1, Globals.social.numberOfUnlockedAchievements);
	}
}
