/*
 * Sets the orthographic camera size so that a width of orgWidth pixels fills the screen width.
 */
using UnityEngine;

namespace BrideRia
{
    public class CameraSizeAdjuster : MonoBehaviour
    {
        public int orgWidth = 750;
        public int orgHeight = 1334;
        public int pixelsPerUnit = 100;

        Camera _camera;
        float _size;

        public override void OnAwake()
        {
            base.OnAwake();
            _camera = gameObject.GetComponent<Camera>();
            // For example, 750 wide on a 1080x1920 screen gives 0.5*750*1920/1080/100 ≈ 6.67.
            _size = 0.5f * orgWidth * Screen.height / Screen.width / pixelsPerUnit;
            _camera.orthographicSize = _size;
        }
    }
}
