/*
 * Drives a radial aim indicator that fills up to the catch score. StartFade instantly enlarges
 * this object and its backing object to three times their size, makes the image opaque, empties
 * the fill and sets the timer to coolDown. Update then raises coolDownTimer at five units per
 * second, copying it into the fill, until it passes Score. At that point the fill is pinned to
 * Score and, if the touch flag is still set, both objects tween back to normal size.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AimFade : MonoBehaviour
{
    public GameObject AimBackOBj;
    public Image AimImage;
    public float coolDown;
    public float coolDownTimer = 1;
    private SpriteRenderer thisSpriteRenderer;
    private bool AlphaChange;
    private float Alpha;
    private Color OriginalColor;
    private bool TouchOn;
    private float Score;
    
    void Start()
    {
        
        Alpha = 1;
     
    }

    public void Update()
    {
        
        if(coolDownTimer < Score)
        { 
            AimImage.fillAmount = coolDownTimer;
            coolDownTimer += Time.deltaTime * 5;
          
        }

        if(coolDownTimer > Score)
        {
            AimImage.fillAmount = Score;
            if (TouchOn)
            {
                
                this.gameObject.GetComponent<RectTransform>().DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack);
                AimBackOBj.GetComponent<RectTransform>().DOScale(Vector3.one , 0.4f).SetEase(Ease.InBack);
            }
            // Once the timer equals Score, neither branch runs on later frames, so the shrink
            // tweens start only once per fill.
            coolDownTimer = Score;
        }
       
    }

    public void ClickCheck(bool CheckTouch)
    {
        TouchOn = CheckTouch;
    }
    
    public void StartFade()
    {
        TouchOn = true;
        this.gameObject.GetComponent<RectTransform>().DOScale(Vector3.one * 3, 0f);
        AimBackOBj.GetComponent<RectTransform>().DOScale(Vector3.one * 3, 0f);
        this.gameObject.GetComponent<Image>().DOFade(1, 0f);
        AimImage.fillAmount = 0;
        coolDownTimer = coolDown;
        AlphaChange = true;
    }

    public void ReduceScale()
    {
        transform.DOKill();
        this.gameObject.transform.DOScale(Vector3.one *0.11f , 0.4f).SetEase(Ease.InOutBack);
    }

    public void SetScore(float GetScore)
    {
        // Converts a 0 to 100 score to a fill fraction: a score of 75 becomes 0.75, the level
        // Update stops the fill at.
        Score = GetScore / 100;
        
    }

   
}
