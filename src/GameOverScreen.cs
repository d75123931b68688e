/// <summary>
/// The end of a classic game: one ranking row per player, best first.
/// </summary>
public class GameOverScreen : CyraRix.BaseScreen
{
	public GameRankingLine[] rankingLines;
}
