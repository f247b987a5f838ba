/*
 * Lays out a set of RawImage elements (title, main image, sub-title, four sub images, two buttons
 * and a background) for one of two display modes. initialize caches their RectTransforms in a
 * fixed index order; setting DisplayMode then places each element, fills the per-element show and
 * hide x tables, resizes the main image and moves the two button parents. showTexture turns all
 * elements opaque white and lets the background take raycasts, while Awake starts with background
 * raycasts off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Percent
{
  public class ViewManager : MonoBehaviour
  {
    private Mode displayMode;

    /// <summary>
    /// Call initialize first: the layout steps write through viewTrans, whose entries stay null
    /// until then. Any value other than Mode.VERTICAL gets the horizontal layout.
    /// </summary>
    public Mode DisplayMode {
      get {
        return displayMode;
      }
      set {
        displayMode = value;
        setPosToShowPos();
        setAnimationPos();
        changeMainTextureSize();
        changeButtonPosition();
      }
    }

    public RawImage title;
    public RawImage main;
    public RawImage subTitle;
    public RawImage[] sub;
    public RawImage background;
    public RawImage[] buttons;

    /// <summary>
    /// Index layout shared by viewTrans, showAnimXes and hideAnimXes: title 0, main 1, sub-title 2,
    /// subs 3 to 6, seven entries in all.
    /// </summary>
    internal static int VALUE_START_INDEX_OF_SUB = 1;
    private static readonly int VALUE_INDEX_OF_TITLE = 0;
    private static readonly int VALUE_INDEX_OF_MAIN = 1;
    private static readonly int VALUE_INDEX_OF_SUB_TITLE = 2;
    private static readonly int VALUE_INDEX_OF_SUB_IMAGE_1 = 3;
    private static readonly int VALUE_INDEX_OF_SUB_IMAGE_2 = 4;
    private static readonly int VALUE_INDEX_OF_SUB_IMAGE_3 = 5;
    private static readonly int VALUE_INDEX_OF_SUB_IMAGE_4 = 6;
    internal static int VALUE_NUM_OF_SUB = 4;
    internal static int VALUE_NUM_OF_LOAD_TEXTURE = 7;

    /// <summary>
    /// Filled only by setAnimationPos, so these hold zeros until DisplayMode has been set at least
    /// once.
    /// </summary>
    internal float[] showAnimXes = new float[VALUE_NUM_OF_LOAD_TEXTURE];
    internal float[] hideAnimXes = new float[VALUE_NUM_OF_LOAD_TEXTURE];
    private RectTransform[] viewTrans = new RectTransform[VALUE_NUM_OF_LOAD_TEXTURE];

    void Awake()
    {
      enableNonCrossMarketingUI();
    }

    internal void enableNonCrossMarketingUI()
    {
      background.raycastTarget = false;
    }

    /// <summary>
    /// Expects sub to hold at least four entries; a shorter array throws at the first missing
    /// index.
    /// </summary>
    internal void initialize()
    {
      viewTrans[VALUE_INDEX_OF_TITLE] = title.GetComponent<RectTransform>();
      viewTrans[VALUE_INDEX_OF_MAIN] = main.GetComponent<RectTransform>();
      viewTrans[VALUE_INDEX_OF_SUB_TITLE] = subTitle.GetComponent<RectTransform>();
      viewTrans[VALUE_INDEX_OF_SUB_IMAGE_1] = sub[0].GetComponent<RectTransform>();
      viewTrans[VALUE_INDEX_OF_SUB_IMAGE_2] = sub[1].GetComponent<RectTransform>();
      viewTrans[VALUE_INDEX_OF_SUB_IMAGE_3] = sub[2].GetComponent<RectTransform>();
      viewTrans[VALUE_INDEX_OF_SUB_IMAGE_4] = sub[3].GetComponent<RectTransform>();
    }

    /// <summary>
    /// Vertical places title, main and sub-title at x 2610 and the subs in a row at y -870;
    /// horizontal places the subs in a column at x 3521. The sub-title position is the same in both
    /// modes.
    /// </summary>
    internal void setPosToShowPos()
    {
      if (displayMode.Equals(Mode.VERTICAL))
      {
        viewTrans[VALUE_INDEX_OF_TITLE].localPosition = new Vector2(2610f, 966f);
        viewTrans[VALUE_INDEX_OF_MAIN].localPosition = new Vector2(2610f, 136f);
        viewTrans[VALUE_INDEX_OF_SUB_TITLE].localPosition = new Vector2(2610f, -682f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_1].localPosition = new Vector2(2225f, -870f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_2].localPosition = new Vector2(2482f, -870f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_3].localPosition = new Vector2(2738f, -870f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_4].localPosition = new Vector2(2995f, -870f);
      }
      else
      {
        viewTrans[VALUE_INDEX_OF_TITLE].localPosition = new Vector2(2625f, 427f);
        viewTrans[VALUE_INDEX_OF_MAIN].localPosition = new Vector2(2625f, 0f);
        viewTrans[VALUE_INDEX_OF_SUB_TITLE].localPosition = new Vector2(2610f, -682f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_1].localPosition = new Vector2(3521f, 386f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_2].localPosition = new Vector2(3521f, 130f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_3].localPosition = new Vector2(3521f, -130f);
        viewTrans[VALUE_INDEX_OF_SUB_IMAGE_4].localPosition = new Vector2(3521f, -386f);
      }
    }

    /// <summary>
    /// In vertical mode each hide x is the placed x negated (sub 1: 2225 gives -2225) and each show
    /// x is the placed x minus 2610 (2225 − 2610 = −385, 2995 − 2610 = 385).
    /// </summary>
    private void setAnimationPos()
    {
      if (displayMode.Equals(Mode.VERTICAL))
      {
        showAnimXes[VALUE_INDEX_OF_TITLE] = 0;
        showAnimXes[VALUE_INDEX_OF_MAIN] = 0;
        showAnimXes[VALUE_INDEX_OF_SUB_TITLE] = 0;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_1] = -385;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_2] = -128;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_3] = 128;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_4] = 385;

        hideAnimXes[VALUE_INDEX_OF_TITLE] = -2610;
        hideAnimXes[VALUE_INDEX_OF_MAIN] = -2610;
        hideAnimXes[VALUE_INDEX_OF_SUB_TITLE] = -2610;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_1] = -2225;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_2] = -2482;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_3] = -2738;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_4] = -2995;
      }
      else
      {
        // Horizontally, title, main and subs follow placed x minus 2759 (2625 − 2759 = −134, 3521
        // − 2759 = 762); the sub-title entries do not follow this pattern.
        showAnimXes[VALUE_INDEX_OF_TITLE] = -134;
        showAnimXes[VALUE_INDEX_OF_MAIN] = -134;
        showAnimXes[VALUE_INDEX_OF_SUB_TITLE] = -2610;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_1] = 762;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_2] = 762;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_3] = 762;
        showAnimXes[VALUE_INDEX_OF_SUB_IMAGE_4] = 762;

        hideAnimXes[VALUE_INDEX_OF_TITLE] = -2625;
        hideAnimXes[VALUE_INDEX_OF_MAIN] = -2625;
        hideAnimXes[VALUE_INDEX_OF_SUB_TITLE] = -3521;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_1] = -3521;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_2] = -3521;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_3] = -3521;
        hideAnimXes[VALUE_INDEX_OF_SUB_IMAGE_4] = -3521;
      }
    }

    private void changeMainTextureSize()
    {
      if (displayMode.Equals(Mode.VERTICAL))
      {
        // Width and height swap between modes, 1010 by 1510 vertically and 1510 by 1010
        // horizontally.
        viewTrans[VALUE_INDEX_OF_MAIN].sizeDelta = new Vector2(1010f, 1510f);
      }
      else
      {
        viewTrans[VALUE_INDEX_OF_MAIN].sizeDelta = new Vector2(1510f, 1010f);
      }
    }

    /// <summary>
    /// Moves the parent of each button, not the button itself, mirrored about x 0; needs at least
    /// two buttons whose parents carry a RectTransform.
    /// </summary>
    private void changeButtonPosition()
    {
      if (displayMode.Equals(Mode.VERTICAL))
      {
        buttons[0].transform.parent.GetComponent<RectTransform>().localPosition = new Vector2(438f, 684f);
        buttons[1].transform.parent.GetComponent<RectTransform>().localPosition = new Vector2(-438f, 684f);
      }
      else
      {
        buttons[0].transform.parent.GetComponent<RectTransform>().localPosition = new Vector2(672f, 427f);
        buttons[1].transform.parent.GetComponent<RectTransform>().localPosition = new Vector2(-672f, 427f);
      }
    }

    /// <summary>
    /// Sets every element, including all of sub and buttons, to opaque white before turning
    /// background raycasts on.
    /// </summary>
    internal void showTexture()
    {
      title.color = Color.white;
      main.color = Color.white;
      subTitle.color = Color.white;
      for (int i = 0; i < sub.Length; i++)
        sub[i].color = Color.white;
      for (int i = 0; i < buttons.Length; i++)
        buttons[i].color = Color.white;
      disableNonCrossMarketingUI();
    }

    /// <summary>
    /// With raycastTarget true the background receives pointer events; Awake sets it false.
    /// </summary>
    private void disableNonCrossMarketingUI()
    {
      background.raycastTarget = true;
    }
  }
}
