// Row of the economy table "ads": ad timing and rewarded-video limits.
[System.Serializable]
public class AdsBO {
	public int time_first_ad;
	public int video_reward_sc;
	public int max_amount_video_reward;
	public int video_reward_cooldown;
}
