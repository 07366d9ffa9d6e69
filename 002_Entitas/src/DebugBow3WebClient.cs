/*
 * Debug action that requests a per-device test code path from the Bow3 web client and checks
 * whether the response text is valid.
 */
using UnityEngine;

public class DebugBow3WebClient : MonoBehaviour {

	private static System.Action<WWW> lq;

	public void MakeGetAction(){
		string test = string.Format("/codes/clawbert/{0}/{1}", SystemInfo.deviceUniqueIdentifier, "test4");
		Singleton<Bow3WebClient>.Instance.GetResource(test, res => {
			Bow3WebClient.IsResponseValid(res.text);
		});
	}
}
