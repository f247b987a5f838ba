/*
 * Keeps one game manager alive across scene loads and runs scene changes through the event
 * manager. A CHANGE_SCENE post with a scene index clears registrations, loads that scene
 * asynchronously, then posts re-registration, init-game and init-UI-panel notifications in that
 * order, so this object subscribes again before its own INIT_GAME handler is reached.
 */
using ZennoVia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class M_GameManager : MonoBehaviour, IEventListener
{
    public int gameCount;
    public int nowStage;
    public bool tmpLineCol;

    /*
     --- VARIABLES ---
     */

    private static M_GameManager instance = null;

    public static M_GameManager Instance
    {
        get
        {
            return instance;
        }

        set
        {
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Keeping the GameObject across loads lets the SceneLoading coroutine keep running
            // while the old scene unloads.
            DontDestroyOnLoad(this.gameObject);

            AfterAwake();
        }
        else
        {
            // A duplicate from a reloaded scene destroys its whole GameObject, so only the first
            // manager stays.
            DestroyImmediate(this.gameObject);
            DestroyImmediate(this);
        }
    }

    private void AfterAwake()
    {
        // 핸드폰 화면 Sleep
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Event Listener 초기화
    /// </summary>
    private void InitEventListener()
    {
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.INIT_GAME, OnEvent);
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.CHANGE_SCENE, OnEvent);
    }

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;

        Input.multiTouchEnabled = false;
        tmpLineCol = false;

        // This registration is kept apart from InitEventListener because its event is the one that
        // rebuilds the others after a scene change.
        M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.INIT_EVENT_LISTENER_IN_MANAGER, OnEvent);

        InitEventListener();
    }

    /// <summary>
    /// 이벤트 수신 시, 해당 이벤트 처리를 담당하는 함수
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="sender"></param>
    /// <param name="param"></param>
    public void OnEvent(EnumList.EVENT_TYPE eventType, Component sender, object param = null)
    {
        switch (eventType)
        {
            case EnumList.EVENT_TYPE.INIT_EVENT_LISTENER_IN_MANAGER:
                OnInitEventListenerInManager();
                break;

            case EnumList.EVENT_TYPE.CHANGE_SCENE:
                // The parameter must be a boxed int scene index; null or another type makes the
                // unboxing cast throw.
                OnChangeScene((int)param);
                break;

            case EnumList.EVENT_TYPE.INIT_GAME:
                OnInitGame();
                break;
        }
    }

    void OnInitEventListenerInManager()
    {
        InitEventListener();
    }

    /// <summary>
    /// 게임을 초기화 할 때 사용하는 메서드
    /// </summary>
    public void OnInitGame()
    {
    }

    public void OnChangeScene(int sceneNum)
    {
        // INIT_EVENT_LISTENER_IN_MANAGER is the one event exempted here, which is how this object
        // gets back its other subscriptions after loading.
        M_EventManager.Instance.RemoveAllExceptEvent(EnumList.EVENT_TYPE.INIT_EVENT_LISTENER_IN_MANAGER);
        StartCoroutine(SceneLoading(sceneNum));
    }

    public void OnChangeState(State state)
    {
    }

    public IEnumerator SceneLoading(int sceneNum)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneNum);

        // Polls once per frame until the load has finished.
        while (!async.isDone)
        {
            yield return null;
        }

        M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.INIT_EVENT_LISTENER_IN_MANAGER, this);
        M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.INIT_GAME, this);
        // Unlike the two posts before it, this one carries the scene index as its parameter.
        M_EventManager.Instance.PostNotification(EnumList.EVENT_TYPE.INIT_UI_PANEL, this, sceneNum);
    }
};
