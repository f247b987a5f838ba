/*
 * Drag controller for the player's dot. The first press starts the game. Dragging moves the dot by
 * the finger's world-space offset times mouseSens, clamped to the view sides, the bottom and the
 * topY ceiling. Long enough strokes set arrowDir, which Update eases the dot's facing toward.
 * Events hide or show the panel and cancel a drag, and after a video reward the dot's starting
 * pose is restored. Start records that pose and scales thresholds to screen pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZennoVia;
using DG.Tweening;

public class O_TouchPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Transform topLine;
    float topY;
    public Transform dotObject;
    Quaternion firstDotObjectRot;
    Vector3 firstDotObjectPos;

    /// <summary>
    /// Screen point of the press; the dot's offset is measured from it.
    /// </summary>
    Vector3 firstPos;
    /// <summary>
    /// Dot world position at the press.
    /// </summary>
    Vector3 beforPos;
    Vector2 firstTouchPos;
    /// <summary>
    /// Screen point of the last accepted direction change.
    /// </summary>
    Vector2 before;
    Vector2 arrowDir;
    float viewPosLeft;
    float viewPosRight;
    float viewPosTop;
    float viewPosBottom;
    public float mouseSens;
    public float dirSpeed;
    bool isClick;
    bool isStart;
    Transform dotTrans;

    float startRange;
    /// <summary>
    /// Pixel distance a stroke must cover from `before` before the direction can change.
    /// </summary>
    float rotateRange;
    void InitEventListener()
    {
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.VIDEO_REWARD_AFTER, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.GAME_OVER, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.IS_TOUCH_CONTROL, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.TOUCH_PANEL_ACTIVE, OnEvent);
    }

    public void OnEvent(EnumList.EVENT_TYPE eventType, Component sender, object param = null)
    {
        switch (eventType)
        {
            case EnumList.EVENT_TYPE.VIDEO_REWARD_AFTER:
                OnVideoRewardAfter();
                break;
            case EnumList.EVENT_TYPE.GAME_OVER:
                OnGameOver();
                break;
            case EnumList.EVENT_TYPE.IS_TOUCH_CONTROL:
                OnIsTouchControl();
                break;
            case EnumList.EVENT_TYPE.TOUCH_PANEL_ACTIVE:
                OnTouchPanelActive((bool)param);
                break;

        }
    }
    void OnTouchPanelActive(bool param)
    {
        this.gameObject.SetActive(param);
    }
    void OnIsTouchControl()
    {
        isClick = false;
    }

    void OnGameOver()
    {
        isClick = false;
        this.gameObject.SetActive(false);
        // SetUpdate(true) makes the shake ignore timeScale.
        dotObject.transform.DOShakePosition(0.7f, new Vector3(0.2f, 0.2f, 0f), 20, 40f).SetUpdate(true);
    }

    void OnVideoRewardAfter()
    {
        this.gameObject.SetActive(true);
        arrowDir = new Vector2(0f, 1f);
        dotObject.transform.position = firstDotObjectPos;
        dotObject.transform.rotation = firstDotObjectRot;
        M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.VIDEO_REWARD_DOT_OBJECT_AFTER, this, null);
    }

    // Use this for initialization
    void Start()
    {
        topY = Camera.main.ScreenToWorldPoint(topLine.position).y;
        firstDotObjectRot = dotObject.transform.rotation;
        firstDotObjectPos = dotObject.transform.position;
        arrowDir = new Vector2(0f, 1f);
        InitEventListener();
       // Thresholds are scaled relative to a 2208-pixel-high screen, so on a 1104-pixel screen
       // they halve.
       startRange =  Screen.height / 2208f * SettingVar.startRange;
        rotateRange = Screen.height / 2208f * SettingVar.rotateRange;
        viewPosLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).x;
        viewPosRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x;
        viewPosTop = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 0f)).y;
        viewPosBottom = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).y;
        mouseSens = SettingVar.mouseSens;
        dirSpeed = SettingVar.dirSpeed;
        dotTrans = dotObject.transform;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isClick = true;
        // Any press restores normal game time.
        Time.timeScale = 1f;
        firstPos = eventData.position;
        beforPos = dotObject.position;
        before = eventData.position;
        firstTouchPos = eventData.position;
        if (!isStart)
        {
            M_SoundManager.Instance.click.Play();
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.START_GAME_UI, this, null);
            isStart = true;
        }

    }
    void Update()
    {
        // Lerps by a fixed fraction per frame using fixedDeltaTime, not deltaTime. With
        // fixedDeltaTime 0.02 and dirSpeed 10, the facing closes 20% of the remaining gap each
        // frame.
        dotTrans.up = Vector2.Lerp(dotTrans.up, arrowDir, Time.fixedDeltaTime * dirSpeed);

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isClick)
        {
       
            float angle = Mathf.Abs(Vector2.Angle(arrowDir, eventData.position - before));
            // Both conditions are needed: the stroke must exceed rotateRange and differ from the
            // current direction by more than 5°. `before` moves only when a change is accepted, so
            // slow moves add up until they pass the threshold.
            if ((eventData.position - before).magnitude > rotateRange && angle > 5f)
            {
                arrowDir = (eventData.position - before).normalized;
                before = eventData.position;
            }

            // The offset is absolute from the press, not incremental, so the dot sits at its press
            // position plus the total finger travel times mouseSens.
            dotObject.position = beforPos + (Camera.main.ScreenToWorldPoint(eventData.position) - Camera.main.ScreenToWorldPoint(firstPos)) * mouseSens;
            PushObjectBackInFrustum(dotObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isClick = false;
    }

    /// <summary>
    /// Atan2(dx, dy) measures the angle from the +y axis, positive toward +x. For a = (0,0) and b =
    /// (1,1) it returns 45.
    /// </summary>
    float GetAngle(Vector2 a, Vector2 b)
    {
        float x_tmp = b.x - a.x;
        float y_tmp = b.y - a.y;

        float resultAngle = Mathf.Atan2(x_tmp, y_tmp);
        float angle = resultAngle * Mathf.Rad2Deg;

        return angle;
    }
    /// <summary>
    /// Out-of-bounds positions are clamped onto the edge rather than bounced. The checks read obj
    /// but write dotObject.
    /// </summary>
    public void PushObjectBackInFrustum(Transform obj)
    {


        Vector3 pos = Camera.main.WorldToViewportPoint(obj.position);

        if (pos.x < 0)
        {
            dotObject.position = new Vector3(viewPosLeft, dotObject.position.y, dotObject.position.z);
        }

        if (pos.x > 1f)
        {
            dotObject.position = new Vector3(viewPosRight, dotObject.position.y, dotObject.position.z);
        }

        if (pos.y < 0f)
        {
            dotObject.position = new Vector3(dotObject.position.x, viewPosBottom, dotObject.position.z);
        }
        if (obj.position.y > topY)
        {
            dotObject.position = new Vector3(dotObject.position.x, topY, dotObject.position.z);
        }
    }
}
