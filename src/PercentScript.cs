using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the percent text: shows a catch's score, and adds it to the running total when the catch
/// effect ends, unless the run is over.
/// </summary>
public class PercentScript : MonoBehaviour
{
    public GameObject TotalScoreObj;

    float Score;
    bool CheckGameOver;

    public void SetScore(float GetScore)
    {
        Score = GetScore;
        this.gameObject.GetComponent<Text>().text = (int)Score + "%";
    }

    public void SetText()
    {
        if (CheckGameOver == false)
        {
            TotalScoreObj.GetComponent<TotalScoreScript>().SetTotalScore(Score);
        }
    }

    public void CheckGameOverTrue()
    {
        CheckGameOver = true;
    }

    public void CheckGameOverFalse()
    {
        CheckGameOver = false;
    }
}
