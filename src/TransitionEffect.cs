/*
 * Plays a fill-in transition over the Back image, then resets the camera color and swaps the
 * background. StartTransition sets the timer to coolDown and picks the next of four colors in
 * turn. Update then grows the fill by three per second until the timer passes 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionEffect : MonoBehaviour
{
    public Image Back;
    public float coolDownTimer = 1;
    public float coolDown;
    public GameObject CameraObj;
    public GameObject BackGround;

    private int CurrentBack = 1;

    // Use this for initialization
    private void Start()
    {
        CurrentBack = 1;
        coolDownTimer = 1;
    }

    // Update is called once per frame
    private void Update()
    {
        // A timer of exactly 1 means idle. For example, a coolDown of 0 fills the image in about a
        // third of a second.
        if (coolDownTimer < 1)
        {
            Back.fillAmount = coolDownTimer;
            coolDownTimer += Time.deltaTime * 3;
        }
        // This runs in the same frame in which the timer passes 1. A coolDown above 1 skips the
        // fill entirely and swaps immediately.
        if(coolDownTimer > 1)
        { 
            CameraObj.GetComponent<CameraColor>().ReSetColor();
            BackGround.GetComponent<ChangeBackGround>().ChangeImage();
            Back.fillAmount = 0;
            coolDownTimer = 1;
        }
    }

    public void StartTransition()
    {

        coolDownTimer = coolDown;

        // CurrentBack cycles 1, 2, 3, 4 and back to 1; any other value leaves the color and the
        // counter unchanged.
        if(CurrentBack == 1)
        {
            Back.color = new Color(0.486f, 0.396f, 0.705f, 1);
            CurrentBack += 1;
            return; 
        }

        if (CurrentBack == 2)
        {
            Back.color = new Color(0.121f, 0.694f, 0.67f, 1);
            CurrentBack += 1;
            return;
        }

        if (CurrentBack == 3)
        {
            Back.color = new Color(0.776f, 0.207f, 0.454f, 1f);
            CurrentBack += 1;
            return;
        }

        if (CurrentBack == 4)
        {
            Back.color = new Color(0.184f, 0.733f, 0.752f, 1f);
            CurrentBack = 1;
            return;
        }

    }

}
