/*
 * Spawns enemies from a pool, repositions them, and plays pooled particle effects, all in response
 * to events. CREATE_ENEMY spawns n enemies at a random screen edge, each with a speed drawn from a
 * band that slides down as the stage value grows. VIDEO_REWARD_AFTER moves every enemy still in
 * aliveEnemyList to a new edge position and reinitialises it. KILL_ENEMY removes the enemy from
 * that list, posts a speed increase, and raises the eat sound's pitch when kills come within
 * comboTime of each other. Start must run before any event arrives, because it creates the list
 * and measures topY and the edge gap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZObjectPools;
using ZennoVia;

public class O_GameFlow : MonoBehaviour
{
    public Transform tutorialPos;
    public Transform topLine;
    /// <summary>
    /// Ceiling in world units, passed to every enemy.
    /// </summary>
    float topY;
    public EZObjectPool blueParticlePool;
    public EZObjectPool redParticlePool;
    public EZObjectPool particlePool;
    public EZObjectPool enemyPool;
    GameObject nowCreateEnemy;
    /// <summary>
    /// One tenth of the visible world width. A view 6 units wide gives 0.6, which offsets spawn
    /// points from the edges.
    /// </summary>
    float screenCreateGap;
    /// <summary>
    /// Seconds since the last kill. It starts at comboTime so the first kill does not count as a
    /// combo.
    /// </summary>
    float timer;
    /// <summary>
    /// Enemies spawned or respawned and not yet killed.
    /// </summary>
    List<Transform> aliveEnemyList;
    void InitEventListener()
    {
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.PARTICLE_INIT, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.CREATE_ENEMY, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.VIDEO_REWARD_AFTER, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.STAGE_CLEAR, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.KILL_ENEMY, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.TUTORIAL_CREATE, OnEvent);
    }
    public void OnEvent(EnumList.EVENT_TYPE eventType, Component sender, object param = null)
    {
        switch (eventType)
        {
            case EnumList.EVENT_TYPE.PARTICLE_INIT:
                OnParticleInit((Vector3)param);
                break;
            case EnumList.EVENT_TYPE.CREATE_ENEMY:
                OnCreateEnemy((int)param);
                break;
            case EnumList.EVENT_TYPE.VIDEO_REWARD_AFTER:
                OnVideoRewardAfter((int)param);
                break;
            case EnumList.EVENT_TYPE.STAGE_CLEAR:
                OnStageClear();
                break;
            case EnumList.EVENT_TYPE.KILL_ENEMY:
                OnKillEnemy((Transform)param);
                break;
            case EnumList.EVENT_TYPE.TUTORIAL_CREATE:
                OnTutorialCreate();
                break;

        }
    }
    void OnStageClear()
    {
        // Only the list is cleared here; the enemy objects themselves are left as they are.
        aliveEnemyList.Clear();
        timer = SettingVar.comboTime;
    }
    void OnKillEnemy(Transform param)
    {
        aliveEnemyList.Remove(param);
        M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.ENEMY_SPEED_CONTROL, this, 0.01f);
        // A kill within comboTime of the previous one adds 0.1 to the pitch; otherwise the pitch
        // resets. After the start value, three quick kills give pitches of 1.0, 1.1 and 1.2.
        if(timer < SettingVar.comboTime)
        {
            M_SoundManager.Instance.eat1.pitch += 0.1f;
        }
        else
        {
            M_SoundManager.Instance.eat1.pitch = 1f;
        }
        timer = 0f;
        M_SoundManager.Instance.eat1.Play();
    }

    void OnVideoRewardAfter(int stage)
    {
        // The loop only reassigns each enemy's position and state, so the list is not modified
        // while it is iterated.
        foreach (Transform trans in aliveEnemyList)
        {
            int type = Random.Range(0, 4);
            Vector3 pos = Vector3.zero;
            switch (type)
            {
                case 0:
                    // The viewport z of 5 is the distance from the camera. Unlike the other sides,
                    // the top spawn is shifted two gaps inward, below the top edge. The right,
                    // bottom and left spawns sit one gap outside the view.
                    pos = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(SettingVar.viewPosLeft, SettingVar.viewPosRight), 1f, 5f)) + new Vector3(0f, -screenCreateGap * 2, 0f);
                    break;
                case 1:
                    pos = Camera.main.ViewportToWorldPoint(new Vector3(1f, Random.Range(SettingVar.viewPosBottom, SettingVar.viewPosTop), 5f)) + new Vector3(screenCreateGap, 0f, 0f);

                    break;
                case 2:
                    pos = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(SettingVar.viewPosLeft, SettingVar.viewPosRight), 0f, 5f)) - new Vector3(0f, screenCreateGap, 0f);

                    break;
                case 3:
                    pos = Camera.main.ViewportToWorldPoint(new Vector3(0f, Random.Range(SettingVar.viewPosBottom, SettingVar.viewPosTop), 5f)) - new Vector3(screenCreateGap, 0f, 0f);

                    break;
            }
            trans.position = pos;
            // The band is [max - gap, max], where max = maxEnemySpeed - stage*0.01, while its
            // lower end stays above minEnemySpeed. Otherwise it is pinned to [min, min + gap].
            // With max 3, gap 0.5, min 1: stage 20 gives 2.3–2.8, and stage 160 gives max 1.4,
            // whose lower end 0.9 falls to the pinned 1–1.5.
            float maxRangeSpeed = SettingVar.maxEnemySpeed - stage * 0.01f;
            if (maxRangeSpeed - SettingVar.enemySpeedGap > SettingVar.minEnemySpeed)
            {

                trans.GetComponent<O_Enermy>().InitEnemy(type, screenCreateGap * 2f, Random.Range(maxRangeSpeed - SettingVar.enemySpeedGap, maxRangeSpeed), stage, topY, false);
            }
            else
            {

                trans.GetComponent<O_Enermy>().InitEnemy(type, screenCreateGap * 2f, Random.Range(SettingVar.minEnemySpeed, SettingVar.minEnemySpeed + SettingVar.enemySpeedGap), stage, topY, false);
            }
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
    }
    // Use this for initialization
    void Start()
    {
        timer = SettingVar.comboTime;
        // topLine's position is read as screen coordinates and converted to a world y.
        topY = Camera.main.ScreenToWorldPoint(topLine.position).y;
        aliveEnemyList = new List<Transform>();
        InitEventListener();
        // This replaces any pool assigned in the inspector with the pool on this object.
        enemyPool = GetComponent<EZObjectPool>();
        screenCreateGap = Mathf.Abs((Camera.main.ViewportToWorldPoint(Vector3.one).x - Camera.main.ViewportToWorldPoint(Vector3.zero).x)) * 0.1f;
        int nowArrowLvl = M_DataManager.Instance.dbUser.nowArrowLevel;
        // The particle colour follows the same arrow-level rule as the enemy colour.
        if (nowArrowLvl < SettingVar.maxLevel)
        {
            particlePool = redParticlePool;
        }
        else
        {
            particlePool = blueParticlePool;
        }
    }

    void OnTutorialCreate()
    {
        // The tutorial enemy uses a fixed position, type 0 and speed 0, and is flagged as tutorial
        // so that turning red posts TUTORIAL2_START.
        enemyPool.TryGetNextObject(tutorialPos.position, Quaternion.identity, out nowCreateEnemy);
        aliveEnemyList.Add(nowCreateEnemy.transform);
        nowCreateEnemy.GetComponent<O_Enermy>().InitEnemy(0, 0, 0, 0, topY, true);
    }

    void OnCreateEnemy(int param)
    {

        // The event payload is both the count and the stage value, so CREATE_ENEMY with 5 spawns 5
        // enemies, each with stage 5.
        for (int j = 0; j < param; j++)
        {
            InitEnemy(param);
        }
    }

    void OnParticleInit(Vector3 param)
    {
        StartCoroutine(ParticleInit(param));
    }

    public IEnumerator ParticleInit(Vector3 param)
    {
        GameObject tmp;
        particlePool.TryGetNextObject(param, Quaternion.identity, out tmp);
        tmp.GetComponent<ParticaleAnimator>().Init();
        // The particle is deactivated after 0.6 s and is not otherwise tracked.
        yield return new WaitForSeconds(0.6f);
        tmp.SetActive(false);
 
    }
    void InitEnemy(int stage)
    {
        int type = Random.Range(0, 4);
        Vector3 pos = Vector3.zero;
        switch (type)
        {
            case 0:
                pos = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(SettingVar.viewPosLeft, SettingVar.viewPosRight), 1f, 5f))+ new Vector3(0f, -screenCreateGap * 2, 0f);
                enemyPool.TryGetNextObject(pos, Quaternion.identity, out nowCreateEnemy);

                break;
            case 1:
                pos = Camera.main.ViewportToWorldPoint(new Vector3(1f, Random.Range(SettingVar.viewPosBottom, SettingVar.viewPosTop), 5f)) + new Vector3(screenCreateGap, 0f, 0f);
                enemyPool.TryGetNextObject(pos, Quaternion.identity, out nowCreateEnemy);

                break;
            case 2:
                pos = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(SettingVar.viewPosLeft, SettingVar.viewPosRight), 0f, 5f)) - new Vector3(0f, screenCreateGap, 0f);
                enemyPool.TryGetNextObject(pos, Quaternion.identity, out nowCreateEnemy);

                break;
            case 3:
                pos = Camera.main.ViewportToWorldPoint(new Vector3(0f, Random.Range(SettingVar.viewPosBottom, SettingVar.viewPosTop), 5f)) - new Vector3(screenCreateGap, 0f, 0f);
                enemyPool.TryGetNextObject(pos, Quaternion.identity, out nowCreateEnemy);

                break;
        }
        aliveEnemyList.Add(nowCreateEnemy.transform);
        float maxRangeSpeed = SettingVar.maxEnemySpeed - stage* 0.01f;
        if(maxRangeSpeed - SettingVar.enemySpeedGap > SettingVar.minEnemySpeed)
        {
            
            nowCreateEnemy.GetComponent<O_Enermy>().InitEnemy(type, screenCreateGap * 2f, Random.Range(maxRangeSpeed - SettingVar.enemySpeedGap, maxRangeSpeed), stage,topY,false);
        }
        else
        {
   
            nowCreateEnemy.GetComponent<O_Enermy>().InitEnemy(type, screenCreateGap * 2f, Random.Range(SettingVar.minEnemySpeed, SettingVar.minEnemySpeed + SettingVar.enemySpeedGap), stage,topY,false);
        }
       
        
        
    }
}
