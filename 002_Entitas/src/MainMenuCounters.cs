/*
 * Each time the object is enabled, writes the collected-toy count and an owned-over-total hat
 * label such as 3/12.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCounters : MonoBehaviour
{
	public Text totalToys;

	public Text totalHats;

	public TimerBehaviour checkListTimer;

	public TimerBehaviour dailySpinTimer;

	private void OnEnable()
	{
		totalToys.text = string.Empty + Singleton<PlayerManager>.Instance.GetcollectedToys().Count;
		totalHats.text = Singleton<PlayerManager>.Instance.GetOwnedHats().Count + "/" + Hat.GetAllHats().Count;
	}
}
