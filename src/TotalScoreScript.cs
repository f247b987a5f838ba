/*
 * Keeps a running total score in PlayerPrefs, starting from 0 when none is stored. It shows the
 * total at start, and SetTotalScore adds each score to it, saves it and redisplays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalScoreScript : MonoBehaviour
{
    public Text text_TotalScore;
    private float TotalScore;
    private bool SetScore = false;

    private void Start()
    {
        TotalScore = PlayerPrefs.GetFloat("TotalScore");

        text_TotalScore.text = TotalScore + "";
    }

    public void SetTotalScore(float Score)
    {
        TotalScore = Score + TotalScore;
        PlayerPrefs.SetFloat("TotalScore", TotalScore);
        text_TotalScore.text = TotalScore + "";
    }
}
