/*
 * Places the arrow ten units above the origin and the target ten units below, with z set to 0, at
 * start or whenever SetPosition is called.
 */
using UnityEngine;

public class positionManager : MonoBehaviour
{
    public GameObject Arrow;
    public GameObject Target;

    private float Arrow_XPos;
    private float Arrow_YPos;
    private float Target_XPos;
    private float Target_YPos;

    // Use this for initialization
    private void Start()
    {
        SetPosition();
    }

    public void SetPosition()
    {
        Arrow.transform.position = new Vector2(0.0f, 10.0f);
        Target.transform.position = new Vector2(0.0f, -10.0f);
    }
}
