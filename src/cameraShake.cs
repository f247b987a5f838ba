/*
 * Shakes the camera's local position for 0.3 seconds with a strength chosen by score, then puts it
 * back at (0, 0, -10).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cameraShake : MonoBehaviour
{
    private float shakeValue = 0;
    private bool CheckShake = false;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (CheckShake == true)
        {
            // Only x and y are randomized; z is reset to -10 every frame.
            Vector3 shake = Random.insideUnitSphere * shakeValue;
            transform.localPosition = new Vector3(shake.x, shake.y, -10);
        }
    }

    public void CheckShakeTrue(float Score)
    {
        CheckShake = true;

        // The bands map scores to strengths: below 30 gives 0.05, 30 to below 60 gives 0.07, and a
        // score of 95 gives 0.8. Scores below 0 or above 100 keep the previous strength.
        if (Score >= 0 && Score < 30)
        {
            shakeValue = 0.05f;
        }
        if (Score >= 30 && Score < 60)
        {
            shakeValue = 0.07f;
        }
        if (Score >= 60 && Score < 80)
        {
            shakeValue = 0.09f;
        }
        if (Score >= 80 && Score < 90)
        {
            shakeValue = 0.1f;
        }
        if (Score >= 90 && Score <= 100)
        {
            shakeValue = 0.8f;
        }
        StartCoroutine(CheckShakeFalse());
    }

    private IEnumerator CheckShakeFalse()
    {
        yield return new WaitForSeconds(0.3f);
        transform.localPosition = new Vector3(0, 0, -10);
        CheckShake = false;
    }
}
