/*
 * A gymkhana HUD panel that shows the chronometer, minimum score, main totals, a pause panel and
 * one grid row per stunt kind (drift, speed, jump, scratch, destruction, spin). Each stunt kind
 * goes through two calls. Record adds points to a running total, shows the row and cancels any
 * pending removal. Register starts a five-second timer that hides the row and zeroes its total.
 * The per-kind Coroutine handle, running flag and metadata object are the state shared between
 * those calls and CleanSkillEntry. TimeUP stops every pending timer at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Carries the row to hide and the stunt kind to CleanSkillEntry; the kind selects which flag and
/// accumulator the coroutine resets.
/// </summary>
public class CoroutineMetaData {
	public GameObject widget;
	public StunType stuntType;
}

public class GUIPnGhymkhana : MonoBehaviour
{
	//Labels
	public UILabel lbChrono;	
	public UILabel lbTotalScore;
	public UILabel lbPartialScore;
	public UILabel lbMultiplier;
	
	[Header("Panel de Pausa")]
	public UIPanel pnPausePanel;

	[Header("Grid de Habilidades - Labels")]
	public UILabel lbDriftScore;
	public UILabel lbSpeedScore;
	public UILabel lbJumpScore;
	public UILabel lbScratchScore;
	public UILabel lbDestructionScore;
	public UILabel lbSpinScore;
	
	[Header("Grid de Habilidades - GRID")]
	public UIGrid skillsGrid;
	public UIWidget wdDrift;
	public UIWidget wdSpeed;
	public UIWidget wdJump;
	public UIWidget wdScratch;
	public UIWidget wdDestruction;
	public UIWidget wdSpin;
	
	/// <summary>
	/// Handles kept so the matching Record method can stop a pending cleanup for its stunt.
	/// </summary>
	Coroutine driftCleanEntryCoroutine;
	Coroutine speedCleanEntryCoroutine;
	Coroutine jumpCleanEntryCoroutine;
	Coroutine scratchCleanEntryCoroutine;
	Coroutine destructionCleanEntryCoroutine;
	Coroutine spinCleanEntryCoroutine;
	
	/// <summary>
	/// Each flag is set when a Register method starts the cleanup and cleared when Record stops it
	/// or CleanSkillEntry finishes, so at most one cleanup per stunt is pending.
	/// </summary>
	bool driftCleanEntryCoroutineIsRunning;
	bool speedCleanEntryCoroutineIsRunning;
	bool jumpCleanEntryCoroutineIsRunning;
	bool scratchCleanEntryCoroutineIsRunning;
	bool destructionCleanEntryCoroutineIsRunning;
	bool spinCleanEntryCoroutineIsRunning;

	CoroutineMetaData coroutineMetaDataSpeed = null;
	CoroutineMetaData coroutineMetaDataDrift = null;
	CoroutineMetaData coroutineMetaDataJump = null;
	CoroutineMetaData coroutineMetaDataScratch = null;
	CoroutineMetaData coroutineMetaDataDestroy = null;
	CoroutineMetaData coroutineMetaDataSpin = null;



	/// <summary>
	/// Running per-stunt totals shown in the row labels; only CleanSkillEntry resets them to 0.
	/// </summary>
	float acumulatedPoints_Speed = 0;
	float acumulatedPoints_Drift = 0;
	float acumulatedPoints_Jump = 0;
	float acumulatedPoints_Scratch = 0;
	float acumulatedPoints_Destroy = 0;
	float acumulatedPoints_Spin = 0;
	
	public UILabel lbMiNScore;


	public void UpdateChronometer(float seconds)
	{
		lbChrono.text = Converter.SecondsToRaceTime(seconds, true);
	}
	
	public void SetMinimunScore(float points)
	{
		lbMiNScore.text = points.ToString ();
	}
	
	public void ShowPauseMenu()
	{
		// With timeScale at 0 the scaled WaitForSeconds in CleanSkillEntry also stalls, so rows do
		// not expire while paused.
		Time.timeScale = 0;
		pnPausePanel.gameObject.SetActive (true);
	}
	
	public void HidePauseMenu()
	{
		// Only hides the panel; Time.timeScale is not touched here.
		pnPausePanel.gameObject.SetActive (false);
	}



	//SPEED
	public void RegisterSpeedStunt(float points)
	{
		// The points argument is not read. A timer starts only when the row is already visible,
		// which means a Record call came first, and no timer is pending; repeated calls while one
		// is pending do nothing.
		if(wdSpeed.gameObject.activeSelf && !speedCleanEntryCoroutineIsRunning)
		{
			//created custom class metadata 
			coroutineMetaDataSpeed = new CoroutineMetaData();
			//stunt type that its corresposds to for use in switch and enum
			coroutineMetaDataSpeed.stuntType = StunType.Speeding;
			//in order to reset points of correct stunt should be referenced to stunt's widget
			coroutineMetaDataSpeed.widget = wdSpeed.gameObject;
			//set flag to avoid stunt's widgets colision 
			speedCleanEntryCoroutineIsRunning = true;
			//call the Routine referenced and pass it the custom metadata class
			speedCleanEntryCoroutine = StartCoroutine("CleanSkillEntry", coroutineMetaDataSpeed);
		}

	}

	/// <summary>
	/// Example: Record 120 then Record 30 gives a label of "150". A Register in between starts the
	/// timer, but the second Record stops it and the sum keeps growing.
	/// </summary>
	public void RecordSpeedStunt(float points)
	{
		//first activate the Stunt's widget
		if(!wdSpeed.gameObject.activeSelf)
		{
			wdSpeed.gameObject.SetActive(true);
			// The grid lays out only active children, so it must reposition when a row appears.
			skillsGrid.repositionNow = true;
		}
		//add to accumulator of score to update widget each time when new stunt occurs
		if(speedCleanEntryCoroutineIsRunning)
		{
			// After this stop, the next Register call starts a fresh full five seconds.
			StopCoroutine(speedCleanEntryCoroutine);
			speedCleanEntryCoroutineIsRunning = false;
		}
		acumulatedPoints_Speed += points;
		lbSpeedScore.text = acumulatedPoints_Speed.ToString();
	}

	//DRIFT
	public void RegisterDriftStunt(float points)
	{
		// Same pattern as the speed stunt, keyed to StunType.Drift so CleanSkillEntry resets the
		// drift state.
		if(wdDrift.gameObject.activeSelf && !driftCleanEntryCoroutineIsRunning)
		{
			coroutineMetaDataDrift = new CoroutineMetaData();
			coroutineMetaDataDrift.stuntType = StunType.Drift;
			coroutineMetaDataDrift.widget = wdDrift.gameObject;
			driftCleanEntryCoroutineIsRunning = true;
		
			driftCleanEntryCoroutine = StartCoroutine("CleanSkillEntry", coroutineMetaDataDrift);
		}
		
	}
	
	public void RecordDriftStunt(float points)
	{
		if(!wdDrift.gameObject.activeSelf)
		{
			wdDrift.gameObject.SetActive(true);
			skillsGrid.repositionNow = true;
		}
		if(driftCleanEntryCoroutineIsRunning)
		{
			StopCoroutine(driftCleanEntryCoroutine);
			driftCleanEntryCoroutineIsRunning = false;
		}
		// The label shows the running sum, not this single stunt's points.
		acumulatedPoints_Drift += points;
		lbDriftScore.text = acumulatedPoints_Drift.ToString();
	}

	
	//JUMP
	public void RegisterJumpStunt(float points)
	{
		if(wdJump.gameObject.activeSelf && !jumpCleanEntryCoroutineIsRunning)
		{
			coroutineMetaDataJump = new CoroutineMetaData();
			// The jump row uses StunType.Air; CleanSkillEntry matches on this value.
			coroutineMetaDataJump.stuntType = StunType.Air;
			coroutineMetaDataJump.widget = wdJump.gameObject;
			jumpCleanEntryCoroutineIsRunning = true;
			
			jumpCleanEntryCoroutine = StartCoroutine("CleanSkillEntry", coroutineMetaDataJump);
		}
		
	}
	
	public void RecordJumpStunt(float points)
	{
		if(!wdJump.gameObject.activeSelf)
		{
			wdJump.gameObject.SetActive(true);
			skillsGrid.repositionNow = true;
		}
		if(jumpCleanEntryCoroutineIsRunning)
		{
			StopCoroutine(jumpCleanEntryCoroutine);
			jumpCleanEntryCoroutineIsRunning = false;
		}
		acumulatedPoints_Jump += points;
		lbJumpScore.text = acumulatedPoints_Jump.ToString();
	}
	
	//SCRATCH
	public void RegisterScratchStunt(float points)
	{
		if(wdScratch.gameObject.activeSelf && !scratchCleanEntryCoroutineIsRunning)
		{
			coroutineMetaDataScratch = new CoroutineMetaData();
			coroutineMetaDataScratch.stuntType = StunType.Scratch;
			coroutineMetaDataScratch.widget = wdScratch.gameObject;
			scratchCleanEntryCoroutineIsRunning = true;

			scratchCleanEntryCoroutine = StartCoroutine("CleanSkillEntry", coroutineMetaDataScratch);
		}
		
	}
	
	public void RecordScratchStunt(float points)
	{
		if(!wdScratch.gameObject.activeSelf)
		{
			wdScratch.gameObject.SetActive(true);
			skillsGrid.repositionNow = true;
		}
		if(scratchCleanEntryCoroutineIsRunning)
		{
			StopCoroutine(scratchCleanEntryCoroutine);
			scratchCleanEntryCoroutineIsRunning = false;
		}
		acumulatedPoints_Scratch += points;
		lbScratchScore.text = acumulatedPoints_Scratch.ToString();
	}

	//DESTROY
	public void RegisterDestructionStunt(float points)
	{
		if(wdDestruction.gameObject.activeSelf && !destructionCleanEntryCoroutineIsRunning)
		{
			coroutineMetaDataDestroy = new CoroutineMetaData();
			// The destruction row uses StunType.Destroy in CleanSkillEntry.
			coroutineMetaDataDestroy.stuntType = StunType.Destroy;
			coroutineMetaDataDestroy.widget = wdDestruction.gameObject;
			destructionCleanEntryCoroutineIsRunning = true;
			
			destructionCleanEntryCoroutine = StartCoroutine("CleanSkillEntry", coroutineMetaDataDestroy);
		}
		
	}
	
	public void RecordDestructionStunt(float points)
	{
		if(!wdDestruction.gameObject.activeSelf)
		{
			wdDestruction.gameObject.SetActive(true);
			skillsGrid.repositionNow = true;
		}
		if(destructionCleanEntryCoroutineIsRunning)
		{
			StopCoroutine(destructionCleanEntryCoroutine);
			destructionCleanEntryCoroutineIsRunning = false;
		}

		acumulatedPoints_Destroy += points;
		lbDestructionScore.text = acumulatedPoints_Destroy.ToString();
	}

	//SPIN
	public void RegisterSpinStunt(float points)
	{
		if(wdSpin.gameObject.activeSelf && !spinCleanEntryCoroutineIsRunning)
		{
			coroutineMetaDataSpin = new CoroutineMetaData();
			// The spin row uses StunType.BarrelRoll in CleanSkillEntry.
			coroutineMetaDataSpin.stuntType = StunType.BarrelRoll;
			coroutineMetaDataSpin.widget = wdSpin.gameObject;
			spinCleanEntryCoroutineIsRunning = true;

			spinCleanEntryCoroutine = StartCoroutine("CleanSkillEntry", coroutineMetaDataSpin);
		}
		
	}
	
	public void RecordSpinStunt(float points)
	{
		if(!wdSpin.gameObject.activeSelf)
		{
			wdSpin.gameObject.SetActive(true);
			skillsGrid.repositionNow = true;
		}
		if(spinCleanEntryCoroutineIsRunning)
		{
			StopCoroutine(spinCleanEntryCoroutine);
			spinCleanEntryCoroutineIsRunning = false;
		}

		acumulatedPoints_Spin += points;
		lbSpinScore.text = acumulatedPoints_Spin.ToString();
	}

	/// <summary>
	/// Runs once per Register call. It hides the row, relayouts the grid, and then clears that
	/// stunt's flag and total. Example: with a total of 150, after five seconds the row hides and
	/// the total becomes 0, so the next Record of 40 shows "40".
	/// </summary>
	IEnumerator CleanSkillEntry (CoroutineMetaData entry)
	{
		// WaitForSeconds uses scaled time, so pausing with timeScale 0 delays this.
		yield return new WaitForSeconds (5);
		
		entry.widget.SetActive (false);
		skillsGrid.repositionNow = true;
		// The label text is left as it was. It is hidden, and the next Record overwrites it.
		switch(entry.stuntType){
			case StunType.Air:
				jumpCleanEntryCoroutineIsRunning = false;
				acumulatedPoints_Jump = 0;
				break;
			case StunType.BarrelRoll:
				spinCleanEntryCoroutineIsRunning = false;
				acumulatedPoints_Spin = 0;
				break;
			case StunType.Destroy:
				destructionCleanEntryCoroutineIsRunning = false;
				acumulatedPoints_Destroy = 0;
				break;
			case StunType.Drift:
				driftCleanEntryCoroutineIsRunning = false;
				acumulatedPoints_Drift = 0;
				break;
			case StunType.Scratch:
				scratchCleanEntryCoroutineIsRunning = false;
				acumulatedPoints_Scratch = 0;
				break;
			case StunType.Speeding:
				speedCleanEntryCoroutineIsRunning = false;
				acumulatedPoints_Speed = 0;
				break;
		}


	}

	/// <summary>
	/// Takes already computed values from the caller; nothing is summed here.
	/// </summary>
	public void UpdateMainScores(float totalPoints, float partialPoints, int multiplier)
	{
		lbTotalScore.text = totalPoints.ToString ();
		lbPartialScore.text = partialPoints.ToString ();
		lbMultiplier.text = multiplier.ToString ();

	}

	public void TimeUP()
	{
		// Stops every coroutine on this component, including all pending row cleanups; the running
		// flags keep their current values.
		StopAllCoroutines ();
	}
}
