/*
 * Abstract cloud backend that GooglePlayCloud and IOSCloud implement; subclasses may keep the last
 * bytes read in data.
 */
using System;
using UnityEngine;

public abstract class SaveCloud : MonoBehaviour {

	protected byte[] data;

	public abstract void LoadData();

    public abstract void WriteData(byte[] data, TimeSpan totalPlaytime);
}
