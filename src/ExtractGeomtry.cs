/*
 * Exposes a UIWidget field for the inspector and a public method whose body is empty.
 */
using UnityEngine;

public class ExtractGeomtry : MonoBehaviour 
{
	public UIWidget widget;

	public void ExtactGeomtry()
	{

	}
}
