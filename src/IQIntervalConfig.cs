/*
 * Serializable per-interval IQ settings, listed in IQConfigContainer's levelIntervalConfigs.
 */
using System;
using UnityEngine;

[Serializable]
public class IQIntervalConfig
{
    public int displayAtLevel;
    public uint baseIQ;
    [Tooltip("time in seconds")]
    public long baseTime;
    public long timeMargin;
    public uint iqMargin;
}
