/*
 * On Awake, logs a red warning and loads every scene named in EscenasAditivas additively, in array
 * order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TEMP_cargadoraditivo : MonoBehaviour
{
    public string[] EscenasAditivas;

    void Awake()
    {
        Logger.Log("Actualizar cargado de escenas aditivas para que salga panel de loading. Actualmente si se integra el coche no se instancia donde debe, se cae al vacio", Color.red);
        for (int i = 0, j = EscenasAditivas.Length; i < j; i++)
        {
            SceneManager.LoadScene(EscenasAditivas[i],LoadSceneMode.Additive);
        }
    }
}
