/*
 * When any collider enters this trigger, moves the selected car back to the last interaction point
 * and resets its camera. It then additively loads the loading scene and, two seconds later, asks
 * the scene manager to finish loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CarLifeGuard : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Transform carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;

        carTransform.position = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position;
        carTransform.rotation = Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation;

        Singleton<ManagerCarLoader>.instance.selectedCarStatus.ResetCameraPosition();

        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);

        StartCoroutine(UnloadLoadingScene());
    }

    IEnumerator UnloadLoadingScene()
    {
        yield return new WaitForSeconds(2);
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoading();
    }
}
