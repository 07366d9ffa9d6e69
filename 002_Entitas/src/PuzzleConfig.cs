/*
 * Describes a puzzle's grid, prefabs and texts and the machine it belongs to. Static lookups scan
 * the DAO puzzle list once per machine id and once per puzzle id and keep the results in
 * dictionaries for the rest of the run. GetNextPuzzleConfig walks a machine's puzzles in DAO order
 * and asks PlayerManager which ones the player already has and has completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class PuzzleConfig : BaseDAO
{
	public string id;
	public string machineId;
	public string puzzleContainerPrefab;
	public string puzzlePrefab;
	public int columns;
	public int rows;
	public string hintDescription;
	public string completeDescription;

	/// <summary>
	/// -1 means not yet computed; amountOfPieces fills it on the first read.
	/// </summary>
	private int _amountOfPieces = -1;

	public int amountOfPieces
	{
		get
		{
			// Computed once: with 4 columns and 3 rows the first read stores 12, and later changes
			// to columns or rows do not update it.
			if (_amountOfPieces == -1)
			{
				_amountOfPieces = columns * rows;
			}

			return _amountOfPieces;
		}
	}

	public PuzzleConfig()
	{

	}

	/// <summary>
	/// The cached piece count is not copied, so the copy computes its own from the copied columns
	/// and rows.
	/// </summary>
	public PuzzleConfig(PuzzleConfig copy)
	{
		if (copy == null)
		{
			return;
		}

		this.id = copy.id;
		this.machineId = copy.machineId;
		this.puzzleContainerPrefab = copy.puzzleContainerPrefab;
		this.puzzlePrefab = copy.puzzlePrefab;
		this.columns = copy.columns;
		this.rows = copy.rows;
		this.hintDescription = copy.hintDescription;
		this.completeDescription = copy.completeDescription;
	}


	static Dictionary<string, List<PuzzleConfig>> puzzlesPerMachine = new Dictionary<string, List<PuzzleConfig>>();
	static Dictionary<string, PuzzleConfig> puzzlesById = new Dictionary<string, PuzzleConfig>();

	/// <summary>
	/// Returns the cached list itself, so any change a caller makes to it shows up in later calls;
	/// an unknown machine id caches an empty list.
	/// </summary>
	public static List<PuzzleConfig> GetPuzzlesPerMachine(string machineId)
	{
		if (puzzlesPerMachine.ContainsKey(machineId) == false)
		{
			puzzlesPerMachine.Add(machineId, DAO.Instance.data.Puzzles.PuzzleConfig.Where(x => x.machineId == machineId).ToList());
		}

		return puzzlesPerMachine[machineId];
	}

	public static int GetPuzzlesPerMachineAmount(string machineId)
	{
		return GetPuzzlesPerMachine(machineId).Count;
	}

	/// <summary>
	/// Returns the first puzzle, in DAO order, that the player does not have yet or has not
	/// completed; null when the machine has no puzzles or every one is completed.
	/// </summary>
	public static PuzzleConfig GetNextPuzzleConfig(string machineId, string puzzleId = null)
	{
		List<PuzzleConfig> puzzles = GetPuzzlesPerMachine(machineId);

		if (puzzles == null || puzzles.Count == 0)
		{
			return null;
		}

		PuzzleConfig nextPuzzle = null;

		foreach (var configPuzzle in puzzles)
		{
			if (Singleton<PlayerManager>.Instance.HasPuzzle(configPuzzle.id) == false)
			{
				nextPuzzle = configPuzzle;
				break;
			}
			if (Singleton<PlayerManager>.Instance.IsPuzzleCompleted(configPuzzle.id) == false)
			{
				nextPuzzle = configPuzzle;
				break;
			}
		}

		return nextPuzzle;
	}

	/// <summary>
	/// Returns -1 when the machine has no puzzles or the id is not among them.
	/// </summary>
	public static int GetPuzzleIndexInMachine(string machineId, string puzzleId)
	{
		List<PuzzleConfig> puzzles = GetPuzzlesPerMachine(machineId);

		if (puzzles == null || puzzles.Count == 0)
		{
			return -1;
		}

		return puzzles.IndexOf(GetPuzzleById(puzzleId));
	}

	/// <summary>
	/// Misses are cached too, so an unknown id keeps returning null without searching again; a null
	/// id throws from the dictionary.
	/// </summary>
	public static PuzzleConfig GetPuzzleById(string puzzleId)
	{
		if (puzzlesById.ContainsKey(puzzleId) == false)
		{
			puzzlesById.Add(puzzleId, DAO.Instance.data.Puzzles.PuzzleConfig.Where(x => x.id == puzzleId).FirstOrDefault());
		}

		return puzzlesById[puzzleId];
	}
}
