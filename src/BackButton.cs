using System.Collections.Generic;
using UnityEngine;

// The Android back key: a stack of actions, the newest runs on a press; disabling the component ignores the key.
public class BackButton : Singleton<BackButton>
{
	public delegate void BackButtonAction();

	readonly List<BackButtonAction> actions = new List<BackButtonAction>();

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			ExecuteBackButtonAction();
	}

	public void AddAction(BackButtonAction action)
	{
		actions.Add(action);
	}

	// Removes the newest entry of that action.
	public void RemoveAction(BackButtonAction action)
	{
		int i = actions.LastIndexOf(action);
		if (i >= 0)
			actions.RemoveAt(i);
	}

	public void Clear()
	{
		actions.Clear();
	}

	// Pops the newest action before running it, so an action may push itself again.
	public void ExecuteBackButtonAction()
	{
		if (actions.Count == 0)
			return;
		BackButtonAction action = actions[actions.Count - 1];
		actions.RemoveAt(actions.Count - 1);
		action();
	}
}
