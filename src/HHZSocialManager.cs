using UnityEngine;
using System;
using GooglePlayGames;
using CyraRix;
using HHZ;

public class HHZSocialManager : SocialManager {

    ///@{ Achievements
    public enum AchievementId {
        /// <summary>
        /// -1 marks no achievement; UnlockAchievement rejects it by its range check.
        /// </summary>
        invalid = -1,
        /// <summary>
        /// Each value is the index into achievementIds, so both lists must keep the same order and
        /// length.
        /// </summary>
        THREE_VS_ONE = 0,           //!< THREE_VS_ONE
        BRAINS_WITH_FRIENDS = 1,    //!< BRAINS_WITH_FRIENDS
        GLUTTON = 2,                //!< GLUTTON
        BRAIN_FREEZE = 3,           //!< BRAIN_FREEZE
        CHARGE = 4,                 //!< CHARGE
        ZOMBIE_CHILL = 5,           //!< ZOMBIE_CHILL
        BRAIN_BARF = 6,             //!< BRAIN_BARF
        QUICK_FAST = 7,             //!< QUICK_FAST
        DEAD_MAN_EATING = 8,        //!< DEAD_MAN_EATING
        APOCALYPTIC_INDEGESTION = 9,//!< APOCALYPTIC_INDEGESTION
        BRAIN_GUZZLE_GAUNTLET = 10, //!< BRAIN_GUZZLE_GAUNTLET
        HUSKY_ZOMBIE = 11,          //!< HUSKY_ZOMBIE
        FAT_ZOMBIE = 12,            //!< FAT_ZOMBIE
        OBESE_ZOMBIE = 13,          //!< OBESE_ZOMBIE
        MORBIDLY_OBESE_ZOMBIE = 14, //!< MORBIDLY_OBESE_ZOMBIE
    };
    
    /// achievements ids as returned from the construction of google play services
    string[] achievementIds = {
        "YOUR_ACHIEVEMENT_ID_THREE_VS_ONE", //!< THREE_VS_ONE
        "YOUR_ACHIEVEMENT_ID_BRAINS_WITH_FRIENDS", //!< BRAINS_WITH_FRIENDS
        "YOUR_ACHIEVEMENT_ID_GLUTTON", //!< GLUTTON
        "YOUR_ACHIEVEMENT_ID_BRAIN_FREEZE", //!< BRAIN_FREEZE
        "YOUR_ACHIEVEMENT_ID_CHARGE", //!< CHARGE
        "YOUR_ACHIEVEMENT_ID_ZOMBIE_CHILL", //!< ZOMBIE_CHILL
        "YOUR_ACHIEVEMENT_ID_BRAIN_BARF", //!< BRAIN_BARF
        "YOUR_ACHIEVEMENT_ID_QUICK_FAST", //!< QUICK_FAST
        "YOUR_ACHIEVEMENT_ID_DEAD_MAN_EATING", //!< DEAD_MAN_EATING
        "YOUR_ACHIEVEMENT_ID_APOCALYPTIC_INDEGESTION", //!< APOCALYPTIC_INDEGESTION
        "YOUR_ACHIEVEMENT_ID_BRAIN_GUZZLE_GAUNTLET", //!< BRAIN_GUZZLE_GAUNTLET
        "YOUR_ACHIEVEMENT_ID_HUSKY_ZOMBIE", //!< HUSKY_ZOMBIE
        "YOUR_ACHIEVEMENT_ID_FAT_ZOMBIE", //!< FAT_ZOMBIE
        "YOUR_ACHIEVEMENT_ID_OBESE_ZOMBIE", //!< OBESE_ZOMBIE
        "YOUR_ACHIEVEMENT_ID_MORBIDLY_OBESE_ZOMBIE", //!< MORBIDLY_OBESE_ZOMBIE
    };
    ///@}

    ///@{ Leaderboards
    public enum LeaderboardId {
        /// <summary>
        /// Each value is the index into leaderboardIds, so order must match.
        /// </summary>
        invalid = -1,
        MOST_BRAINS_IN_ROUND = 0, //!< MOST_BRAINS_IN_ROUND
        MOST_BRAINS_ALL_TIME = 1, //!< MOST_BRAINS_ALL_TIME
    };

    /// leaderboard ids as returned from the construction of google play services.
    string[] leaderboardIds = {
        "YOUR_LEADERBOARD_ID_MOST_BRAINS_IN_ROUND", //!< MOST_BRAINS_IN_ROUND
        "YOUR_LEADERBOARD_ID_MOST_BRAINS_ALL_TIME", //!< MOST_BRAINS_ALL_TIME
    };
    ///@}

    AchievementId _awardToTest = AchievementId.invalid;

    ///@{ Functions
        public static new HHZSocialManager instance {
            get { return (HHZSocialManager)Globals.social; }
        }

        public AchievementId awardToTest {
            get { return _awardToTest; }
            set {
                Debug.Log("-- Setting to test award: " + value);
                _awardToTest = value; }
        }

        /// Invokes ReportProgress on the Social class indirectly converting from a
        /// strongly typed enum to the Id expect by Google Play services
        /// @param aid The game's achievement id
        /// @see Social.ReportProgress
        public void UnlockAchievement(AchievementId aid) {
            // Out-of-range ids, including invalid, only log and return.
            int val = (int)aid;
            if (val < 0 || val >= achievementIds.Length) {
                Debug.Log("SocialManager::UnlockAchievement - no achievement " + aid);
                return;
            }

            string achStr = achievementIds[val];
            Debug.Log("Unlocking achievement: " + aid + " => " + achStr);

            // An empty id string means no Play achievement is set up, so nothing is reported.
            if (achStr.Length != 0) {
                // 100.0 percent progress unlocks the achievement outright; the result comes back
                // asynchronously in the callback.
                Social.ReportProgress(achStr, 100.0,  (success) => {
                    Debug.Log(String.Format("SocialManager::UnlockAchievement - {0} {1}({2})", success ? "unclocked" : "Failed to unlock", aid, achStr));     
                });
            } else {
                Debug.Log("SocialManager::UnlockAchievement - no achievement " + aid);
            }
        }

        /// Attempt to award any achievements relevant to the most recently completed Round,
        /// for the local player.
        public void AwardAchievementsForRound() {
            // Returns without doing anything when there is no local player.
            Player localPlayer = Player.GetLocalPlayer();
            if (localPlayer) {
                int bonus = localPlayer.roundStats[GameMode.Stat.BRAINS_EATEN];
                
                // Mark for leaderboard most bonus in round
                instance.ReportScore(LeaderboardId.MOST_BRAINS_IN_ROUND, bonus);
                
                // The lifetime total is kept locally and grows by this round's brains, e.g. 4800 +
                // 250 = 5050. It must be saved before AwardAchievementsGlobal reads it.
                int totalBonus = PlayerData.GetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 0);
                totalBonus += bonus;
                PlayerData.SetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, totalBonus);

                instance.ReportScore(LeaderboardId.MOST_BRAINS_ALL_TIME, totalBonus);

                if (localPlayer.roundStats[GameMode.Stat.BRAINS_EATEN] >= 250) {
                    instance.UnlockAchievement(AchievementId.GLUTTON);
                }

                if (localPlayer.roundStats[GameMode.Stat.BRAIN_FREEZES_EATEN] > 0) {
                    instance.UnlockAchievement(AchievementId.BRAIN_FREEZE);
                }

                // ProcessEndOfRound flags the round's winners with ROUND_WINNER in their round
                // stats, so this runs after it.
                if ((localPlayer.roundStats[GameMode.Stat.ROUND_WINNER] == 1) &&
                    (localPlayer.roundStats[GameMode.Stat.BRAIN_FOGS_SUFFERED] > 0)) {
                    instance.UnlockAchievement(AchievementId.ZOMBIE_CHILL);
                }

                if (localPlayer.roundStats[GameMode.Stat.ROTTEN_BRAINS_EATEN] >= 2) {
                    instance.UnlockAchievement(AchievementId.BRAIN_BARF);
                }

                if ((localPlayer.roundStats[GameMode.Stat.NORMAL_BRAINS_EATEN] >= 5) &&
                    (localPlayer.roundStats[GameMode.Stat.SUPER_BRAINS_EATEN] >= 5) &&
                    (localPlayer.roundStats[GameMode.Stat.MEGA_BRAINS_EATEN] >= 5)) {
                    instance.UnlockAchievement(AchievementId.BRAIN_GUZZLE_GAUNTLET);
                }
            }
        }

        /// Attempt to award any achievements relevant to the most recently completed game,
        /// for the local player.
        public void AwardAchievementsForGame() {
            // Unlike the round method, this tests for null explicitly.
            Player localPlayer = Player.GetLocalPlayer();
            if (localPlayer == null) {
                return;
            }

            int totalLocalPlayers = 0;
            int totalPlayers = 0;
            int totalCPUPlayers = 0;
            // Counts seats by controller type; a type other than these three is not counted.
            foreach (Player p in HHZGameManager.instance.players) {
                switch (p.controlledBy) {
                    case Player.ControllerType.LocalPlayer:
                        totalLocalPlayers +=1;
                        break;
                    case Player.ControllerType.Player:
                        totalPlayers += 1;
                        break;
                    case Player.ControllerType.CPU:
                        totalCPUPlayers += 1;
                        break;
                }
            }

            // Needs one local player, two other human players and one CPU.
            if (totalLocalPlayers == 1 && totalPlayers == 2 && totalCPUPlayers == 1) {
                instance.UnlockAchievement(AchievementId.THREE_VS_ONE);
            }

            // Needs one local player and three other humans, with no CPU.
            if (totalLocalPlayers == 1 && totalPlayers == 3 && totalCPUPlayers == 0) {
                instance.UnlockAchievement(AchievementId.BRAINS_WITH_FRIENDS);
            }
        }

        /// Attempt to award any achievements which might have been unlocked on the loading of
        /// the game.
        public void AwardAchievementsGlobal() {
            // Uses strict greater-than, so exactly 5000 brains does not unlock HUSKY_ZOMBIE. Each
            // tier is checked on its own, so a high total reports every lower tier too.
            int totalBrainsEaten = PlayerData.GetInt(PlayerData.Keys.TOTAL_BRAINS_EATEN, 0);
            if (totalBrainsEaten > 5000) {
                instance.UnlockAchievement(AchievementId.HUSKY_ZOMBIE);
            }
            if (totalBrainsEaten > 10000) {
                instance.UnlockAchievement(AchievementId.FAT_ZOMBIE);
            }
            if (totalBrainsEaten > 25000) {
                instance.UnlockAchievement(AchievementId.OBESE_ZOMBIE);
            }
            if (totalBrainsEaten > 50000) {
                instance.UnlockAchievement(AchievementId.MORBIDLY_OBESE_ZOMBIE);
            }

            // Solo win counts use greater-or-equal, unlike the brain tiers.
            if (PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_QUICKPLAYS_WON, 0) >= 10) {
                instance.UnlockAchievement(AchievementId.QUICK_FAST);
            }
            if (PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_CLASSICS_WON, 0) >= 10) {
                instance.UnlockAchievement(AchievementId.DEAD_MAN_EATING);
            }
            if (PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_ZOMBIEAPOCALYPSES_WON, 0) >= 10) {
                instance.UnlockAchievement(AchievementId.APOCALYPTIC_INDEGESTION);
            }
        }

        /// Reports score to a Google Play leaderboard via Social.ReportScore. Handles 
        /// converting from game ids to Play leaderboard ids.
        /// @param lid The game's leaderboard id
        /// @param score The score we should report
        /// @see Social.ReportScore
        public void ReportScore(LeaderboardId lid, int score) {
            Debug.Log("Reporting score " + score + " on leaderboard " + lid);
            int val = (int)lid;

            // Out-of-range ids, including invalid, only log and return.
            if (val < 0 || val >= leaderboardIds.Length) {
                Debug.Log("SocialManager::ReportScore - no leaderboard " + lid);
                return;
            }

            string lidStr = leaderboardIds[val];
            // An empty id string skips reporting; the result comes back asynchronously.
            if (lidStr.Length != 0) {
                Social.ReportScore(score, lidStr, (success) => {
                    Debug.Log(String.Format("SocialManager::ReportScore - {0} to leaderboard {1}({2}) {3}",
                        score, lid, lidStr, success ? "succeeded" : "failed"));
                });
            } else {
                Debug.Log("SocialManager::ReportScore - no leaderboard " + lid);
            }
        }
        ///@}
}
