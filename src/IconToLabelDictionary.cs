/*
 * Maps sprite names to single-letter labels through one static lookup table.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconToLabelDictionary : MonoBehaviour
{
    public static Dictionary<string, string> iconLabelDictionary = new Dictionary<string, string>{
       {"key1","A"},{"key2", "B"},{"key3","C"},{"key4","D"},{"key5","E"},{"key6","F"},{"key7","G"},{"key8","H"},{"key9","I"},{"key10","J"}
    };

    /// <summary>
    /// Throws KeyNotFoundException for any name outside key1 to key10, and ArgumentNullException
    /// for null.
    /// </summary>
    public static string SpriteNameToLabel(string spriteName){
        return iconLabelDictionary[spriteName];
    }
}
