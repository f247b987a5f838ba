/*
 * Lets a drag anywhere on a UI panel move dotObject and turn it to face the drag. On press it
 * records the pointer position and the dot's position. Each drag then places the dot at that start
 * plus the pointer's world-space offset times mouseSens, clamped to the rectangle spanned by two
 * marker transforms. The drag direction is sampled only after the pointer has moved far enough,
 * and Update eases the dot's up vector toward it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class O_TouchPanelInUpgrade : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {

    public  Transform   dotObject;

    private Vector3     firstPos; // 첫번째 누른곳
    private Vector3     beforPos;
    private Vector2     before;
    private Vector2     arrowDir;

    public Transform    lineRangeTopLeft; // 터치보다 앞에서 움직이는 친굴 잡아준다... 
    public Transform    lineRangeBottomRight;

    private float       viewPosLeft;
    private float       viewPosRight;
    private float       viewPosTop;
    private float       viewPosBottom;

    public float        mouseSens;
    public float        dirSpeed;
    private bool        isClick;
    private Transform   dotTrans;
    
    private float       rotateRange;

    void Start () {
        // Scales the pixel threshold to screen height against 2208: the default 10 becomes 5 px on
        // a 1104 px-high screen.
        rotateRange = SettingVar.rotateRange * (Screen.height / 2208f);

        viewPosLeft = Camera.main.ViewportToWorldPoint(new Vector3(0.12f, 0, 0)).x; 
        viewPosRight    = Camera.main.ViewportToWorldPoint(new Vector3(0.88f, 0, 0)).x; 
        viewPosTop      = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.8f, 0)).y; 
        viewPosBottom   = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.2f, 0)).y; 

        mouseSens = SettingVar.mouseSens;

        Time.timeScale      = 1;
        dirSpeed            = SettingVar.dirSpeed;

        dotTrans = dotObject.transform;
    }
    
    public void OnPointerDown (PointerEventData eventData) {
        isClick         = true;
        firstPos        = eventData.position;
        beforPos        = dotObject.position;

        before          = eventData.position;
        Time.timeScale  = 1;

    }

    private void Update() {
        // Eases rather than snaps; with dirSpeed 20 and a 0.02 s fixed step, the up vector covers
        // 40% of the remaining gap each frame.
        dotTrans.up = Vector2.Lerp(dotTrans.up, arrowDir, Time.fixedDeltaTime * dirSpeed);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(isClick)
        {
            // Moves shorter than rotateRange leave the direction unchanged, so small jitters do
            // not spin the dot.
            if((eventData.position - before).magnitude > rotateRange)
            {
                arrowDir = (eventData.position - before).normalized;
                before = eventData.position;
            }

            // Measured from the press point, not the last event, so the dot follows the finger's
            // whole path, scaled by mouseSens (1.3 turns a 1-unit drag into 1.3).
            dotObject.position  = beforPos + (Camera.main.ScreenToWorldPoint(eventData.position) - Camera.main.ScreenToWorldPoint(firstPos)) * mouseSens;
            PushObjectBackInFrustum(dotObject);
        }

    }
    
    public void OnPointerUp (PointerEventData eventData) {
        isClick         = false;
    }

    private float   GetAngle(Vector2 a, Vector2 b) {
        // Angle of the Vector
        float x = (b.x - a.x);
        float y = (b.y - a.y);
        float rad = Mathf.Atan2(x,y);
        float deg = rad * Mathf.Rad2Deg;

        return deg;
    }

    
    /// <summary>
    /// lineRangeTopLeft gives the minimum x and maximum y, and lineRangeBottomRight the maximum x
    /// and minimum y; every test uses the position read before any clamp.
    /// </summary>
    public void PushObjectBackInFrustum(Transform obj) {
        Vector3 place = obj.position;     // 내 위치값 

                //ограничения по x
                if (place.x < lineRangeTopLeft.position.x)
        {
            dotObject.position = new Vector3(lineRangeTopLeft.position.x, dotObject.position.y, dotObject.position.z);
        }

                if (place.x > lineRangeBottomRight.position.x)
        {
            dotObject.position = new Vector3(lineRangeBottomRight.position.x, dotObject.position.y, dotObject.position.z);
        }
                //Измениние y
                if (place.y < lineRangeBottomRight.position.y)
                {
                    dotObject.position = new Vector3(dotObject.position.x, lineRangeBottomRight.position.y, dotObject.position.z);
                }

                if (place.y > lineRangeTopLeft.position.y)
                {
                    dotObject.position = new Vector3(dotObject.position.x, lineRangeTopLeft.position.y, dotObject.position.z);
                }
    }
}
