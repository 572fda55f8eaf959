using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Owns the photo mission list and the daily photo choice.
/// </summary>
public class Photos : MonoBehaviour {
	
	public delegate void PhotosReloadCallBack();
	public static PhotosReloadCallBack OnPhotosReload;

	public List<PhotoInfo> photoInfos;
	public PhotoInfo dailyPhoto;

	// OnEnable
	void OnEnable(){
		PhotoInfo.OnPhotoCompleted += PhotoCompleted;

		AutoLoad.OnAutoLoadSignal += Load;
		ManagerTime.OnNewDay += OnNewDay;
		// Loads at once and again on every AutoLoad signal.
		Load();
	}

	// OnDisable
	void OnDisable(){
		PhotoInfo.OnPhotoCompleted -= PhotoCompleted;

		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerTime.OnNewDay -= OnNewDay;
    }

	// Cargar todas las fotos
	void Load () {
		foreach (PhotoInfo pi in photoInfos) {
			pi.Load();
		}
	}
	// Guardar todas las fotos
	void Save() {
		foreach (PhotoInfo pi in photoInfos) {
			pi.Save();
		}
	}
	// - Devuelve el numero total de fotos completadas -
	public int PhotosCompleted () {
		return Array.FindAll(photoInfos.ToArray(), x => x.completed).Length;
	}


	// - Callback cuando se completa una foto y lo que hay que hacer -
	void PhotoCompleted (PhotoInfo photoInfo) {
		// Reloads from storage the list's own copy of the photo, which may be a different instance
		// from the one that fired. Throws if the id is not in the list.
		PhotoInfo pi = Array.Find(photoInfos.ToArray(), x => x.id == photoInfo.id);
		pi.Load();
	}

	// Devuelve la fotoInfo asociada a ese id, null si no lo encuentra
	public PhotoInfo GetPhotoById (string id) {
		PhotoInfo pi = Array.Find(photoInfos.ToArray(), x => x.id == id);
		return pi;
	}

	// - Choose the Daily Photo -

	public PhotoInfo ChooseDailyPhoto () {
		// With no current dailyPhoto the list stays empty and the indexer throws; with only one
		// photo it does too. Otherwise the pick always differs from the previous one.
		List<PhotoInfo> candidates = new List<PhotoInfo>();
		if (this.dailyPhoto != null) {
			candidates.AddRange(Array.FindAll(photoInfos.ToArray(),
			                                  x => x.id != this.dailyPhoto.id));
		}
		this.dailyPhoto = candidates[Random.Range(0, candidates.Count)];
		return this.dailyPhoto;
	}

	// - Reload all photos for new chronometer day
	public void ReloadPhotos(){
		// Clears all progress and persists it before notifying listeners.
		foreach (PhotoInfo pi in photoInfos) {
			pi.completed = false;
			pi.visitToday = false;
			pi.Save();
		}

		if (OnPhotosReload != null) {
			OnPhotosReload();
		}
	}

	// - OnNewDay -
	void OnNewDay () {
		foreach (PhotoInfo pi in photoInfos) {
			pi.CleanVisitToday ();
		}
	}
}
