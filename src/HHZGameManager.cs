/*
 * Holds the four players and the current GameMode, forwards per-frame updates to each player, and
 * builds a GameMode for the chosen game type.
 */
using UnityEngine;
using CyraRix;
using HHZ;

public class HHZGameManager : GameManager {
    public GameObject gameBoard;
    public GameMode gameMode;

    public BrainSpawner spawner;

    public GameObject floatingTextPrefab;

    public const int NUM_PLAYERS = 4;

    public Player[] players = new Player[NUM_PLAYERS];

    public static HHZGameManager instance {
    // Casts the shared Globals.gameManager, so this only works when that object is an
    // HHZGameManager.
    get { return (HHZGameManager)Globals.gameManager; }
    }

    protected override void Init() {
    base.Init();

        spawner = gameBoard.GetComponentInChildren<BrainSpawner>();
    }

    public void DoUpdate(float deltaTime) {
        players[0].DoUpdate(deltaTime);
        players[1].DoUpdate(deltaTime);
        players[2].DoUpdate(deltaTime);
        players[3].DoUpdate(deltaTime);
    }

    /// <summary>
    /// QuickPlay and the apocalypse mode play one round and Classic plays five. The apocalypse mode
    /// sets 1000 brains per round, and the other two set 100.
    /// </summary>
    public void InitForQuickPlay() {
        gameMode = new GameMode(GameMode.GameType.QuickPlay, 1, 100);
    }

    public void InitForClassic() {
        gameMode = new GameMode(GameMode.GameType.Classic, 5, 100);
    }

    public void InitForZombieApolcalypse() {
        gameMode = new GameMode(GameMode.GameType.ZombieApocalypse, 1, 1000);
    }
}
