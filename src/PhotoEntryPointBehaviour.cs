using UnityEngine;

// World photo spot: driving into it records it as the game scene's last photo point; the first visit of the day takes the photo and gives its reward.
public class PhotoEntryPointBehaviour : MonoBehaviour
{
	public string photoId;

	void OnTriggerEnter(Collider other)
	{
		if (Scene2GameLogic.instance)
			Scene2GameLogic.instance.SetLastEntryPhotoPointUsed(this);
		PhotoInfo photo = Singleton<ManagerPlayerProgress>.instance.photos.GetPhotoById(photoId);
		if (photo != null && !photo.visitToday)
		{
			photo.Visited();
			photo.PhotoTaken();
			Singleton<ManagerPlayerProgress>.instance.reward.GiveReward();
		}
	}
}
