/*
 * Serializable pair of an IQ value and a rank number, listed in IQConfigContainer's rankForIQs.
 */
using System;
using UnityEngine;

[Serializable]
public class RankForIQ
{
    public int iq;
    public float rank;
}
