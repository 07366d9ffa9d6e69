/*
 * Counts each time the pointer enters this UI element and shows the running total as "Caresses:
 * n", starting from zero in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EggCaressController : MonoBehaviour , IPointerEnterHandler {

	[SerializeField]
	private Text caressCounter;
	private int caressess;

	void Start() {
		caressCounter.text = string.Format("Caresses: {0}", caressess);
	}

	public void OnPointerEnter(PointerEventData eventData) {
		caressess++;
		caressCounter.text = string.Format("Caresses: {0}", caressess);
	}
}
