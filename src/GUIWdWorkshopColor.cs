/*
 * One color cell in the workshop grid. A click raises the static OnWorkShopBackgroundPicked event
 * with the cell itself, which GUIControllerWorkshop handles. The controller then calls Refresh on
 * every cell to redraw the current-color, price and selection markers. Cells created through
 * InicialiceDefault keep the default badge and never show a price.
 */
using UnityEngine;

public delegate void WorkShopBackgroundPicked(GUIWdWorkshopColor workShopbackground);

public class GUIWdWorkshopColor : MonoBehaviour 
{
	public UISprite spColor;
	public UIWidget wdSelectedColor;
	public UIWidget wdPrice;
	public UILabel lblPrice;
	public UIWidget wdCurrent;
	public UIWidget wdDefault;


	public ColorInfo colorInfo;
	private bool isDefault;

	public static event WorkShopBackgroundPicked OnWorkShopBackgroundPicked;

	private GUIAudioButton audioButton;

	void Awake(){
		audioButton = GetComponent<GUIAudioButton>();
	}
	
	public void Clicked()
	{
		if (OnWorkShopBackgroundPicked != null)
		    OnWorkShopBackgroundPicked(this);
	}

	public void Inicialice(ColorInfo colorInfo)
	{
		this.colorInfo = colorInfo;
		PaintBackgroundSprite ();
		wdDefault.gameObject.SetActive(false);
		isDefault = false;
	}

	public void InicialiceDefault(ColorInfo colorInfo)
	{
		Inicialice (colorInfo);
		wdDefault.gameObject.SetActive(true);
		isDefault = true;
	}

	public void UnSelect()
	{
		wdSelectedColor.gameObject.SetActive (false);
	}
	
	public void Select()
	{
		wdSelectedColor.gameObject.SetActive (true);
	}

	/// <summary>
	/// Clears all markers, then sets them again. The car's current color shows the current marker,
	/// and otherwise an unowned color shows its price. When this cell equals the selection, it
	/// adopts the selectedColor instance, so later status changes made on that object are seen
	/// here.
	/// </summary>
	public void Refresh(ColorInfo selectedColor,ColorInfo lastColor)
	{
		wdCurrent.gameObject.SetActive (false);
		wdPrice.gameObject.SetActive (false);
		wdSelectedColor.gameObject.SetActive (false);
		
		if (colorInfo.Equals(lastColor)) {
			wdCurrent.gameObject.SetActive (true);
			wdPrice.gameObject.SetActive (false);
			audioButton.guiAudioClip = GUIAudioClip.neutralClic;
		}
		else if(colorInfo.status==PurchaseStatus.NotPurchase){
			wdPrice.gameObject.SetActive (true);
			lblPrice.text = colorInfo.price.ToString("N0",Singleton<GUIUtils>.instance.ci);
			audioButton.guiAudioClip = GUIAudioClip.neutralClic;
		}else
		{
			wdPrice.gameObject.SetActive (false);
			audioButton.guiAudioClip = GUIAudioClip.neutralClic;
		}

		
		
		if(selectedColor != null && colorInfo.Equals(selectedColor))
		{
			wdSelectedColor.gameObject.SetActive (true);
			colorInfo = selectedColor;
		}
		else
		{
			wdSelectedColor.gameObject.SetActive (false);
		}

		// Default cells re-run InicialiceDefault to repaint their sprite and keep the default
		// badge, with the price hidden.
		if(isDefault)
		{
			wdPrice.gameObject.SetActive (false);
			InicialiceDefault(colorInfo);
		}
		
	}
	
	/// <summary>
	/// Materials whose name contains "Glass" use one shared sprite tinted with the high material's
	/// color. Any other material's name is used directly as the sprite name.
	/// </summary>
	private void PaintBackgroundSprite()
	{
		var atlasName = colorInfo.material.name;
		
		if(atlasName.Contains("Glass"))
		{
			spColor.spriteName = "M_GlassColor_00";
			var color = colorInfo.material.materialHigh.color;
			color.a = 255;
			spColor.color = color;
		}
		else
		{
			spColor.spriteName = atlasName;
		}
		
		
		
	}
}
