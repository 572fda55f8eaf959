/*
 * Parses a campaign-tracking JSON message into a plain field holder and passes its source, when
 * present and non-empty, to the analytics singleton as attribution.
 */
using UnityEngine;

public class CampaignTrackinggMessage {
	public string source;
	public string medium;
	public string term;
	public string content;
	public string campaign;
}

public class CampaignTracking : MonoBehaviour {
	private void campaignTrackingRequestCallbackInternal(string message) {
		CampaignTrackinggMessage campaignTrackinggMessage = new CampaignTrackinggMessage();
		// Fields absent from the JSON keep their default null, which the check below relies on.
		JsonUtility.FromJsonOverwrite(message, campaignTrackinggMessage);
		if(campaignTrackinggMessage.source != null && campaignTrackinggMessage.source.Length > 0) {
			Singleton<ManagerAnalitycs>.instance.Atributtion(campaignTrackinggMessage.source);
		}
	}
}
