/*
 * Holds the player's saved data in one DBUser object and keeps it in step with ObscuredPrefs,
 * acting on events delivered through M_EventManager. On Start it registers OnEvent for each event
 * type it handles, loads the user from the prefs keys (writing defaults on first run), then asks
 * M_ThirdPartyManager to show cross marketing. Each update event writes one field in memory and
 * the prefs key of the same name, so the two stay equal. USER_SAVE also writes the whole object as
 * JSON to a file.
 */
using UnityEngine;
using System.IO;
using ZennoVia;

using CodeStage.AntiCheat.ObscuredTypes;

public class M_DataManager : MonoBehaviour, ZennoVia.IEventListener {
  #region Static
  /// <summary>
  /// Assigned only by the first Awake; the Instance setter has an empty body, so assignments
  /// through it change nothing.
  /// </summary>
  private static M_DataManager instance = null;

  public static M_DataManager Instance {
    get {
      return instance;
    }
    set {

    }
  }
  #endregion

  /// <summary>
  /// Serializable so JsonUtility.ToJson in OnUserSave can write its public fields. The defaults of
  /// -1 for both stages and 1 for arrow level match the values written on first run and by
  /// InitData.
  /// </summary>
  [System.Serializable]
  public class DBUser
  {
    public bool isRevisit;
    public bool isBGMMute;
    public bool isEffectMute;
    public bool isBuyNoAds;
    public int visitCount;
    public int nowCoin;
    public int bestStage = -1;
    public int nowStage = -1;
    public int nowArrowLevel = 1;
  }
  public DBUser dbUser = new DBUser();

  /// <summary>
  /// The first component to wake becomes the singleton; a later copy removes only itself with
  /// DestroyImmediate(this), leaving its GameObject and other components in place.
  /// </summary>
  void Awake () {
    if(instance == null)
    {
      instance = this;
      AfterAwake();
    }
    else
    {
      DestroyImmediate(this);
    }
  }

  private void AfterAwake()
  {

  }

  /// <summary>
  /// Needs M_EventManager.Instance and M_ThirdPartyManager.Instance to be non-null by the time
  /// Start runs, or the first call throws.
  /// </summary>
  void Start()
  {
    // 이벤트 초기화
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.INIT_EVENT_LISTENER_IN_MANAGER, OnEvent);

    InitEventListener();
    // 유저 데이터 불러오기
    OnUserLoad();
    // 크로스 마케팅 광고
    M_ThirdPartyManager.Instance.ShowCrossMarketing();
  }

  // event
  private void InitEventListener()
  {
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_IS_BGM_MUTE, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_IS_EFFECT_MUTE, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_BEST_STAGE, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_NOW_STAGE, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_NOW_COIN, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_NOW_ARROW_LEVEL, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.USER_LOAD, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.USER_SAVE, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.BUY_NO_ADS, OnEvent);
    M_EventManager.Instance.AddListener(EnumList.EVENT_TYPE.UPDATE_VISIT_COUNT, OnEvent);
  }

  /// <summary>
  /// Unboxes param to the type each handler expects, so a null or differently typed param throws at
  /// the cast; event types not listed here are ignored.
  /// </summary>
  public void OnEvent(ZennoVia.EnumList.EVENT_TYPE eventType, Component sender, object param = null)
  {
    switch(eventType)
    {
      case EnumList.EVENT_TYPE.INIT_EVENT_LISTENER_IN_MANAGER:
        OnInitEventListenerInManager();
        break;
      case EnumList.EVENT_TYPE.UPDATE_IS_BGM_MUTE:
        OnUpdateIsBGMMute((bool)param);
        break;
      case EnumList.EVENT_TYPE.UPDATE_IS_EFFECT_MUTE:
        OnUpdateIsEffectMute((bool)param);
        break;
      case EnumList.EVENT_TYPE.USER_SAVE:
        OnUserSave();
        break;
      case EnumList.EVENT_TYPE.USER_LOAD:
        OnUserLoad();
        break;
      case EnumList.EVENT_TYPE.BUY_NO_ADS:
        OnBuyNoAds((bool)param);
        break;
      case EnumList.EVENT_TYPE.UPDATE_BEST_STAGE:
        OnUpdateBestStage((int)param);
        break;
      case EnumList.EVENT_TYPE.UPDATE_NOW_STAGE:
        OnUpdateNowStage((int)param);
        break;
      case EnumList.EVENT_TYPE.UPDATE_NOW_COIN:
        OnUpdateNowCoin((int)param);
        break;
      case EnumList.EVENT_TYPE.UPDATE_NOW_ARROW_LEVEL:
        OnUpdateNowArrowLevel((int)param);
        break;
      case EnumList.EVENT_TYPE.UPDATE_VISIT_COUNT:
        // Takes no param: every UPDATE_VISIT_COUNT adds exactly one, whatever was sent.
        OnUpdateVisitCount();
        break;
    }
  }

  #region Manager

  private void OnInitEventListenerInManager()
  {
    InitEventListener();
  }

  /// <summary>
  /// Memory is updated first, then the prefs key, so a failure in SetInt leaves dbUser already
  /// changed.
  /// </summary>
  private void OnUpdateBestStage(int param)
  {
    dbUser.bestStage = param;
    ObscuredPrefs.SetInt("bestStage", dbUser.bestStage);
  }

  private void OnUpdateNowStage(int param)
  {
    dbUser.nowStage = param;
    ObscuredPrefs.SetInt("nowStage", dbUser.nowStage);
  }

  private void OnUpdateNowCoin(int param)
  {
    dbUser.nowCoin = param;
    ObscuredPrefs.SetInt("nowCoin", dbUser.nowCoin);
  }

  private void OnUpdateNowArrowLevel(int param)
  {
    dbUser.nowArrowLevel = param;
    ObscuredPrefs.SetInt("nowArrowLevel", dbUser.nowArrowLevel);
  }

  private void OnUpdateVisitCount()
  {
    // Example: visitCount 3 becomes 4 and 4 is stored under "visitCount".
    dbUser.visitCount++;
    ObscuredPrefs.SetInt("visitCount", dbUser.visitCount);
  }

  private void OnUpdateIsBGMMute(bool isMute)
  {
    // The BGM handler passes true as the first argument to MuteControl and the effect handler
    // passes false; the sound is changed before the value is stored.
    M_SoundManager.Instance.MuteControl(true, isMute);
    dbUser.isBGMMute = isMute;
    ObscuredPrefs.SetBool("isBGMMute", dbUser.isBGMMute);
  }

  private void OnUpdateIsEffectMute(bool isMute)
  {
    M_SoundManager.Instance.MuteControl(false, isMute);
    dbUser.isEffectMute = isMute;
    ObscuredPrefs.SetBool("isEffectMute", dbUser.isEffectMute);
  }

  private void OnBuyNoAds(bool param)
  {
    dbUser.isBuyNoAds = param;
    ObscuredPrefs.SetBool("isBuyNoAds", dbUser.isBuyNoAds);
  }

  /// <summary>
  /// Overwrites playerUser.dat under Application.persistentDataPath on each call; file errors from
  /// WriteAllText are not caught. OnUserLoad reads the prefs keys, not this file.
  /// </summary>
  private void OnUserSave()
  {
    string json = JsonUtility.ToJson(dbUser);
    File.WriteAllText(Application.persistentDataPath + "/playerUser.dat", json);
  }

  #endregion

  /// <summary>
  /// Resets both dbUser and every prefs key to the first-run defaults, then reads the keys back
  /// into the new object, leaving isRevisit true.
  /// </summary>
  public void InitData()
  {
    dbUser = new DBUser();
    ObscuredPrefs.SetBool("isRevisit", true);
    ObscuredPrefs.SetBool("isBGMMute", false);
    ObscuredPrefs.SetBool("isEffectMute", false);
    ObscuredPrefs.SetBool("isBuyNoAds", false);
    ObscuredPrefs.SetInt("visitCount", 0);
    ObscuredPrefs.SetInt("bestStage", -1);
    ObscuredPrefs.SetInt("nowStage", -1);
    ObscuredPrefs.SetInt("nowCoin", 0);
    ObscuredPrefs.SetInt("nowArrowLevel", 1);

    dbUser.isRevisit = ObscuredPrefs.GetBool("isRevisit");
    dbUser.isBGMMute = ObscuredPrefs.GetBool("isBGMMute");
    dbUser.isEffectMute = ObscuredPrefs.GetBool("isEffectMute");
    dbUser.isBuyNoAds = ObscuredPrefs.GetBool("isBuyNoAds");
    dbUser.visitCount = ObscuredPrefs.GetInt("visitCount");
    dbUser.bestStage = ObscuredPrefs.GetInt("bestStage");
    dbUser.nowStage = ObscuredPrefs.GetInt("nowStage");
    dbUser.nowCoin = ObscuredPrefs.GetInt("nowCoin");
    dbUser.nowArrowLevel = ObscuredPrefs.GetInt("nowArrowLevel");
  }

  private void OnUserLoad()
  {
    // A key that was never written reads as false, so a first run and a cleared store both take
    // this branch.
    if(ObscuredPrefs.GetBool("isRevisit") == false)
    {
      // 최초 로그인이라면 초기값으로 셋팅
      dbUser = new DBUser();
      ObscuredPrefs.SetBool("isRevisit", true);
      ObscuredPrefs.SetBool("isBGMMute", false);
      ObscuredPrefs.SetBool("isEffectMute", false);
      ObscuredPrefs.SetBool("isBuyNoAds", false);
      ObscuredPrefs.SetInt("visitCount", 0);
      ObscuredPrefs.SetInt("bestStage", -1);
      ObscuredPrefs.SetInt("nowStage", -1);
      ObscuredPrefs.SetInt("nowCoin", 0);
      ObscuredPrefs.SetInt("nowArrowLevel", 1);

      // Reading back what was just written keeps dbUser equal to the stored values rather than
      // relying on the DBUser field defaults.
      dbUser.isRevisit = ObscuredPrefs.GetBool("isRevisit");
      dbUser.isBGMMute = ObscuredPrefs.GetBool("isBGMMute");
      dbUser.isEffectMute = ObscuredPrefs.GetBool("isEffectMute");
      dbUser.isBuyNoAds = ObscuredPrefs.GetBool("isBuyNoAds");
      dbUser.visitCount = ObscuredPrefs.GetInt("visitCount");
      dbUser.bestStage = ObscuredPrefs.GetInt("bestStage");
      dbUser.nowStage = ObscuredPrefs.GetInt("nowStage");
      dbUser.nowCoin = ObscuredPrefs.GetInt("nowCoin");
      dbUser.nowArrowLevel = ObscuredPrefs.GetInt("nowArrowLevel");
    }
    else
    {
      // 최초 로그인이 아니라면 로컬에 저장된 정보를 셋팅
      dbUser.isRevisit = ObscuredPrefs.GetBool("isRevisit");
      dbUser.isBGMMute = ObscuredPrefs.GetBool("isBGMMute");
      dbUser.isEffectMute = ObscuredPrefs.GetBool("isEffectMute");
      dbUser.isBuyNoAds = ObscuredPrefs.GetBool("isBuyNoAds");
      dbUser.visitCount = ObscuredPrefs.GetInt("visitCount");
      dbUser.bestStage = ObscuredPrefs.GetInt("bestStage");
      dbUser.nowStage = ObscuredPrefs.GetInt("nowStage");
      dbUser.nowCoin = ObscuredPrefs.GetInt("nowCoin");
      dbUser.nowArrowLevel = ObscuredPrefs.GetInt("nowArrowLevel");
    }
  }
}
