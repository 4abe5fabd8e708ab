using UnityEngine;

/// <summary>
/// Holds the GeneralParameters; when none is assigned it loads them from Resources.
/// </summary>
public class GeneralParametersProvider : MonoBehaviour
{
    [SerializeField]
    private GeneralParameters generalParameters;

    public GeneralParameters parameters
    {
        get
        {
            if (generalParameters == null)
                generalParameters = (GeneralParameters)Resources.Load("GeneralParameters", typeof(GeneralParameters));
            return generalParameters;
        }
    }
}
