/*
 * Tracks one game's settings and drives per-round and per-game scoring for the four players held
 * by HHZGameManager.instance. The constructor and InitRound reset every player and its round
 * stats. ProcessEndOfRound sorts players by round brains, keeps the tied top scorers as winners
 * and adds every player's round stats to the game totals. ProcessEndOfGame ranks players by rounds
 * won, then by total brains. The manager's players array must be filled before a GameMode is
 * built.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameMode {
    public enum GameType {
        QuickPlay, Classic, ZombieApocalypse
    }

    /// <summary>
    /// Each value indexes the PlayerStats array, and NUM_STATS is that array's length, so new stats
    /// must go before it.
    /// </summary>
    public enum Stat {
        BRAINS_EATEN = 0,
        NORMAL_BRAINS_EATEN,
        SUPER_BRAINS_EATEN,
        MEGA_BRAINS_EATEN,
        ROUNDS_WON,
        BRAIN_FOGS_EATEN,
        BRAIN_CHARGES_EATEN,
        BRAIN_FREEZES_EATEN,
        ROTTEN_BRAINS_EATEN,
        EXPLOSIVE_BRAINS_EATEN,
        BRAIN_MELTS_EATEN,
        BRAIN_FOGS_SUFFERED,
        ROUND_WINNER,
        GAME_WINNER,
        NUM_STATS
    }

    public class PlayerStats {
        int[]  stats = new int[(int)Stat.NUM_STATS];

        public PlayerStats() {
            Reset();
        }

        public int this[Stat s] {
            get { return stats[(int)s]; }
            set { stats[(int)s] = value; }
        }

        public void Reset() {
            stats = new int[(int)Stat.NUM_STATS];
        }

        /// <summary>
        /// Adds every counter of source into this one, which is how round stats are folded into
        /// game totals.
        /// </summary>
        public void AddFrom(PlayerStats source) {
            for (int i=0; i<(int)Stat.NUM_STATS; ++i) {
                stats[i] += source.stats[i];
            }
        }
    }

    public GameType gameType;
    public int brainsPerRound;

    public int roundsInGame;
    public int currentRound;


    public int brainsLeftInRound;

    public GameMode(GameType gtype_, int totalRounds_, int brainsPerRound_) {
        gameType = gtype_;
        brainsPerRound = brainsPerRound_;
        roundsInGame = totalRounds_;
        currentRound = 0; /// InitRound() will increment this to 1

        ResetPlayersForRound();

        // Just incase the players stats aren't initialized correctly
        for (int i=0; i<HHZGameManager.NUM_PLAYERS; ++i) {
            HHZ.Player player = HHZGameManager.instance.players[i];
            player.gameStats.Reset(); 
        }
    }

    public void InitRound() {
        currentRound += 1;
        ResetPlayersForRound();
    }

    public void ResetPlayersForRound() {
        for (int i=0; i<HHZGameManager.NUM_PLAYERS; ++i) {
            HHZ.Player player = HHZGameManager.instance.players[i];
            player.Reset();
            player.roundStats.Reset();
        }
    }

    /// <summary>
    /// Comparison for List.Sort that puts higher round brain counts first. Ties return 0, and
    /// List.Sort is not stable, so tied players can come out in any order.
    /// </summary>
    public static int ByBrainsEatenInRound(HHZ.Player p1, HHZ.Player p2) {
        if (p1.roundStats[Stat.BRAINS_EATEN] > p2.roundStats[Stat.BRAINS_EATEN]) {
            return -1;
        } else if (p1.roundStats[Stat.BRAINS_EATEN] < p2.roundStats[Stat.BRAINS_EATEN]) {
            return +1;
        } else {
            return 0;
        }
    }

    public List<HHZ.Player> PlayersSortedByBrainsEaten() {
        // Lists the four slots by index, so this relies on NUM_PLAYERS being 4.
        List<HHZ.Player> players = new List<HHZ.Player>(HHZGameManager.NUM_PLAYERS) {
            HHZGameManager.instance.players[0],
            HHZGameManager.instance.players[1],
            HHZGameManager.instance.players[2],
            HHZGameManager.instance.players[3]
        };

        players.Sort(ByBrainsEatenInRound);

        return players;
    }

    public IList<HHZ.Player> ProcessEndOfRound() {
        List<HHZ.Player> players = PlayersSortedByBrainsEaten();
        int topScore = players[0].roundStats[Stat.BRAINS_EATEN];

        // Remove the lower scoring players, leaving only the round winners
        for (int i=HHZGameManager.NUM_PLAYERS -1; i>0; --i) {
            // Walks from the last index down to 1 so that RemoveAt never shifts an entry that has
            // not been checked yet, and index 0 is never removed. Scores of 12, 12, 7 and 3 leave
            // the two 12s. Four zeros leave all four players as winners.
            if (players[i].roundStats[Stat.BRAINS_EATEN] < topScore) {
                players.RemoveAt(i);
            }
        }

        // Add all the players round stats to the game totals
        foreach (HHZ.Player player in HHZGameManager.instance.players) {
            // This runs before ROUND_WINNER is set below, so this round's winner flag is not added
            // to gameStats. The round win is counted through ROUNDS_WON instead.
            player.gameStats.AddFrom(player.roundStats);
        }

        // Give all the round winners a win for the game toal and a win for the round
        foreach (HHZ.Player player in players) {
            player.gameStats[Stat.ROUNDS_WON] += 1;
            player.roundStats[Stat.ROUND_WINNER] = 1;
        }

        return players;
    }

    /// <summary>
    /// Ranks by game rounds won, most first, then by total brains eaten. For two players with 2
    /// wins each and 40 and 55 brains, the player with 55 comes first.
    /// </summary>
    static int ByGameRoundsWonAndBrainsEaten(HHZ.Player p1, HHZ.Player p2) {
        if (p1.gameStats[Stat.ROUNDS_WON] > p2.gameStats[Stat.ROUNDS_WON]) {
            return -1;
        } else if (p1.gameStats[Stat.ROUNDS_WON] < p2.gameStats[Stat.ROUNDS_WON]) {
            return +1;
        } else {
            if (p1.gameStats[Stat.BRAINS_EATEN] > p2.gameStats[Stat.BRAINS_EATEN]) {
                return -1;
            } else if (p1.gameStats[Stat.BRAINS_EATEN] < p2.gameStats[Stat.BRAINS_EATEN]) {
                return +1;
            } else {
                return 0;
            }
        }
    }

    public IList<HHZ.Player> ProcessEndOfGame() {
        List<HHZ.Player> players = new List<HHZ.Player>(HHZGameManager.NUM_PLAYERS) {
            HHZGameManager.instance.players[0],
            HHZGameManager.instance.players[1],
            HHZGameManager.instance.players[2],
            HHZGameManager.instance.players[3]
        };

        // Sorts all four players without removing ties or changing any stats, so the caller
        // decides how to treat equal entries at the top.
        players.Sort(ByGameRoundsWonAndBrainsEaten);

        return players;
    }
}
