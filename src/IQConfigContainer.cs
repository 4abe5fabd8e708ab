using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "IQConfigContainer", menuName = "TeldaLix/IQConfigContainer")]
public class IQConfigContainer : ScriptableObject {

    public bool enableDisplay = true;
    //The interval between levels
    //How often are levels displayed
    public int levelInterval;

    public List<IQIntervalConfig> levelIntervalConfigs;

    public List<RankForIQ> rankForIQs;

}
