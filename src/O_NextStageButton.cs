/*
 * Turns a press held for more than 0.3 seconds into auto-repeat: ClickChooseStage(isNext) is
 * called every 0.1 seconds until the pointer is lifted or leaves the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class O_NextStageButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    Coroutine againCor;
    bool corPlaying;
    public bool isNext;
    float timer;

    public M_InGameUIManager uiM;

    bool isClick;

    void Start()
    {
        timer = 0f;
        isClick = false;
        corPlaying = false;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isClick = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isClick = false;
        corPlaying = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isClick = false;
        corPlaying = false;
    }
    void Update()
    {
        if (isClick)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0f;
        }
        // Clearing isClick resets the timer on the next frame, so only one coroutine starts per
        // hold. corPlaying keeps its loop running until pointer up or exit clears it.
        if(timer > 0.3f)
        {
            StartCoroutine(AgainCor());
            isClick = false;
        }
    }
    public IEnumerator AgainCor()
    {
        corPlaying = true;
        while (corPlaying)
        {
            uiM.ClickChooseStage(isNext);
            yield return new WaitForSeconds(0.1f);
        }
       
    }
}
