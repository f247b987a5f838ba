/*
 * A pooled enemy that drifts in a straight line, bounces off the left, right and bottom edges of
 * the main camera view and off a world-space ceiling, and switches between a white state and a
 * coloured "red" state. O_GameFlow places it and calls InitEnemy on every reuse, which resets
 * spin, size, colour and heading before speed is set. While red, AttckPlayer posts kill, particle,
 * score and shake events and shrinks it away; while not red, HitPlayer posts game over. Events
 * raise its speed and decide whether a "Line" trigger reverses it.
 */
using UnityEngine;
using ZennoVia;
using DG.Tweening;

public class O_Enermy : MonoBehaviour
{
    /// <summary>
    /// Entry side picked by the spawner, 0 to 3; InitEnemy maps it to the starting heading.
    /// </summary>
    int type;
    public float speed;
    Transform trans;
    /// <summary>
    /// Unit heading. Bounces only change the sign of one component and the line hit negates both,
    /// so its length stays 1.
    /// </summary>
    Vector3 dir;
    float rangePos;
    SpriteRenderer spriteRender;
    SpriteRenderer backEffectSpriteRender;
    BoxCollider2D col;
    Quaternion firstRotation;
    /// <summary>
    /// World-space y of the ceiling, supplied by the spawner; the top bounce uses this instead of
    /// the viewport's top edge.
    /// </summary>
    float topY;
    bool isRed;
    bool isTutorial;

    /// <summary>
    /// When true, entering a "Line"-tagged trigger reverses the heading.
    /// </summary>
    bool tmpLineCol;
    void Awake()
    {
        // Child 0 is the glow sprite. It is blue at or above the maximum arrow level and red below
        // it, matching the body colour ChangeIsRed picks.
        backEffectSpriteRender = transform.GetChild(0).GetComponent<SpriteRenderer>();
        if (M_DataManager.Instance.dbUser.nowArrowLevel >= SettingVar.maxLevel)
        {
            backEffectSpriteRender.color = SettingVar.blueColor;
        }
        else
        {
            backEffectSpriteRender.color = SettingVar.redColor;
        }

        backEffectSpriteRender.enabled = false;
        col = GetComponent<BoxCollider2D>();
        trans = transform;
        spriteRender = GetComponent<SpriteRenderer>();
        // isRed starts false, so this call skips both sound branches and only sets white with the
        // glow hidden.
        ChangeIsRed(false);
    }

    void InitEventListener()
    {
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.tmp, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.ENEMY_SPEED_CONTROL, OnEvent);
       
    }

    // Use this for initialization
    void Start()
    {
        InitEventListener();
        // A zero-duration fade sets a random alpha between 0.5 and 0.8.
        spriteRender.DOFade(Random.Range(0.5f, 0.8f), 0f);
        firstRotation = trans.rotation;

    }
    public void OnEvent(EnumList.EVENT_TYPE eventType, Component sender, object param = null)
    {
        switch (eventType)
        {
            case EnumList.EVENT_TYPE.tmp:
                // The payload cast must match the posted type exactly; a boxed value of another
                // type throws here.
                Ontmp((bool)param);
                break;
            case EnumList.EVENT_TYPE.ENEMY_SPEED_CONTROL:
                OnEnemySpeedControl((float)param);
                break;
        }

    }
    void OnEnemySpeedControl(float param)
    {
        // The check comes before the addition, so speed can pass the cap by one step. For example,
        // with a cap of 3, a speed of 2.995 plus 0.01 gives 3.005, and no later step applies.
        if(speed < SettingVar.maxEnemySpeed)
        {
            speed += param;
        }
    }
    void Ontmp(bool param)
    {
        tmpLineCol = param;
    }



    public void ChangeIsRed(bool tmpIsRed)
    {
        // Effects fire only on a change from non-red to red. Outside the tutorial, speed drops to
        // minEnemySpeed; inside it, TUTORIAL2_START is posted instead.
        if (tmpIsRed && !isRed && !isTutorial)
        {
            speed = SettingVar.minEnemySpeed;
            M_SoundManager.Instance.change.Play();
        }

        if(tmpIsRed && !isRed && isTutorial)
        {
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.TUTORIAL2_START, this, null);
            M_SoundManager.Instance.change.Play();
        }

        isRed = tmpIsRed;
        if (isRed)
        {
            backEffectSpriteRender.enabled = true;
            // Color.red is always replaced by one of the two branches below.
            spriteRender.color = Color.red;
            if (M_DataManager.Instance.dbUser.nowArrowLevel >= SettingVar.maxLevel)
            {
                spriteRender.color = SettingVar.blueColor;
            }
            else
            {
                spriteRender.color = SettingVar.redColor;
            }
        }

        else
        {
            backEffectSpriteRender.enabled = false;
            spriteRender.color = Color.white;
        }
    }

   

    public void AttckPlayer()
    {
       
        if (isRed)
        {
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.KILL_ENEMY, this, this.trans);
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.PARTICLE_INIT, this, trans.position);
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.SCORE_PLUS, this, null);
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.SHAKE_CAMERA, this, 0.15f);
            // InitEnemy's zero-duration DOScale restores the size when the object is reused.
            trans.DOScale(0f, 0.1f).OnComplete(()=>
            {
                gameObject.SetActive(false);
            });
            // The collider is disabled at once, so no more triggers arrive during the 0.1 s
            // shrink.
            col.enabled = false;
        }
    }
    public void HitPlayer()
    {
        
        if (!isRed)
        {
            M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.GAME_OVER, this, null);
        }
    }

    public void InitEnemy(int tmpType, float tmpScreenRange,float tmpSpeed,int nowLevel,float tmpTopY,bool tmpIsTutorial)
    {
        isTutorial = tmpIsTutorial;
        backEffectSpriteRender.enabled = false;
        ChangeIsRed(false);
        //볼 투명하게(조금)
        spriteRender.DOFade(Random.Range(0.5f, 0.8f), 0f);
        // Copies the current line-collision flag so a reused enemy does not keep the value from
        // its previous use.
        tmpLineCol = M_GameManager.Instance.tmpLineCol;
        col.enabled = true;
        // Pooled objects keep their old spin tween; killing it and resetting rotation keeps each
        // reuse starting from the same pose.
        trans.DOKill();
        trans.rotation = firstRotation;
        trans.DORotate(new Vector3(0f, 0f, 180f), Random.Range(3f, 8f)).SetEase(Ease.Linear).SetLoops(-1);
        // A random size also undoes the zero scale left by a kill.
        trans.DOScale(Random.Range(SettingVar.minEnemySize, SettingVar.maxEnemySize), 0f);
        //백(레드)이펙트 off
        ChangeIsRed(false);
        topY = tmpTopY;
        type = tmpType;
        // 0 enters from the top heading down, 1 from the right heading left, 2 from the bottom
        // heading up, 3 from the left heading right. The random component is normalized with the
        // other, so x = 1 for type 0 gives (0.707, -0.707). Any other type keeps the old heading.
        switch (type)
        {
            
            case 0:
                dir = new Vector2(Random.Range(-1f, 1f), -1f).normalized;
                break;
            case 1:
                dir = new Vector2(-1f, Random.Range(-1f, 1f)).normalized;
                break;
            case 2:
                dir = new Vector2(Random.Range(-1f, 1f), 1f).normalized;
                break;
            case 3:
                dir = new Vector2(1f, Random.Range(-1f, 1f)).normalized;
                break;
        }
        speed = tmpSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so the speed is in world units per second.
        trans.position += dir * speed * Time.deltaTime;
        PushObjectBackInFrustum(trans);
    }

    /// <summary>
    /// Each test forces a component's sign to point back inside rather than flipping it. An enemy
    /// still outside on the next frame therefore keeps heading inward instead of oscillating.
    /// </summary>
    public void PushObjectBackInFrustum(Transform obj)
    {
        Vector3 pos = Camera.main.WorldToViewportPoint(obj.position);

        if (pos.y < 0)
        {
            dir = new Vector2(dir.x, Mathf.Abs(dir.y));
        }

        if (pos.x < 0)
        {
            dir = new Vector2(Mathf.Abs(dir.x), dir.y);
        }


        if (obj.position.y > topY)
        {
            dir = new Vector2(dir.x, -Mathf.Abs(dir.y));
        }

        if (pos.x > 1f)
        {
            dir = new Vector2(-Mathf.Abs(dir.x), dir.y);
        }
    }
    // 충돌 확인
    private void OnTriggerEnter2D(Collider2D col)
    {
       
        // A hit negates both components, sending the enemy back along its path.
        if (col.gameObject.tag.Equals("Line") && tmpLineCol)
        {
            
            dir = dir * -1;
           
        }
    }
}
