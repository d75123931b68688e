using UnityEngine;

namespace HHZ
{
	/// <summary>
	/// One seat at the board: who controls it, its zombie, and its stats for the round and the game.
	/// </summary>
	public class Player : MonoBehaviour {
		public enum ControllerType {
			Player, CPU, LocalPlayer
		}

		public ControllerType controlledBy;
		public string playerName;
		public Zombie zombie;
		public GameMode.PlayerStats roundStats = new GameMode.PlayerStats();
		public GameMode.PlayerStats gameStats = new GameMode.PlayerStats();
		public int scoreMultiplier = 1;

		/// <summary>
		/// A CPU seat chomps when a mover comes this close to its zombie.
		/// </summary>
		public float cpuReach = 5.0f;

		public void BrainEaten(Brain.BrainType type, int points) {
			roundStats[GameMode.Stat.BRAINS_EATEN] += points * scoreMultiplier;
			switch (type) {
			case Brain.BrainType.normal:
				roundStats[GameMode.Stat.NORMAL_BRAINS_EATEN] += 1;
				break;
			case Brain.BrainType.super:
				roundStats[GameMode.Stat.SUPER_BRAINS_EATEN] += 1;
				break;
			case Brain.BrainType.mega:
				roundStats[GameMode.Stat.MEGA_BRAINS_EATEN] += 1;
				break;
			}
		}

		/// <summary>
		/// Puts the zombie back at rest; the stats are reset by GameMode.
		/// </summary>
		public void Reset() {
			scoreMultiplier = 1;
			zombie.isChomping = false;
			zombie.SetChompSpeed(1);
			zombie.SetColor(zombie.originalColor);
			zombie.Animation(Zombie.AnimClipType.idle).Play();
			zombie.InTheLead = false;
		}

		public void DoUpdate(float deltaTime) {
			zombie.DoUpdate(deltaTime);

			if (controlledBy == ControllerType.CPU && !zombie.isChomping) {
				foreach (GameObject mover in HHZGameManager.instance.spawner.activeMovers) {
					if (mover.activeSelf && (mover.transform.position - zombie.transform.position).magnitude < cpuReach) {
						zombie.Chomp();
						break;
					}
				}
			}
		}

		/// <summary>
		/// The seat tied to the signed-in account, or null.
		/// </summary>
		public static Player GetLocalPlayer() {
			foreach (Player p in HHZGameManager.instance.players) {
				if (p.controlledBy == ControllerType.LocalPlayer) {
					return p;
				}
			}
			return null;
		}

		public static int GetNumCPUPlayers() {
			int count = 0;
			foreach (Player p in HHZGameManager.instance.players) {
				if (p.controlledBy == ControllerType.CPU) {
					++count;
				}
			}
			return count;
		}
	}
}
