public class GameConfig
{
	// The level being played, zero-based.
	public static int nLevel;
}
