/*
 * English text builders for LanguageBase: share messages read level, stars and time from shared
 * singletons, while leaderboard lines wrap their numbers in bracketed color tags.
 */
using UnityEngine;

public class LanguageEnglish : LanguageBase
{

	public LanguageEnglish ()
	{
	}
		
	public override string _messageOfSocial (SocialMode mode)
	{
		switch (mode) {
		case SocialMode.Hard:
			return	 "<Parking3D Bus>, i failed in level  "  + (GameConfig.nLevel + 1) + ",dude, come on and try.";
		case SocialMode.LevelUp:		
					// LevelUpLayer.instance and CountDown.instance are both dereferenced here, so
					// they must already be set when a LevelUp message is built.
					if(LevelUpLayer.instance._StarNum == 3)
					{		
					 return	 "<Parking3D Bus>, level "  + (GameConfig.nLevel+1) +  
						", i got three stars in "  + CountDown.instance.getUsedTime() + " seconds.dude,come on and try.";
					}
					else
					{
					 return	 "<Parking3D Bus>, i passed level "  + (GameConfig.nLevel + 1) + " in "  + CountDown.instance.getUsedTime() + " seconds."
					    +"dude,come on and try.";
					}

				
		// Any other mode falls back to a general promotional line.
		default:
					return "Enjoy the fun of driving! \"Parking3D bus\" the most realistic 3D simulation game of 2014.";
		}
	}



		
	public override string _messageOfMinTimeOfLevel (int time)
	{
		return("[FFFFFF](The world record is [FFFFFF]" + time + "[FFFFFF] seconds in this level.)[FFFFFF]");
		}
		
	public override string _messageOfLeaderStar (int time, int star, int leader)
	{
		return "[FFFFFF]You takes [EE5555]" + time + "[FFFFFF] seconds to get [EE5555]" + star + "[FFFFFF] stars,world ranking [EE5555]" 
				+ leader + "[FFFFFF].[FFFFFF]";
	}

	/// <summary>
	/// leader is shown as a percentage, so 80 reads as beating 80% of players.
	/// </summary>
	public override string _messageOfLeaderLevelUp (int leader)
	{
			return "[FFFFFF]You beat the [FFFFFF]" + leader + "%[FFFFFF] of players around the world.[FFFFFF]";
	}
}
