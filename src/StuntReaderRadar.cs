/*
 * Radar-mode stunt reader that keeps every base StuntReader behaviour unchanged.
 */
using UnityEngine;

public class StuntReaderRadar : StuntReader
{
}
