using UnityEngine;
using DG.Tweening;
using Jalvinix.Common;

public class DebugButtonController : MonoBehaviour {

	PopupDebugController pdbc;

	void Start() {
		pdbc = Singleton<PopupManager>.Instance.GetPopup("PopupDebug").GetComponent<PopupDebugController>();
	}

	public void OpenPopup(){
		pdbc.ToggleVisibility();
	}

	public void TestKiip(){
		#if UNITY_ANDROID || UNITY_IOS || UNITY_WSA
		Kiip.saveMoment("TestKiip");
		#endif
	}
}
