/// <summary>
/// Declares the per-language texts for share and leaderboard messages; each language subclass
/// supplies all four of them.
/// </summary>
public abstract class LanguageBase
{
	public abstract string _messageOfSocial (SocialMode mode);

	public abstract string _messageOfMinTimeOfLevel (int time);

	public abstract string _messageOfLeaderStar (int time, int star, int leader);

	public abstract string _messageOfLeaderLevelUp (int leader);
}
