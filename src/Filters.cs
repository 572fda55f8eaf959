/*
 * Declares a class with no members inside a FILTERS region.
 */
using UnityEngine;

#region FILTERS

public class Filters  {
}

#endregion
