/// <summary>
/// The credits, opened from the main menu, which stays the current state while they show.
/// </summary>
public class CreditsScreen : CyraRix.BaseScreen
{
}
