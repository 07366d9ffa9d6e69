/*
 * Forwards a store button tap to Util.OpenStore and keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreButtonController : MonoBehaviour
{
	public void OnStoreButtonTap()
	{
        Util.OpenStore();
	}
}
