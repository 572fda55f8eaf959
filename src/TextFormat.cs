/*
 * Plain data holder pairing a piece of text with the color to draw it in.
 */
using UnityEngine;

public class TextFormat
{
	public string txtColored;    
    public Color colorToApply;

    public TextFormat(string txtColored, Color colorToApply)
    {
        this.txtColored = txtColored;
        this.colorToApply = colorToApply;
    }
}
