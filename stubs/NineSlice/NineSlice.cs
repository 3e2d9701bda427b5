// Stand-in for the NineSlice sliced-sprite renderer: keeps the size it is given and draws nothing.
using UnityEngine;

public class NineSlice : MonoBehaviour
{
    public float width;
    public float height;
}
