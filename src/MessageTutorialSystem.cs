/*
 * Shows only the widgets whose name part after '-' equals the index, for example "msg-2" for index
 * 2, and hides the rest.
 */
using UnityEngine;

public class MessageTutorialSystem : MonoBehaviour
{
	public UIWidget[] msgArray;

	public void SetMesasge(int index)		
	{
		foreach (UIWidget wd in msgArray)
		{
			string[] str = wd.name.Split ('-');
			NGUITools.SetActive (wd.gameObject, str[1] == index.ToString());
		}
	}
}
