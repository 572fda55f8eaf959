// Stand-in for NGUI's NGUITools helpers and its Localization (key -> text in the current language).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
	public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

	// As NGUI: deactivating turns off the object only; activating also turns on its children when all of them are off.
	public static void SetActive(GameObject go, bool state, bool compatibilityMode = true)
	{
		if (go == null) return;
		if (state) Activate(go.transform, compatibilityMode);
		else go.SetActive(false);
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		t.gameObject.SetActive(true);
		if (!compatibilityMode) return;
		for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i), true);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go == null) return null;
		go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

public static class Localization
{
	public delegate void OnLocalizeNotification();
	public static OnLocalizeNotification onLocalize;

	static bool mLoaded;
	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static string[] mLanguages;
	static string mLanguage;
	static int mIndex = -1;

	// Rows of the table: key -> one text per language; the row "KEY" names the languages. Without a set table, Resources "Localization" (CSV, as NGUI) is read once.
	public static Dictionary<string, string[]> dictionary
	{
		get { Load(); return mDictionary; }
		set
		{
			mLoaded = true;
			mDictionary = value ?? new Dictionary<string, string[]>();
			mLanguages = mDictionary.TryGetValue("KEY", out string[] l) ? l : null;
			Select();
		}
	}

	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	public static string language
	{
		// NGUI keeps the chosen language in PlayerPrefs under "Language". This stub stores
		// nothing, so each run starts at the table's first language, or at "English" when there is
		// no table.
		get { Load(); return mLanguage ??= mLanguages != null && mLanguages.Length > 0 ? mLanguages[0] : "English"; }
		set
		{
			Load();
			if (mLanguage == value) return;
			mLanguage = value;
			Select();
			onLocalize?.Invoke();
			foreach (UIRoot root in UIRoot.list.ToArray()) if (root != null) root.BroadcastMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static string Get(string key)
	{
		Load();
		if (key == null || mIndex < 0 || !mDictionary.TryGetValue(key, out string[] vals) || vals.Length == 0) return key;
		return mIndex < vals.Length && !string.IsNullOrEmpty(vals[mIndex]) ? vals[mIndex] : vals[0];
	}

	static void Select() { mIndex = mLanguages == null || mLanguage == null ? -1 : System.Array.IndexOf(mLanguages, mLanguage); }

	static void Load()
	{
		if (mLoaded) return;
		mLoaded = true;
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		string text = asset != null ? asset.text : null;
		if (string.IsNullOrEmpty(text)) return;
		Dictionary<string, string[]> d = new Dictionary<string, string[]>();
		foreach (List<string> row in ReadCSV(text)) if (row.Count > 1 && row[0] != "") d[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
		dictionary = d;
	}

	static List<List<string>> ReadCSV(string s)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= s.Length; i++)
		{
			char c = i < s.Length ? s[i] : '\n';
			if (quoted)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') { cell.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
			else if (c == '\n') { row.Add(cell.ToString().TrimEnd('\r')); cell.Clear(); rows.Add(row); row = new List<string>(); }
			else cell.Append(c);
		}
		return rows;
	}
}
