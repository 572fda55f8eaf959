/*
 * The shared UI palette is kept as inspector-editable colours built from hex RGB. Game enums are
 * turned into sprite names or localization keys by lower-casing the enum name after a fixed
 * prefix. The two effects run as coroutines on this singleton and are tracked per target object in
 * one dictionary, so a new effect on a label or sprite stops the earlier one. Both effects advance
 * on unscaled time, so they keep running while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The UI palette, number format, count-up and fill effects, and the sprite, icon and localization keys for game enums.
public class GUIUtils : Singleton<GUIUtils>
{
	public struct IconAndColor
	{
		public string icon;
		public Color color;
	}

	/// <summary>
	/// The invariant culture keeps the "N0" grouping the same on every device, e.g. 12345 becomes
	/// "12,345".
	/// </summary>
	public CultureInfo ci { get { return CultureInfo.InvariantCulture; } }

	public Color Negro = C(0x1E1E1E), NegroAlpha = new Color(0f, 0f, 0f, 0.5f), Blanco = Color.white;
	public Color GrisDeseleccionado = C(0x9A9A9A), GrisOscuro = C(0x5A5A5A), GrisClaroTickets = C(0xC8C8C8), GrisClaroFill = C(0xDCDCDC);
	public Color VerdeAguaClaro = C(0x3FE0C5), VerdeAguaOscuro = C(0x21A892), VerdeAguaMuyClaro = C(0xA8F3E6);
	public Color VerdePruebaJugada = C(0x6CC04A), VerdeSearchReward = C(0x4CD964);
	public Color RojoPrincipal = C(0xE84A3C), RojoReborde = C(0xA82E23), AzulT1 = C(0x3A8FE0);
	public Color MisionNaranjaBase = C(0xF5A623), MisionNaranjaBorde = C(0xC27C0E), MisionNaranjaCrono = C(0xFFD08A);
	public Color MisionRojoFondo = C(0xE84A3C), MisionRojoBorde = C(0xA82E23), MisionRojoTitulo = C(0xFFFFFF);
	public Color MisionVerdeBase = C(0x6CC04A), MisionVerdeTitulo = C(0xFFFFFF), MisionVerdeCrono = C(0xC9F2B4), MisionVerdeMuyBorde = C(0x3E8A22);
	public Color MisionMarronIcono = C(0x7A4B22);
	public Color BulleyeGold = C(0xFFD700), BulleyeSilver = C(0xC0C0C0), BulleyeBronce = C(0xCD7F32);
	public Color PhotoNotCollected = C(0x8C8C8C), hardCurrencyAmount = C(0xFFC629), hardCurrencyIconL = C(0xF5A623), blueprintAmount = C(0x3A8FE0);

	readonly Dictionary<Object, Coroutine> effects = new Dictionary<Object, Coroutine>();

	/// <summary>
	/// Unpacks 0xRRGGBB with alpha left at 1. For 0xCD7F32, red is 0xCD=205, so 205/255≈0.80; green
	/// is 0x7F=127, so ≈0.50; blue is 0x32=50, so ≈0.20.
	/// </summary>
	static Color C(int rgb)
	{
		return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
	}

	// Counts the label up (or down) from 'from' by 'delta' over 'seconds'; a new effect on the same label replaces the old one.
	public void ChangeCurrencyEffect(UILabel label, int from, int delta, string suffix, string prefix, float seconds)
	{
		// With from 100 and delta 50, t=0.5 shows 125. The last step always applies t=1, so the
		// label ends exactly at from+delta.
		Run(label, Animate(seconds, t => label.text = prefix + Mathf.RoundToInt(from + delta * t).ToString("N0", ci) + suffix));
	}

	// Moves the sprite's fill from 'from' by 'delta' over 'seconds'.
	public void ChangeFillEffect(UISprite sprite, float from, float delta, float seconds)
	{
		Run(sprite, Animate(seconds, t => sprite.fillAmount = from + delta * t));
	}

	void Run(Object target, IEnumerator effect)
	{
		Coroutine running;
		// Entries stay in the dictionary after an effect ends, so it holds one entry for every
		// target that has ever been animated.
		if (effects.TryGetValue(target, out running) && running != null)
			StopCoroutine(running);
		effects[target] = StartCoroutine(effect);
	}

	static IEnumerator Animate(float seconds, System.Action<float> apply)
	{
		// When seconds is 0 or less, the loop is skipped and only the final value is applied,
		// which avoids dividing by zero.
		for (float t = 0f; t < seconds; t += Time.unscaledDeltaTime)
		{
			apply(t / seconds);
			yield return null;
		}
		apply(1f);
	}

	public string CreditStoreToKey(CreditStore creditStore)
	{
		return "SpCreditStore_" + creditStore;
	}

	// Blueprint n belongs to car n, so its sprite is that car's icon.
	public string GetBluePrintFromCurrencyType(CurrencyType currencyType)
	{
		// BLUE_PRINT_3 gives "CarIconAlpha_3". Other currency values are formatted the same way
		// with their own number.
		return "CarIconAlpha_" + (int)currencyType;
	}

	public static string GetChallengeIconByChallengeType(ChallengeType challengeType)
	{
		return "ic_" + challengeType.ToString().ToLower();
	}

	public string GetChallengeIconFromChallengeType(ChallengeType challengeType)
	{
		return GetChallengeIconByChallengeType(challengeType);
	}

	public string GetChallengeKeyFromChallengeType(ChallengeType challengeType)
	{
		return "challenge_" + challengeType.ToString().ToLower();
	}

	public IconAndColor GetCurrencyIconAndColor(RoulettePrizeType prizeType)
	{
		// The icon name comes from the prize type's name. Only the colour depends on the case, and
		// any type not listed gets the light grey.
		IconAndColor result = new IconAndColor { icon = "ic_" + prizeType.ToString().ToLower() };
		switch (prizeType)
		{
			case RoulettePrizeType.BLUE_PRINT: result.color = blueprintAmount; break;
			case RoulettePrizeType.HARD_CURRENCY: result.color = hardCurrencyIconL; break;
			case RoulettePrizeType.POWER_UP: result.color = AzulT1; break;
			default: result.color = GrisClaroTickets; break;
		}
		return result;
	}

	public static string MissionToKey(MissionType mission)
	{
		return "mission_" + mission.ToString().ToLower();
	}

	// A format string: {0} is the target, and {1} the breakable's name for breakable missions.
	public static string MissionToDescriptionKey(MissionType mission)
	{
		return MissionToKey(mission) + "_description";
	}

	public string GetIconKeyFromMission(MissionType mission)
	{
		return "ic_" + MissionToKey(mission);
	}

	public string GetBreakableStringFromBreakableMission(MissionBreakableType breakable)
	{
		// Unlike the key helpers above, this method and the next return localized text rather than
		// a key.
		return Localization.Get("breakable_" + breakable.ToString().ToLower());
	}

	public string GetCarPaintPartKeyFromCarPart(CarPart carPart)
	{
		return Localization.Get("workshop_part_" + carPart.ToString().ToLower());
	}
}
