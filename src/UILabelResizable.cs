using UnityEngine;

/// <summary>
/// Shrinks the label on its GameObject when its text is longer than maxLength characters.
/// </summary>
public class UILabelResizable : MonoBehaviour {
	public int maxLength = 7;

	public void Resize()
	{
		UILabel label = GetComponent<UILabel>();
		float scale = label.text.Length > maxLength ? (float)maxLength / label.text.Length : 1f;
		transform.localScale = new Vector3(scale, scale, 1f);
	}
}
