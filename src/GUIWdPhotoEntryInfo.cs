/*
 * Colours the entry panel of a photo challenge. UpdateInfo switches the completed and
 * not-completed camera icons from photoInfo.completed and applies one of two palettes to the
 * title, play button and icons. Daily-mission photos get the special-photo title, a white frame
 * and an aqua play button. Other photos get the regular title on red, a white button and grey
 * shades.
 */
using UnityEngine;

public class GUIWdPhotoEntryInfo : MonoBehaviour {

    //OBJETOS TITULO
    [Header("Marco superior")]
    public UISprite spTitle;
    public UISprite spTitleBar;
    public UILabel lbTitle;

    //OBJETOS PULSAR PARA JUGAR
    [Header("Recuadro del boton")]
    public UISprite spButtonPlay;
    /// <summary>
    /// Every sprite and label in these arrays takes the same colour, so entries can be added in the
    /// inspector without code changes.
    /// </summary>
    public UISprite[] spButtonPlayDark;
    public UISprite spButtonPlayBar;
    public UILabel[] buttonIcons;

    //OBJETOS CAMARA
    [Header("Cuadro del icono de la camara")]
    public UILabel icCamera;
    public UILabel icCompleted;
    public UIWidget icNotCompleted;

	
	public void UpdateInfo (PhotoInfo photoInfo) {

        // Exactly one of the two icons is active, matching the completed flag.
        NGUITools.SetActive(icCompleted.gameObject,photoInfo.completed);
        NGUITools.SetActive(icNotCompleted.gameObject,!photoInfo.completed);
        // Both branches colour every widget, so a reused panel switched between daily and regular
        // photos keeps no colour from the previous call.
        if (photoInfo.isDailyMission){
            lbTitle.text = Localization.Get("general_special_photo");
            spTitle.color = Singleton<GUIUtils>.instance.Blanco;
            spTitleBar.color = Singleton<GUIUtils>.instance.GrisClaroTickets;
            lbTitle.color = Singleton<GUIUtils>.instance.Negro;            
            spButtonPlay.color = Singleton<GUIUtils>.instance.VerdeAguaMuyClaro;
            foreach(UISprite item in spButtonPlayDark){
                item.color =  Singleton<GUIUtils>.instance.VerdeAguaClaro;
            }
            spButtonPlayBar.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;            
            foreach(UILabel item in buttonIcons){
                item.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
            }
            icCamera.color =  Singleton<GUIUtils>.instance.VerdeAguaMuyClaro;
        }else{
            lbTitle.text = Localization.Get("general_photo");
            spTitle.color = Singleton<GUIUtils>.instance.RojoPrincipal;
            spTitleBar.color = Singleton<GUIUtils>.instance.RojoReborde;
          
            lbTitle.color = Singleton<GUIUtils>.instance.Blanco;

            spButtonPlay.color = Singleton<GUIUtils>.instance.Blanco;

            foreach(UISprite item in spButtonPlayDark){
                item.color =  Singleton<GUIUtils>.instance.GrisClaroTickets;
            }
            spButtonPlayBar.color = Singleton<GUIUtils>.instance.GrisOscuro;

            foreach(UILabel item in buttonIcons){
                item.color = Singleton<GUIUtils>.instance.Negro;
            }

            icCamera.color =  Singleton<GUIUtils>.instance.GrisOscuro;
        }       

	}
}
