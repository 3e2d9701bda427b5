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
    /// Each call schedules its own reset, so an earlier pending reset can end a later status before
    /// its time is up.
    /// </summary>
    public void EnterStatus(Status status, float resetTime = 5)
    {
        this.status = status;
        if (animator != null)
        {
            animator.Play(Enum.GetName(typeof(Status), status));
        }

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
