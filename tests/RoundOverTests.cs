/*
 * Ends rounds through EndRound, which empties the board and sets each seat's brains, then checks
 * the round-over and ranking screens. It also checks the scores that reach the local leaderboards,
 * the PlayerData totals and the achievements found by Reported. Tests that return to the menu
 * share a helper that expects an interstitial and the HUSKY_ZOMBIE report. Callers raise the brain
 * total beforehand so that report can happen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using CyraRix;
using HHZ;
using Xunit;
using Id = HHZSocialManager.AchievementId;

public class RoundOverTests : GameTest
{
	/// <summary>
	/// Expects HUSKY_ZOMBIE to be unreported until Continue. Continue must show the interstitial,
	/// hide the board, return to the menu and then report it.
	/// </summary>
	void ContinueToTheMenuReportingHuskyZombie()
	{
		Assert.False(Reported(Id.HUSKY_ZOMBIE));
		Do("Continue");
		Assert.Contains("[Chartboost] interstitial shown", log.ToString());
		Assert.IsType<MainMenuState>(Current);
		Assert.False(HHZGameManager.instance.gameBoard.activeSelf);
		Assert.True(Reported(Id.HUSKY_ZOMBIE));
	}

	[Fact]
	public void TheWinnerIsShownAndTheRoundIsReportedForTheSignedInPlayer()
	{
		// The total starts at 100 and seat 1 eats 7. The round leaderboard gets 7, and the
		// all-time leaderboard and the stored total both get 100 + 7 = 107.
		PlayerData.SetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 100);
		StartRound("QuickPlayGame");
		EndRound(7, 3, 0, 1);
		Assert.Equal("GAME OVER", Text("roundOver"));
		Assert.Equal("LOCAL ZOMBIE WINS!", Text("winner"));
		// The winner's text takes the winning seat's colour, red for seat 1.
		Assert.Equal(Color.red, Mesh("winner").color);
		Assert.Equal("BRAINS EATEN: 7", Text("winnerScore"));
		Assert.Null(Text("tieWinners"));
		Assert.Equal("REPLAY", Text("Replay"));
		Assert.Equal(7, Local.scores["YOUR_LEADERBOARD_ID_MOST_BRAINS_IN_ROUND"]);
		Assert.Equal(107, Local.scores["YOUR_LEADERBOARD_ID_MOST_BRAINS_ALL_TIME"]);
		Assert.Equal(107, PlayerData.GetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 0));
		// This counts as a solo quick play win because the signed-in seat 1 won with only CPUs
		// playing.
		Assert.Equal(1, PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_QUICKPLAYS_WON, 0));
	}

	[Fact]
	public void ATieNamesEveryTopScorer()
	{
		StartRound("ZombieApocalypsesGame");
		// Seats 2 and 3 tie at 5, so both are named and 5 is shown as the top score. Seat 1 lost,
		// so no solo apocalypse win is counted.
		EndRound(2, 5, 5, 1);
		Assert.Equal("TIE!", Text("winner"));
		Assert.Contains("CPU 2", Text("tieWinners"));
		Assert.Contains("CPU 3", Text("tieWinners"));
		Assert.DoesNotContain("LOCAL ZOMBIE", Text("tieWinners"));
		Assert.Equal("BRAINS EATEN: 5", Text("winnerScore"));
		Assert.Equal(0, PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_ZOMBIEAPOCALYPSES_WON, 0));
	}

	[Fact]
	public void ContinueShowsTheInterstitialAndReturnsToTheMenuReportingTheGlobalAchievements()
	{
		PlayerData.SetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 5000);
		StartRound("QuickPlayGame");
		EndRound(1, 0, 0, 0);
		ContinueToTheMenuReportingHuskyZombie();
	}

	[Fact]
	public void ReplayShowsTheInterstitialAndPlaysTheSameModeAgain()
	{
		StartRound("ZombieApocalypsesGame");
		EndRound(1, 0, 0, 0);
		Do("Replay");
		Assert.Contains("[Chartboost] interstitial shown", log.ToString());
		Assert.IsType<GetReadyState>(Current);
		WaitFor<PlayGameState>();
		Assert.Equal(GameMode.GameType.ZombieApocalypse, HHZGameManager.instance.gameMode.gameType);
		// A zombie apocalypse round has more than 900 brains to spawn, against 100 in quick play.
		Assert.True(Spawner.brainsLeftToSpawn > 900);
	}

	[Fact]
	public void AClassicGameGoesRoundByRoundToTheRankings()
	{
		// One decrease from the default 5 gives 3 rounds, matching the three rounds played before
		// the rankings.
		StartRound("ClassicGame", "DecreaseRoundCount");
		Assert.Equal("ROUND 1", Text("roundCounter"));
		EndRound(9, 4, 0, 0);
		// Between classic rounds, the screen says ROUND OVER and has no Replay button.
		Assert.Equal("ROUND OVER", Text("roundOver"));
		Assert.Null(Text("Replay"));
		Do("Continue");
		Assert.IsType<GetReadyState>(Current);
		Assert.Equal("ROUND 2", Text("roundCounter"));
		WaitFor<PlayGameState>();
		EndRound(1, 6, 0, 2);
		Do("Continue");
		WaitFor<PlayGameState>();
		EndRound(8, 0, 3, 3);
		Do("Continue");

		// Rounds won are seat 1: 2 (9 and 8), seat 2: 1 (6), seats 3 and 4: none. Brains are seat
		// 1: 9+1+8=18, seat 2: 10, seat 3: 3, seat 4: 5, so seat 4 ranks above seat 3 on brains.
		Assert.IsType<GameOverState>(Current);
		Assert.Equal("LOCAL ZOMBIE", Text("rank 1 name"));
		Assert.Equal("2", Text("rank 1 rounds"));
		Assert.Equal("18", Text("rank 1 brains"));
		Assert.Equal("CPU 2", Text("rank 2 name"));
		Assert.Equal("CPU 4", Text("rank 3 name"));
		Assert.Equal("CPU 3", Text("rank 4 name"));
		// The fourth ranking line is seat 3, shown in its colour, blue.
		Assert.Equal(Color.blue, Globals.screenManager.CurrentScreen.GetComponentsInChildren<GameRankingLine>()[3].playerName.color);
		Assert.Equal(1, PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_CLASSICS_WON, 0));
		// The total is reset here, after the rounds added their brains, so the helper's
		// HUSKY_ZOMBIE check holds.
		PlayerData.SetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 5001);
		ContinueToTheMenuReportingHuskyZombie();
	}

	[Fact]
	public void TheRoundsAchievementsAreReportedForTheSignedInPlayer()
	{
		StartRound("QuickPlayGame");
		// Seat 1's type counts are set by hand before it wins with 250. Four round achievements
		// follow, but not BRAIN_GUZZLE_GAUNTLET.
		Seat(1).roundStats[GameMode.Stat.BRAIN_FOGS_SUFFERED] = 1;
		Seat(1).roundStats[GameMode.Stat.BRAIN_FREEZES_EATEN] = 1;
		Seat(1).roundStats[GameMode.Stat.ROTTEN_BRAINS_EATEN] = 2;
		Seat(1).roundStats[GameMode.Stat.NORMAL_BRAINS_EATEN] = 5;
		Seat(1).roundStats[GameMode.Stat.SUPER_BRAINS_EATEN] = 5;
		Seat(1).roundStats[GameMode.Stat.MEGA_BRAINS_EATEN] = 4;
		EndRound(250, 0, 0, 0);
		Assert.True(Reported(Id.GLUTTON));
		Assert.True(Reported(Id.BRAIN_FREEZE));
		Assert.True(Reported(Id.ZOMBIE_CHILL));
		Assert.True(Reported(Id.BRAIN_BARF));
		Assert.False(Reported(Id.BRAIN_GUZZLE_GAUNTLET));
	}

	[Fact]
	public void ZombieChillNeedsTheRoundWon()
	{
		StartRound("QuickPlayGame");
		Seat(1).roundStats[GameMode.Stat.BRAIN_FOGS_SUFFERED] = 1;
		// Seat 1 suffered fog but lost 249 to 250, so ZOMBIE_CHILL is not reported, and 249 also
		// earns no GLUTTON here.
		EndRound(249, 250, 0, 0);
		Assert.False(Reported(Id.ZOMBIE_CHILL));
		Assert.False(Reported(Id.GLUTTON));
	}

	[Fact]
	public void TheGamesAchievementsCountTheSeats()
	{
		// With seats 2 and 3 human beside the signed-in seat 1, three humans face one CPU.
		// THREE_VS_ONE is reported, and seat 1's three round wins do not count as a solo classic
		// win.
		Seat(2).controlledBy = Seat(3).controlledBy = Player.ControllerType.Player;
		StartRound("ClassicGame", "DecreaseRoundCount");
		for (int round = 0; round < 3; ++round)
		{
			WaitFor<PlayGameState>();
			EndRound(1, 0, 0, 0);
			Do("Continue");
		}
		Assert.IsType<GameOverState>(Current);
		Assert.True(Reported(Id.THREE_VS_ONE));
		Assert.False(Reported(Id.BRAINS_WITH_FRIENDS));
		Assert.Equal(0, PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_CLASSICS_WON, 0));
	}
}
