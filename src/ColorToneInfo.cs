/*
 * Groups the ColorInfo components under this object as one named tone and reloads each of them
 * when the object is enabled and on every AutoLoad signal.
 */
using UnityEngine;

public class ColorToneInfo : MonoBehaviour {
    public string nameTone;

    public ColorInfo[] background;

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        Load();
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    private void Load()
    {
        // The list is collected again on every load, so children that were added or removed are
        // picked up.
        this.background = GetComponentsInChildren<ColorInfo>();

        foreach (ColorInfo cI in background)
            cI.Load();
    }

    private void Save()
    {
        foreach (ColorInfo cI in background)
            cI.Save();
    }


}
