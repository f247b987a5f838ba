using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts this run's catches on the stage text.
/// </summary>
public class StageManager : MonoBehaviour
{
    public Text Text_Stage;

    int Stage;

    public void PlusStage()
    {
        Stage++;
        Text_Stage.text = Stage + "";
    }
}
