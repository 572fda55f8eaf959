using System.Collections.Generic;
using UnityEngine;

public class UIRootController : MonoBehaviour
{
	/// <summary>
	/// Para desactivar UIRoots que se quedan activos entre scenas por ser BackgroundLayer
	/// </summary>

	public static UIRootEnableCallBack OnUIRootEnable;
    public UIRoot _lastUIRoot;

    public Stack<UIRoot> stackUIRoot = new Stack<UIRoot>();

    public static GameObject currentUIRoot
    {
        get {
            // Takes the first registered UIRoot and returns the object of its first UICamera
            // child.
            return (UIRoot.list[0].GetComponentInChildren<UICamera>()).gameObject;            
        }
    }

    private void OnEnable()
    {		
		List<UIRoot> listaRoot = UIRoot.list;
		// Stops before the last entry, so the most recently registered root stays active and every
		// earlier one is hidden.
		for (int i = 0, j = UIRoot.list.Count - 1; i < j; i++)
        {
            _lastUIRoot = listaRoot[i];
            listaRoot[i].gameObject.SetActive(false);
        }        
    }

    private void OnDisable()
    {
        // Reactivar UIRoot cuando el de esta escena se desactiva
        if (_lastUIRoot && _lastUIRoot.gameObject != null)
        {
            _lastUIRoot.gameObject.SetActive(true);
        }
    }

	void Start()
	{
		// Necesario para recolocar las camaras UIRoot por un problema de la configuración de las camaras en el proyecto
		if (OnUIRootEnable != null)
		{
			OnUIRootEnable();
		}
	}

    
}
