using UnityEngine;
using System;

public class BulleEyeSpawner : MonoBehaviour {

    public int id;
    public GameObject bulleyeObject;
    public BulleyeInfoTrigger bit;
    
    private BulleyeInfo info;

    void OnEnable() {
        LoadBulleye();
    }

    /// <summary>
    /// In debug mode, the active bulleye replaces the one looked up by id.
    /// </summary>
    void LoadBulleye() {
        info = Singleton<ManagerBulleye>.instance.getCollectionableById(id);

        if(Singleton<ManagerBulleye>.instance.isDebug){
            info = Singleton<ManagerBulleye>.instance.GetBulleyeActive();
        }
        //---
        if (info == null) {
            return;
        }

        if (info.isBulleyeActive && !info.collected) {
            // The object is only shown or hidden when a trigger is assigned.
            if (bit != null) {
                bulleyeObject.SetActive(true);
                bit.Load(info);
            }
        } else {
            if (bit != null)
                bulleyeObject.SetActive(false);
        }
    }
    //Funcion que intenta resetear el id de un bullEye con el nombre del objeto que lo lleva.
    //Solo pasa cuando el bulleEye es un hijo. objeto.Name=bulleEye_1.1(tier._id).
    void Reset()
    {
        // Takes the number after the first underscore. A name with no underscore, or a non-integer
        // such as "1.1", makes this throw.
        id = Int32.Parse(gameObject.name.Split('_')[1]);
    }
}
