/*
 * An integer that changes by Step on each Bouncing call and reverses when it reaches HighThreshold
 * or LowThreshold. At each turn it pauses for Waiting calls and invokes the optional function
 * delegate. The property setters keep the thresholds ordered, Step positive, Waiting non-negative
 * and Direction at 1 or -1.
 */
using UnityEngine;

public class BouncingValue
{
    public delegate void functionEvent();

    private int currentValue;
    private int lowThreshold;
    private int highThreshold;
    private int step;
    private int waiting;
    private int direction;
    private int timerOfWaiting;


    public functionEvent function;

    #region Constructors
    public BouncingValue(int _value, int _low, int _high, int _direction = 1, int _wait = 0, int _step = 1)
    {
        Value = _value;
        // highThreshold is set directly first, so LowThreshold's setter compares against the real
        // high value rather than the default 0. Without it, a _low of 5 with _high 20 would be
        // clamped to -1. HighThreshold then rechecks the high value against low.
        highThreshold = _high;
        LowThreshold = _low;
        HighThreshold = _high;
        Step = _step;
        Waiting = _wait;
        Direction = _direction;
    }

    public BouncingValue()
    {
        // Value is never clamped into the threshold range, here or in the other constructor.
        Value = 0;
        LowThreshold = -10;
        HighThreshold = 10;
        Step = 1;
        Waiting = 0;
        Direction = 1;
    }
    #endregion

    #region Class Properties

    public int Step
    {
        get { return step; }
        set { step = (value > 0) ? value : 1; }
    }

    public int Value
    {
        get { return currentValue; }
        set { currentValue = value; }
    }

    public int LowThreshold
    {
        get { return lowThreshold; }
        // A low value at or above high is pulled just under it: with high 10, setting 12 gives 9.
        set { lowThreshold = (value < highThreshold) ? value : highThreshold - 1; }
    }

    public int HighThreshold
    {
        get { return highThreshold; }
        set { highThreshold = (value > lowThreshold) ? value : lowThreshold + 1; }
    }

    public int Waiting
    {
        get { return waiting; }
        set { waiting = (value >= 0) ? value : 0; }
    }

    public int Direction
    {
        get { return direction; }
        // Zero is treated as upward, so this always stores 1 or -1.
        set { direction = (value > 0) ? 1 : (value < 0) ? -1 : +1; }
    }
    #endregion

    /// <summary>
    /// The value can pass a threshold by less than one step and is not clamped back. Example: value
    /// 8, high 10, step 3, waiting 2. The first call gives 11, reverses, fires function and sets
    /// the timer to 2. The next two calls return 11 unchanged, and the call after that gives 8.
    /// </summary>
    public int Bouncing()
    {
        // timerOfWaiting starts at 0, so movement begins on the first call.
        if (timerOfWaiting == 0)
        {
            if (direction == 1)
            {
                currentValue += step;
                if (currentValue >= highThreshold)
                {
                    timerOfWaiting = waiting;
                    direction = -1;
                    if (function != null) function();
                }
            }
            else if (direction == -1)
            {
                currentValue -= step;
                if (currentValue <= lowThreshold)
                {
                    timerOfWaiting = waiting;
                    direction = 1;
                    if (function != null) function();
                }
            }
        }
        else
        {
            timerOfWaiting--;
        }

        return currentValue;
    }


}
