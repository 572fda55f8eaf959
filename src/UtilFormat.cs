using UnityEngine;
using UnityEngine.UI;

using System.IO;

public class UtilFormat
{
    /// <param name="txtToChange">A que componente modificar el texto</param>
    /// <param name="textStart">Texto inicial</param>
    /// <param name="txtColored">Texto que quieres cambiar de color</param>
    /// <param name="textEnd">Texto final</param>
    /// <param name="colorToMiddle">Color a aplciar</param>
    public static void FormatMiddleWords(UILabel txtToChange, string textStart, string txtColored, string textEnd, Color colorBase, Color colorToMiddle)
    {
        // NGUI markup: [RRGGBBAA] opens a color and [-] closes it, so opaque red text becomes
        // [FF0000FF]text[-].
        txtToChange.text = "[" + HexConverter(colorBase) + "]" + textStart + "[-][" + HexConverter(colorToMiddle) + "]" + txtColored + "[-][" + HexConverter(colorBase) + "]" + textEnd + "[-]";
    }

    /// <param name="txtToChange">A que componente modificar el texto</param>
    /// <param name="txtColored">Texto que quieres cambiar de color</param>
    /// <param name="textEnd">Texto final</param>
    /// <param name="colorToMiddle">Color a aplicar</param>
    public static void FormatFirstWords(UILabel txtToChange, string textEnd, string txtColored, Color colorBase, Color colorToMiddle)
    {
        // The colored part comes first, yet textEnd is still the second argument and txtColored
        // the third.
        FormatMiddleWords(txtToChange, string.Empty, txtColored, textEnd, colorBase, colorToMiddle);
    }

    /// <param name="txtToChange">A que componente modificar el texto</param>
    /// <param name="textStart">Texto inicial</param>
    /// <param name="txtColored">Texto que quieres cambiar de color</param>
    /// <param name="colorToMiddle">Color a aplicar</param>
    public static void FormatLastWords(UILabel txtToChange, string textStart, string txtColored, Color colorBase, Color colorToMiddle)
    {
        FormatMiddleWords(txtToChange, textStart, txtColored, string.Empty, colorBase, colorToMiddle);
    }

    public static void FormatMultipleText(UILabel txtToChange, string[] words, Color[] colorToApply)
    {
        // With mismatched lengths only an error is logged, and the label keeps its old text.
        if (words.Length == colorToApply.Length)
        {
            string temp = string.Empty;
            txtToChange.text = string.Empty;
            for (int i = 0, j = words.Length; i < j; i++)
            {
                // Built in a local string and assigned once, so the label changes a single time.
                temp += "[" + HexConverter(colorToApply[i]) + "]" + words[i] + "[-]";
            }
            txtToChange.text = temp;
        }
        else
        {
            Logger.LogError("Textos y colores deben tener el mismo indice");
        }

    }



    public static void FormatFromWords(UILabel txtToChange, string completeText, params TextFormat[] words)
    {
        string txtToCh = completeText;

        txtToChange.text = string.Empty;

        for (int i = 0, j = words.Length; i < j; i++)
        {
            // Each entry replaces every exact-case occurrence, and later entries also match text
            // inside markup added by earlier ones. An empty txtColored makes Replace throw.
            txtToCh = txtToCh.Replace(words[i].txtColored, "[" + HexConverter(words[i].colorToApply) + "]" + words[i].txtColored + "[-]");
        }

        txtToChange.text = txtToCh;
    }

    #region UITEXTCOMPONENTS
    /// <param name="txtToChange">A que componente modificar el texto</param>
    /// <param name="textStart">Texto inicial</param>
    /// <param name="txtColored">Texto que quieres cambiar de color</param>
    /// <param name="textEnd">Texto final</param>
    /// <param name="colorToApply">Color a aplicar</param>
    public static void FormatMiddleWords(Text txtToChange, string textStart, string txtColored, string textEnd, Color colorToApply)
    {
        // Unity UI rich text takes the same eight hex digits after '#', e.g. <color=#FF0000FF>.
        string temp = "<color=#" + HexConverter(colorToApply) + ">{0}</color>";
        txtToChange.text = textStart + string.Format(temp, txtColored) + textEnd;
    }

    /// <param name="txtToChange">A que componente modificar el texto</param>
    /// <param name="txtColored">Texto que quieres cambiar de color</param>
    /// <param name="textEnd">Texto final</param>
    /// <param name="colorToApply">Color a aplicar</param>
    public static void FormatFirstWords(Text txtToChange, string textEnd, string txtColored, Color colorToApply)
    {
        FormatMiddleWords(txtToChange, string.Empty, txtColored, textEnd, colorToApply);
    }

    /// <param name="txtToChange">A que componente modificar el texto</param>
    /// <param name="textStart">Texto inicial</param>
    /// <param name="txtColored">Texto que quieres cambiar de color</param>
    /// <param name="colorToApply">Color a aplicar</param>
    public static void FormatLastWords(Text txtToChange, string textStart, string txtColored, Color colorToApply)
    {
        FormatMiddleWords(txtToChange, textStart, txtColored, string.Empty, colorToApply);
    }

    public static void FormatMultipleText(Text txtToChange, string[] words, Color[] colorToApply)
    {
        if (words.Length == colorToApply.Length)
        {
            string temp = string.Empty;
            // Unlike the NGUI version, this clears the label and then appends each word, so the
            // text is rewritten on every pass.
            txtToChange.text = string.Empty;
            for (int i = 0, j = words.Length; i < j; i++)
            {
                temp = "<color=#" + HexConverter(colorToApply[i]) + ">{0}</color>";
                txtToChange.text += string.Format(temp, words[i]);
            }
        }
        else
        {
            Logger.LogError("Textos y colores deben tener el mismo indice");
        }

    }

    #endregion



    public static string toUpperCase(string sentence, string word)
    {
        // Replaces every exact-case occurrence of word. An empty word makes Replace throw.
        return sentence.Replace(word, word.ToUpper());
    }
    public static string toUpperCase(string sentence, string[] words)
    {
        string phrase = sentence;
        // Words apply in order, so each later word sees the result of the earlier ones.
        foreach (string s in words)
        {
            phrase = toUpperCase(phrase, s);
        }
        return phrase;
    }

    public static string ToLowerCase(string sentence, string word)
    {
        return sentence.Replace(word, word.ToLower());
    }
    public static string ToLowerCase(string sentence, string[] words)
    {
        string phrase = sentence;
        foreach (string s in words)
        {
            phrase = ToLowerCase(phrase, s);
        }
        return phrase;
    }



    /// <summary>
    /// Return Hex value from Color
    /// </summary>
    /// <param name="c">Color</param>
    static string HexConverter(Color c)
    {
        // Returns eight hex digits with alpha last and no '#': opaque white is FFFFFFFF.
        return ColorUtility.ToHtmlStringRGBA(c);
    }

    public static string LoadFileLikeString(string fileName)
    {
        // Reads the whole file at once, and a missing file throws.
        return File.ReadAllText(fileName);
    }
}
