/*
 * Holds a machine id and a reward string; the copy constructor copies both, or leaves them null
 * when the source is null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class CompletedPuzzleForMachine : BaseDAO
{
	public string machineId;
	public string reward;

	public CompletedPuzzleForMachine()
	{

	}

	public CompletedPuzzleForMachine(CompletedPuzzleForMachine copy)
	{
		if (copy == null)
		{
			return;
		}

		this.machineId = copy.machineId;
		this.reward = copy.reward;
	}
}
