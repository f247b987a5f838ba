/*
 * Ends the round when a collider tagged "Arrow" enters this trigger: it shows the
 * ContinueManager's end UI and stops the arrow's movement.
 */
using UnityEngine;

public class TouchTarget : MonoBehaviour
{
    public GameObject ContinueManagerObj;
    public GameObject GameoverManager;
    public GameObject ArrowObj;
    private bool CheckGameOver = false;
    private int ShowUI = 0;

    private void OnTriggerEnter(Collider col)
    {
        // CheckGameOverTrue suppresses this response, and CheckGameOverFalse allows it again.
        if (col.CompareTag("Arrow") && CheckGameOver == false)
        {
            ContinueManagerObj.GetComponent<ContinueManager>().ShowEndUI();
            ArrowObj.GetComponent<ArrowMove>().CheckMoveFalse();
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
