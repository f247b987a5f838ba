/*
 * ReSetColor sets the camera's background to the saved R, G and B floats at full alpha. Missing
 * keys read as 0, which gives black.
 */
using UnityEngine;

public class CameraColor : MonoBehaviour
{
   public GameObject camera;

    void Start()
    {

       
    }

    public void ReSetColor()
    {
        float r = PlayerPrefs.GetFloat("R");
        float g = PlayerPrefs.GetFloat("G");
        float b = PlayerPrefs.GetFloat("B");
        camera.GetComponent<Camera>().backgroundColor = new Color(r, g, b, 1);
    }
    
}
