/*
 * Tracks and drives scene loading on top of a SceneLoader found on the same GameObject. Main-scene
 * requests pass straight to that loader. Additive scenes loaded one at a time are also pushed onto
 * a stack, so they can later be unloaded last-first or by name. Static events tell other
 * components when loading, additive loading or a challenge has finished, and the Launch methods
 * raise them. Shortcut properties such as goToCarDetails and idCarToShow carry a pending
 * destination across a main-scene load until ClearShortcuts resets them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable()]
public class AditiveScene
{
  public string name;
  public AsyncOperation asyncOperation = null;
  [HideInInspector]
  public float asyncProgress = 0f; //Gets update from SceneLoader
  [HideInInspector]
  public AdvScene sceneType;


  public AditiveScene( String name, AdvScene sceneType )
  {
    this.name = name;
    this.sceneType = sceneType;
  }

  public AditiveScene( AdvScene scene )
  {
    // The name comes from SceneLoader.AditiveSceneToName, and that name is what ManagerScenes
    // compares when it unloads by name.
    this.name = SceneLoader.AditiveSceneToName( scene );
    this.sceneType = scene;
  }
}


public class ManagerScenes : Singleton<ManagerScenes>
{
  public delegate void FinishedLoadingCallback();
  public static event FinishedLoadingCallback OnFinishedLoading;

  public delegate void FinishedLoadingAditiveCallback();
  public static event FinishedLoadingAditiveCallback OnFinishedLoadingAditive;

  public delegate void FinishedLoadingChallengeCallback( Challenge challenge );
  public static event FinishedLoadingChallengeCallback OnFinishedLoadingChallenge;

  public delegate void CarFinishedLoadingCallback();
  public event CarFinishedLoadingCallback OnCarFinishedLoading;

  public POIsMap poisMap;

  private SceneLoader sceneLoader;

  [HideInInspector]
  public bool mapFromRadar = false;

  [HideInInspector]
  public bool mapOpen = false;

  public enum SceneType
  {
    MAIN_SCENE,
    CHALLENGE
  }

  /// <summary>
  /// The most recently loaded additive scene is on top; the stack holds only scenes loaded through
  /// the single-scene LoadAditiveScene overload.
  /// </summary>
  private Stack<AditiveScene> aditiveSceneList = new Stack<AditiveScene>();

  public bool goToCarDetails { get; set; }
  public bool goToTierView { get; set; }
  public int idCarToShow { get; set; }

  public bool goToChallenge { get; set; }
  public ChallengeInfo challengeInfo { get; set; }



  void OnEnable()
  {
    // Needs a SceneLoader on this same GameObject, because every load, unload and progress call
    // below goes through it.
    sceneLoader = this.gameObject.GetComponent<SceneLoader>();
    SceneLoader.OnMainSceneLoaded += OnMainSceneLoaded;
  }

  void OnDisable()
  {
    SceneLoader.OnMainSceneLoaded -= OnMainSceneLoaded;
  }

  public void ClearShortcuts()
  {
    goToCarDetails = false;
    goToTierView = false;
    // -1 marks that no car is chosen.
    idCarToShow = -1;
    goToChallenge = false;
    challengeInfo = null;
  }

  public void SubscribeToOnMainSceneLoaded( SceneLoader.SceneLoadedCallback callback )
  {
    SceneLoader.OnMainSceneLoaded += callback;
  }

  public void UnsubscribeToOnMainSceneLoaded( SceneLoader.SceneLoadedCallback callback )
  {
    SceneLoader.OnMainSceneLoaded -= callback;
  }

  public void LoadMainScene( MainScene mainScene, bool requireAditive = true )
  {
    sceneLoader.LoadMainScene( mainScene, requireAditive );
  }


  public void LoadAditiveScene( AditiveScene aditiveScene, bool requireAditive = true )
  {
    sceneLoader.LoadAdditiveScene( aditiveScene, requireAditive );
    aditiveSceneList.Push( aditiveScene );
  }

  /// <summary>
  /// Scenes loaded through this overload are not pushed onto the stack, so UnloadLastSceneAditive
  /// and the name-based unloads never see them.
  /// </summary>
  public void LoadAditiveScene( AditiveScene[] aditiveScene )
  {
    sceneLoader.LoadAdditiveScene( aditiveScene, true );
  }

  public void UnloadLastSceneAditive()
  {
    if ( aditiveSceneList.Count > 0 )
    {
      AditiveScene aditive = aditiveSceneList.Pop();
      sceneLoader.UnloadAdditiveScene( aditive );
    }
  }

  /// <summary>
  /// Pops entries until the first one whose name matches and unloads it. The non-matching entries
  /// it popped are then pushed back, so the rest keep their order. Example: with a stack of A
  /// (top), B, C and the name B, A goes to the buffer, B is unloaded and A is pushed back, leaving
  /// A, C. With no match, every entry is popped and restored and nothing is unloaded.
  /// </summary>
  public void UnloadSceneAditive( String nameAditive )
  {
    if ( aditiveSceneList.Count > 0 )
    {
      List<AditiveScene> buffer = new List<AditiveScene>();
      for ( int i = 0, c = aditiveSceneList.Count; i < c; i++ )
      {
        AditiveScene aditiveScene = aditiveSceneList.Pop();
        if ( aditiveScene.name == nameAditive )
        {
          sceneLoader.UnloadAdditiveScene( aditiveScene );
          break;
        }
        buffer.Add( aditiveScene );
      }

      //Revert the buffer to originar stack order
      for ( int i = buffer.Count -1, s = 0; i >= s; i-- )
      {
        aditiveSceneList.Push( buffer[ i ] );
      }
    }
  }

  /// <summary>
  /// Uses the same pop-and-restore walk as the string overload but matches on escene.name, so a
  /// different AditiveScene instance with the same name removes the stored one.
  /// </summary>
  public void UnloadSceneAditive( AditiveScene escene )
  {
    if ( aditiveSceneList.Count > 0 )
    {
      List<AditiveScene> buffer = new List<AditiveScene>();
      for ( int i = 0, c = aditiveSceneList.Count; i < c; i++ )
      {
        AditiveScene aditiveScene = aditiveSceneList.Pop();
        if ( aditiveScene.name == escene.name )
        {
          sceneLoader.UnloadAdditiveScene( aditiveScene );
          break;
        }
        buffer.Add( aditiveScene );
      }

      //Revert the buffer to originar stack order
      for ( int i = buffer.Count - 1, s = 0; i >= s; i-- )
      {
        aditiveSceneList.Push( buffer[ i ] );
      }
    }
  }

  public MainScene GetCurrentMainScene()
  {
    return sceneLoader.currentMainScene;
  }

  public AdvScene GetCurrentAditiveScene()
  {
    return sceneLoader.currentAditiveScene;
  }

  public void LaunchOnFinishedLoading()
  {
    if ( OnFinishedLoading != null )
      OnFinishedLoading();
  }

  public void LaunchOnFinishedLoadingAditive()
  {
    if ( OnFinishedLoadingAditive != null )
      OnFinishedLoadingAditive();
  }

  public void LaunchOnFinishedLoadingChallenge( Challenge challenge )
  {
    if ( OnFinishedLoadingChallenge != null )
      OnFinishedLoadingChallenge( challenge );
  }

  /// <summary>
  /// Unlike the other three events, this one belongs to the instance rather than being static.
  /// </summary>
  public void LaunchOnCarFinishedLoading()
  {

    if ( OnCarFinishedLoading != null )
      OnCarFinishedLoading();
  }

  /// <summary>
  /// Returns null when the stack is empty and leaves the top entry in place.
  /// </summary>
  public AditiveScene GetLastAditiveScene()
  {
    AditiveScene scene = null;
    if ( aditiveSceneList.Count > 0 )
    {
      scene = aditiveSceneList.Peek();
    }
    return scene;
  }

  #region EventsListeners

  public void OnMainSceneLoaded( MainScene mainScene )
  {

  }

  #endregion

  #region WrapperMethodsForGOTOs

  public void LoadMap()
  {
    LoadAditiveScene( new AditiveScene( AdvScene.MAP ), true );
  }

  /// <summary>
  /// Sets the car-details shortcut and the car id before requesting the main menu; both stay set
  /// until ClearShortcuts runs.
  /// </summary>
  public void GoToGarage( CarInfo carInfo )
  {
    goToCarDetails = true;
    idCarToShow = carInfo.ID;
    sceneLoader.LoadMainScene( MainScene.MAIN_MENU );
  }

  public void GoToGarage( int carId )
  {
    goToCarDetails = true;
    idCarToShow = carId;
    sceneLoader.LoadMainScene( MainScene.MAIN_MENU );
  }

  public void GoTo2Game()
  {
    sceneLoader.LoadMainScene( MainScene.GAME );
  }

  public float CurrentAsyncProgress()
  {
    float progress = sceneLoader.asyncProgress;
    return progress;
  }
  #endregion
}
