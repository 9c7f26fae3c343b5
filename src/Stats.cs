/*
 * Pairs a serialized current and maximum value with a ZombieBar, pushing every write through to
 * the bar.
 */
using UnityEngine;

[System.Serializable]
public class Stats
{
    [SerializeField] private ZombieBar bar;

    [SerializeField] private float maxVal;
    [SerializeField] private float currentVal;

    public float CurrentVal
    {
        get { return currentVal; }
        set
        {
            this.currentVal = value;
            this.bar.Value = currentVal;
        }
    }

    public float MaxVal
    {
        get { return maxVal; }
        set
        {
            this.maxVal = value;
            this.bar.MaxValue = maxVal;
        }
    }

    public void Initialize()
    {
        // MaxVal is written first because the bar's Value setter maps the value against MaxValue.
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
