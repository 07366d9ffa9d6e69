/*
 * Tracks an egg's hatch timer. StartOpening moves a NOT_OPENING egg to OPENING and, if its EggData
 * has no finish time, stamps one eggTimeDefinition.time seconds after UnbiasedTime's now. Reading
 * eggStatus later turns OPENING into READY_TO_OPEN once that time has passed, and Open raises
 * OnOpenEgg only in that state.
 */
using System;
using UnityEngine;

[Serializable]
public class EggData {
	public DateTime whenShouldItFinish;
	public string eggId;

	public EggData(string id) {
		eggId = id;
		whenShouldItFinish = DateTime.MinValue;
	}
}

public class EggInstance {
	public delegate void OpenedEggHandler();
	public delegate void ReadyToOpenHandler();

	public event OpenedEggHandler OnOpenEgg;
	public event ReadyToOpenHandler OnReadyToOpenEgg;

	public Egg eggDefinition;
	public EggData eggData;
	public EggTime eggTimeDefinition;
	public EggStatus _eggStatus;

	public EggInstance(Egg eggDefinition, EggTime eggTimeDefinition) {
		this.eggDefinition = eggDefinition;
		this.eggTimeDefinition = eggTimeDefinition;
	}

	/// <summary>
	/// Restoring from saved EggData starts opening at once; a saved finish time is kept, so the
	/// countdown resumes instead of restarting.
	/// </summary>
	public EggInstance(Egg eggDefinition, EggTime eggTimeDefinition, EggData eggData) {
		this.eggDefinition = eggDefinition;
		this.eggData = eggData;
		this.eggTimeDefinition = eggTimeDefinition;
		this.StartOpening ();
	}

	public EggStatus eggStatus {
		get {
			if(eggData == null) {
				eggData = new EggData(eggDefinition.id);
			}

			// Only the switch from OPENING fires OnReadyToOpenEgg, so it fires on the first read
			// after the time is up and not again.
			if(remainingTimeSpan <= TimeSpan.Zero && _eggStatus == EggStatus.OPENING){
				_eggStatus = EggStatus.READY_TO_OPEN;
				if(OnReadyToOpenEgg != null){
					OnReadyToOpenEgg();
				}
			}
			return _eggStatus;
		}
		set {
			_eggStatus = value;
		}
	}

	public TimeSpan remainingTimeSpan {
		get {
			if(eggData == null) {
				eggData = new EggData(eggDefinition.id);
			}

			// No finish time means not started, so the full duration is reported; e.g. time 60
			// gives 60 s until StartOpening stamps a finish time.
			if(eggData.whenShouldItFinish == DateTime.MinValue) {
				return new TimeSpan(0, 0, eggTimeDefinition.time);
			}
			
			if(UnbiasedTime.Instance.Now() >= eggData.whenShouldItFinish) {
				return TimeSpan.Zero;
			}
			
			return eggData.whenShouldItFinish - UnbiasedTime.Instance.Now();
		}
	}

	public void StartOpening() {
		if(eggData == null) {
			eggData = new EggData(eggDefinition.id);
		}

		if(eggStatus == EggStatus.READY_TO_OPEN || eggStatus == EggStatus.OPENING) {
			return;
		}
		
		eggStatus = EggStatus.OPENING;

		if(eggData.whenShouldItFinish == DateTime.MinValue) {
			eggData.whenShouldItFinish = UnbiasedTime.Instance.Now().AddSeconds(eggTimeDefinition.time);
		}
	}

	public void Open() {
		if(eggStatus != EggStatus.READY_TO_OPEN) {
			return;
		}

		if(OnOpenEgg != null) {
			OnOpenEgg();
		}
	}
}
