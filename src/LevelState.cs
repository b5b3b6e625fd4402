/// <summary>
/// Stored per level as an int: NotPass is 0, which is also what an unset key reads as, and Pass is
/// 1.
/// </summary>
public enum LevelState
{
	NotPass,
	Pass,
}
