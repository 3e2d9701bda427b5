// Stand-in for Lean Touch's LeanTouch: finger events, raised by the host through Tap instead of a touch screen.
using UnityEngine;

public class LeanTouch
{
    public static event System.Action<LeanFinger> OnFingerDown;

    public static event System.Action<LeanFinger> OnFingerUp;

    // Whether a finger is over the GUI; the stand-in has no GUI hit test, so it stays false.
    public static bool GuiInUse;

    // Raises one tap at a world point: OnFingerDown then OnFingerUp with the same finger (Index 0).
    public static void Tap(Vector3 worldPoint)
    {
        LeanFinger finger = new LeanFinger(0, worldPoint);
        System.Action<LeanFinger> down = OnFingerDown;
        if (down != null)
        {
            down(finger);
        }
        System.Action<LeanFinger> up = OnFingerUp;
        if (up != null)
        {
            up(finger);
        }
    }
}
