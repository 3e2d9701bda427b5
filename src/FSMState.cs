using UnityEngine;

/// <summary>
/// A FSMState is an executable state of a certain AI bot,like "chase player".
/// Chasing can be a state,because a certain behavior should be executed.
/// While a "player near" or such are transitions.
/// </summary>
public class FSMState
{
    /// state's name
    public string name;
    /// <summary>
    /// Optional; stays null unless assigned.
    /// </summary>
    public object parameter;
    /// Enter time of this FSM state
    public float enterTime;

    /// <summary>
    /// Create a new FSM state with the given name.
    /// </summary>
    /// <param name="name">Name.</param>
    public FSMState(string name)
    {
        this.name = name;
    }

    /// <summary>
	/// Gets the running time since this state has entered.
	/// </summary>
	/// <value>The running time.</value>
    public float runningTime
    {
        get
        {
            // Scaled seconds: entered at 12.5 with Time.time 15 gives 2.5. enterTime stays 0 until
            // assigned, so this then returns the whole elapsed game time.
            return Time.time - enterTime;
        }
    }
}
