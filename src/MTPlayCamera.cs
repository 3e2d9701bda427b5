using System;
using UnityEngine;

public class MTPlayCamera : MonoBehaviour
{
    public enum Status
    {
        Normal,
        DoubleTime,
        TimeFreeze
    }

    public Status status;
    public Animator animator;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Each call replaces any pending reset with its own, so the latest status lasts its full time.
    /// </summary>
    public void EnterStatus(Status status, float resetTime = 5)
    {
        this.status = status;
        if (animator != null)
        {
            animator.Play(Enum.GetName(typeof(Status), status));
        }

        CancelInvoke("ResetStatus");
        Invoke("ResetStatus", resetTime);
    }

    private void ResetStatus()
    {
        status = Status.Normal;
        if (animator != null)
        {
            animator.Play(Enum.GetName(typeof(Status), status));
        }
    }
}
