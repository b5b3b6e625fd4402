/*
 * Chinese text builders for LanguageBase: each override returns a share message or a leaderboard
 * line, built from the arguments or from GameConfig, LevelUpLayer and CountDown.
 */
using UnityEngine;

public class LanguageChinese : LanguageBase
{

	public LanguageChinese ()
	{
	}
		
	public override string _messageOfSocial (SocialMode mode)
	{
		switch (mode) {
		case SocialMode.Hard:		
			// The level is stored zero-based, so 1 is added for display; nLevel 0 prints as level
			// 1.
			return "《停车大师3D:巴士版》关卡 " + (GameConfig.nLevel + 1) + " 过不去了，朋友们来帮帮忙吧。";
		case SocialMode.LevelUp:
			// Only a three-star result gets wording that mentions the stars; other star counts
			// just report the time.
			if (LevelUpLayer.instance._StarNum == 3) {		
				return "《停车大师3D:巴士版》关卡" + (GameConfig.nLevel + 1) +
					"，我只花了" + CountDown.instance.getUsedTime() + "秒就拿到了的三星评分。";
			} else {
				return "《停车大师3D:巴士版》，我只花了" + CountDown.instance.getUsedTime() +
					"秒就过了第" + (GameConfig.nLevel + 1) + "关。";
			}
			
		default:
			return "《停车大师3D:巴士版》最真实的3D巴士停车模拟游戏。享受不一样的驾车乐趣，挑战驾驶技术的极限！好像很厉害的样子，赶快来试试吧！";
		}
	}

	public override string _messageOfMinTimeOfLevel (int time)
	{
		return ("[FFFFFF](通关世界记录 [FFFFFF]" + time + "[FFFFFF] 秒.)[FFFFFF]");
			
	}



	public override string _messageOfLeaderStar (int time, int star, int leader)
	{
		return "[FFFFFF]总计花费[EE5555]" + time + "[FFFFFF]秒获得[EE5555]" + star + "[FFFFFF]星，世界排名第[EE5555]" 
				+ leader + "[FFFFFF]位.[FFFFFF]";
	}

	public override string _messageOfLeaderLevelUp (int leader)
	{
		return "[FFFFFF]你已击败世界[FFFFFF]" + leader + "%[FFFFFF]玩家！[FFFFFF]";
	}
}
