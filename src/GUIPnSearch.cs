using UnityEngine;
using System.Collections;

/// <summary>
/// Search challenge HUD: chronometer, target score, running total, and a "+N"/"N" row
/// (GUIWdSearchPartialScore) for each target or trap hit, hidden again after five seconds.
/// </summary>
public class GUIPnSearch : MonoBehaviour
{
	public UILabel lbChrono;
	public UILabel lbMiNScore;
	public UILabel lbTotalScore;

	[Header("Grid de puntuaciones parciales")]
	public UIGrid scoresGrid;
	public GameObject partialScoreEntry;

	float totalPoints = 0;

	public void UpdateChronometer(float seconds)
	{
		lbChrono.text = Converter.SecondsToRaceTime(seconds, true);
	}

	public void SetMinimunScore(float points)
	{
		totalPoints = 0;
		lbMiNScore.text = points.ToString ();
		lbTotalScore.text = "0";
	}

	/// <summary>
	/// Adds the points to the shown total (clamped at zero like the challenge's score) and shows a row.
	/// </summary>
	public void RecordDestructionStunt(float points)
	{
		totalPoints = Mathf.Max (0, totalPoints + points);
		lbTotalScore.text = totalPoints.ToString ();
		AddEntry (points);
	}

	/// <summary>
	/// Shows a preview row only; the total is left to Record.
	/// </summary>
	public void RegisterDestructionStunt(float points)
	{
		AddEntry (points);
	}

	void AddEntry(float points)
	{
		GUIWdSearchPartialScore entry = NGUITools.AddChild (scoresGrid.gameObject, partialScoreEntry).GetComponent<GUIWdSearchPartialScore> ();
		entry.Init (points);
		scoresGrid.repositionNow = true;
		StartCoroutine (CleanEntry (entry));
	}

	IEnumerator CleanEntry(GUIWdSearchPartialScore entry)
	{
		yield return new WaitForSeconds (5);
		entry.Destroy ();
		scoresGrid.repositionNow = true;
	}

	/// <summary>
	/// Stops every pending row cleanup at once.
	/// </summary>
	public void TimeUP()
	{
		StopAllCoroutines ();
	}
}
