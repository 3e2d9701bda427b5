/*
 * Animator state behaviour that only carries a public count, defaulting to one.
 */
using UnityEngine;

public class LoopCount : StateMachineBehaviour
{
    public int count = 1;

    void Start()
    {

    }

    void Update()
    {

    }
}
