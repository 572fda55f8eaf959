using UnityEngine;

// Pair of option labels in a settings panel: the chosen one is drawn dark, the other greyed.
public class GUILabelSelectedColor : MonoBehaviour
{
	public UILabel lbFirst;
	public UILabel lbSecond;

	public void UpdateLabelColor(bool firstSelected)
	{
		lbFirst.color = firstSelected ? GUIUtils.instance.Negro : GUIUtils.instance.GrisDeseleccionado;
		lbSecond.color = firstSelected ? GUIUtils.instance.GrisDeseleccionado : GUIUtils.instance.Negro;
	}
}
