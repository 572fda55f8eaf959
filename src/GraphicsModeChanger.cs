/*
 * Static helpers that apply a Quality level to the screen resolution, to tire-mark creation and to
 * the car camera's per-layer culling distances. ChangeResolution reads the resolution that
 * QualityManager captured in OnEnable, so that must have run first. ChangeCarCamera rebuilds a
 * 32-entry distance array on every call, so no distance from an earlier quality setting carries
 * over.
 */
using UnityEngine;

[ExecuteInEditMode]
public static class GraphicsModeChanger {

	//    - Nivel de detalle de los shader si >= LOD100 Activado si < LOD100 Desactivado
	static int HIGH_LOD = 100;
	static int LOW_LOD = 50;

	static float HIGH_FARCLIP = 200;
	/// <summary>
	/// Both far clip values are equal, so quality changes only the per-layer distances, not the far
	/// plane.
	/// </summary>
	static float LOW_FARCLIP = 200;
	static float LOW_RESOLUTION = 0.7f;
	
	/// <summary>
	/// Layer indices into the 32-entry culling array, so each must be below 32.
	/// </summary>
	static int[] CITY_LAYERS = new int[]{ 10, 15, 24 };
	static int[] PROPS_LAYERS = new int[]{ 16, 25, 8 };
	static int[] BADGES_LAYERS = new int[]{ 13 };
	
	static float DEFAULT_CULLING = 100f;
	static float CITY_CULLING = 500f;
	static float PROPS_CULLING = 130f;
	static float BADGES_CULLING = 250f;


	static float[] LAYERCULLING;

	public static void ChangeShaderMode(Shader[] shaders, Quality qualityMode){
	}

	// - Cambiar la resolucion del juego -
	public static void ChangeResolution(Quality qualityMode) {
		switch(qualityMode){
		case Quality.HIGH:
			Vector2 resolution = Singleton<QualityManager>.instance.deviceResolution;
			Screen.SetResolution (Mathf.RoundToInt(resolution.x), Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.y), true);
			QualitySettings.masterTextureLimit = 0;

			break;
		case Quality.LOW:
			// Scales the resolution captured at startup, so repeated LOW calls give the same size.
			Screen.SetResolution (Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.x * LOW_RESOLUTION), Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.y * LOW_RESOLUTION), true);
			QualitySettings.masterTextureLimit = 0;
			break;
		}
	}

	internal static void ChangeTireMarks (Quality quality)
	{
		if(quality == Quality.LOW)
			TireMarkCreate.disableOnStart = true;
		else
			TireMarkCreate.disableOnStart = false;
	}

	// - Cambiar la camara del coche -
	public static void ChangeCarCamera(Quality qualityMode, Camera carCamera) {
		int i;

		// Unity takes one distance per layer, 32 in all. Layers not listed below keep
		// DEFAULT_CULLING of 100.
		LAYERCULLING = new float[32];

		for (i = 0; i < LAYERCULLING.Length; i++) 
		{
			LAYERCULLING[i] = DEFAULT_CULLING;
		}

		switch(qualityMode){
		case Quality.HIGH:
			for(i = 0; i < CITY_LAYERS.Length; i++)
			{
				LAYERCULLING[ CITY_LAYERS[i] ] = CITY_CULLING;
			}
			for(i = 0; i < PROPS_LAYERS.Length; i++)
			{
				LAYERCULLING[ PROPS_LAYERS[i] ] = PROPS_CULLING;
			}
			for(i = 0; i < BADGES_LAYERS.Length; i++)
			{
				LAYERCULLING[ BADGES_LAYERS[i] ] = BADGES_CULLING;
			}
			carCamera.farClipPlane = HIGH_FARCLIP;
			break;
		case Quality.LOW:
			// In LOW, city layers drop from 500 to the props distance of 130, so they disappear
			// sooner; badges keep 250.
			for(i = 0; i < CITY_LAYERS.Length; i++)
			{
				LAYERCULLING[ CITY_LAYERS[i] ] = PROPS_CULLING;
			}
			for(i = 0; i < PROPS_LAYERS.Length; i++)
			{
				LAYERCULLING[ PROPS_LAYERS[i] ] = PROPS_CULLING;
			}
			for(i = 0; i < BADGES_LAYERS.Length; i++)
			{
				LAYERCULLING[ BADGES_LAYERS[i] ] = BADGES_CULLING;
			}
			carCamera.farClipPlane = LOW_FARCLIP;
			break;
		}

		carCamera.layerCullDistances = LAYERCULLING;

	}
}
