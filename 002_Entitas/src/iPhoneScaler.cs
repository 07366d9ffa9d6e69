/*
 * Sets every listed transform to the same uniform local scale when the object starts, but only on
 * screens at least 1.9 times taller than wide.
 */
using UnityEngine;

public class iPhoneScaler : MonoBehaviour {
    public Transform[] toScale;
    public float scale = 0.9f;
    void Start() {
        float screenRatio = (float)Screen.height / (float)Screen.width;
        if (screenRatio >= 1.9f) {
            for (int i = 0; i < this.toScale.Length; i++) {
                this.toScale[i].localScale = Vector3.one * this.scale;
            }
        }
    }
}
