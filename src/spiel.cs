/// <summary>
/// The game's shared state: the touch buttons' input flags, the chosen car (1-based), the score and
/// whether the round is over or paused.
/// </summary>
public static class spiel
{
	public static int ldown;
	public static int rdown;
	public static int gasdown;
	public static int brdown;
	public static int car = 1;
	public static int score;
	public static bool gameover;
	public static bool pause;
}
