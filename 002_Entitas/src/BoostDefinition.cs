/*
 * Pairs a Boost with the DateTime until which it stays available.
 */
using UnityEngine;
using System;

public class BoostDefinition
{
	public DateTime availableUntil;
	public Boost BoostActive;

	public BoostDefinition(DateTime time, Boost boost)
	{
		availableUntil = time;
		BoostActive = boost;
	}
}
