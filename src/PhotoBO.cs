/// <summary>
/// Serializable record holding the reset_photo_minutes value of foto.
/// </summary>
[System.Serializable]
public class PhotoBO {
	public int reset_photo_minutes;
}
