// Stand-in for Lean Touch's LeanFinger: one finger, with its index and the world point it touches.
using UnityEngine;

public class LeanFinger
{
    public int Index;

    private Vector3 worldPosition;

    public LeanFinger(int index, Vector3 worldPosition)
    {
        Index = index;
        this.worldPosition = worldPosition;
    }

    // The point is already in world space, so the distance and camera are ignored.
    public Vector3 GetWorldPosition(float distance, Camera camera = null)
    {
        return worldPosition;
    }
}
