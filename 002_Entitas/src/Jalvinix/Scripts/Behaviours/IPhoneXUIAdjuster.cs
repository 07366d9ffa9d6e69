/*
 * Runs one check in Awake. If the screen is at least 1.9 times taller than wide, it overrides the
 * width/height match on the CanvasScaler on the same object, then shifts each listed RectTransform
 * by fixed x and y offsets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace Jalvinix.Scripts.Behaviours{
    public class IPhoneXUIAdjuster : MonoBehaviour {
        const int w = 1125;
        const int h = 2436;

        [SerializeField] int yOffset;
        [SerializeField] int wOffset;

        CanvasScaler _canvasScaler;
        RectTransform _rectTransform;

        [SerializeField] List<RectTransform> rectsToOffset = new List<RectTransform>();
        [SerializeField] float canvasScalerOverridenMatch = 0.1f;

        void Awake() {
            // Stays null if the object has no CanvasScaler, and ScaleStuff checks for that.
            _canvasScaler = GetComponent<CanvasScaler>();
            Resize();
        }

        void Resize() {
            float screenRatio = (float)Screen.height / (float)Screen.width;
            // For example, 1080x2340 gives about 2.17 and is adjusted, while 1080x1920 gives about
            // 1.78 and is left alone.
            if (screenRatio >= 1.9f) {
                ApplyScreenChanges();
                return;
            }
        }

        bool IsResolution(int _w, int _h) {
            return Screen.width == _w && Screen.height == _h;
        }

        void ApplyScreenChanges() {
            ScaleStuff();
            // Offsets are added to the current positions, so each call moves the rects again. Null
            // entries are skipped.
            if (this.rectsToOffset != null && this.rectsToOffset.Count > 0) {
                foreach (RectTransform rect in this.rectsToOffset) {
                    if (rect != null) {
                        Vector2 anchoredPosition = rect.anchoredPosition;
                        anchoredPosition.x += this.wOffset;
                        anchoredPosition.y += this.yOffset;
                        rect.anchoredPosition = anchoredPosition;
                    }
                }
            }
        }

        private void ScaleStuff() {
            if (_canvasScaler != null) {
                // A value near 0 makes the canvas scale follow screen width, and a value near 1
                // makes it follow height.
                _canvasScaler.matchWidthOrHeight = this.canvasScalerOverridenMatch;
            }
        }
    }
}
