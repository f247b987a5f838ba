/*
 * Runs a start countdown from 3 to 0. StartCount shows 3, calls CheckGameOverFalse and
 * CheckMoveFalse on the arrow, and starts a coroutine. The coroutine lowers the count every half
 * second and pops the text in again each time. At zero it calls the arrow's UIOff,
 * ArrowGameOverFalse and ReSet, hides the text and blocking button, and clears the flag that ends
 * the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CountManager : MonoBehaviour
{
    public GameObject Btn_Block; //터치방해 막기위한 버튼
    public GameObject Arrow;
    public GameObject Text_Count; //시작카운트 UI

    bool CheckCount;
    int Count;

    public void StartCount() //카운트 시작
    {
        Count = 3;
        CheckCount = true;
        Text_Count.SetActive(true);
        Text_Count.GetComponent<Text>().text = Count + "";
        // The zero-duration tween snaps the scale to zero so the 0.3 s tween grows it back as a
        // pop-in. The same pair repeats on each tick.
        Text_Count.GetComponent<RectTransform>().DOScale(Vector3.zero, 0f);
        Text_Count.GetComponent<RectTransform>().DOScale(Vector3.one, 0.3f);

        Arrow.GetComponent<ArrowTouchManager>().CheckGameOverFalse(); //터치 방해방지
        Arrow.GetComponent<ArrowMove>().CheckMoveFalse(); //화살표 움직임 방지

        StartCoroutine(StartGameCoroutine());
    }
    IEnumerator StartGameCoroutine()
    {
        while (CheckCount)
        {
            yield return new WaitForSeconds(0.5f);
            Count--;
            Text_Count.GetComponent<Text>().text = Count + "";
            Text_Count.GetComponent<RectTransform>().DOScale(Vector3.zero, 0f);
            Text_Count.GetComponent<RectTransform>().DOScale(Vector3.one, 0.3f);
            // Count goes 3, 2, 1, 0 over 1.5 seconds. At 0 the text is set and deactivated in the
            // same pass, and clearing CheckCount exits the while loop.
            if (Count == 0)
            {
                Arrow.GetComponent<ArrowTouchManager>().UIOff();
                Arrow.GetComponent<ArrowMove>().ArrowGameOverFalse();
                Arrow.GetComponent<ArrowMove>().ReSet(); //초기화
                Text_Count.SetActive(false);
                Btn_Block.SetActive(false);
                CheckCount = false;
            }
        }
    }
}
