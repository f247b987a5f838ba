/*
 * Builds the loading scene and the game scene in code, and records each button's click handler
 * under the button's name in Buttons. Register hands both builders to Engine, which calls one when
 * its scene loads. Each builder first empties Buttons, then creates the objects and wires the
 * game's managers to them and to each other through public fields. Small helpers make a canvas
 * child at a pixel offset, optionally give it a click handler, a scale or an alpha, and return it
 * so that calls chain. Many elements start hidden this way: at scale 0, at alpha 0 or inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built as Unity would load them, with blank placeholders for art. The camera shows 22 units
/// from bottom to top; the canvas counts in screen pixels from the centre of the screen.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Converts canvas pixels to world units. Orthographic size 11 shows 22 units over the
    /// 1920-pixel height, so one pixel is about 0.0115 units, and y = 960, half the height, lands
    /// on the top edge at 11 units.
    /// </summary>
    public const float UnitsPerPixel = 22f / 1920;

    /// <summary>What each button on the current scene runs when it is clicked, as the scene wires it.</summary>
    public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

    /// <summary>
    /// Must run before the first scene is loaded, because Engine finds a builder by scene name. The
    /// order of these calls gives Loading build index 0 and GameScene index 1.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Loading", BuildLoading);
        Engine.AddScene("GameScene", BuildGameScene);
    }

    /// <summary>
    /// Makes only the third-party manager and the loader; this scene has no camera, canvas or
    /// buttons.
    /// </summary>
    static void BuildLoading()
    {
        // Emptied on every build so that handlers bound to the previous scene's destroyed objects
        // do not linger, even in a scene that adds none.
        Buttons.Clear();
        new GameObject("ThirdPartyManager").AddComponent<ThirdPartyManager>();
        // targetScene names the second scene registered in Register.
        O_Load load = new GameObject("Load").AddComponent<O_Load>();
        load.targetScene = "GameScene";
        load.isAsync = true;
        load.loadSec = 1;
    }

    /// <summary>
    /// Every object that a later line wires must already exist, so the managers are all created
    /// before the UI that hands their methods and gameObjects around.
    /// </summary>
    static void BuildGameScene()
    {
        Buttons.Clear();
        // Camera.main finds the camera by this tag. At z -10 it sits in front of the objects
        // placed at z 0.
        GameObject cameraObj = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObj.transform.position = new Vector3(0, 0, -10);
        // Half the view height, so 22 units are shown top to bottom; UnitsPerPixel is derived from
        // this 11 and must change with it.
        cameraObj.AddComponent<Camera>().orthographicSize = 11;
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // The canvas stays at the world origin, under the camera's centre, so a pixel offset times
        // UnitsPerPixel is the element's world offset from the screen centre.
        canvas.localScale = new Vector3(UnitsPerPixel, UnitsPerPixel, 1);

        BackGroundManager backGround = new GameObject("BackGroundManager").AddComponent<BackGroundManager>();
        Image[] bg = new Image[7];
        // Index i makes Bg(i+1). Only Bg1 starts opaque at alpha 1, while Bg2 to Bg7 start at
        // alpha 0.
        for (int i = 0; i < 7; i++) bg[i] = Faded(UI("Bg" + (i + 1), canvas, 0, 0).AddComponent<Image>(), i == 0 ? 1 : 0);
        (backGround.Bg1, backGround.Bg2, backGround.Bg3, backGround.Bg4, backGround.Bg5, backGround.Bg6, backGround.Bg7) = (bg[0], bg[1], bg[2], bg[3], bg[4], bg[5], bg[6]);

        // The arrow points down at the target; its head sits at its tip, inside its collider.
        GameObject arrow = new GameObject("Arrow") { tag = "Arrow" };
        arrow.transform.position = new Vector3(0, 10, 0);
        // An up vector of (0,-1,0) turns the local y axis to point straight down, so positive
        // local y offsets, such as the head's 2.5, lie below the arrow's origin.
        arrow.transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(0, -1, 0));
        arrow.transform.localScale = Vector3.one * 0.5f;
        arrow.AddComponent<SpriteRenderer>();
        // The 1 by 6 box, at scale 0.5, covers 0.5 by 3 world units, spanning y 8.5 to 11.5 while
        // the arrow stands at y 10.
        arrow.AddComponent<BoxCollider>().size = new Vector3(1, 6, 1);
        GameObject head = new GameObject("Arrow_Head");
        head.transform.parent = arrow.transform;
        // Local 2.5, halved by the scale and turned downward, places the head at world y 8.75,
        // 0.25 above the lower end of the box.
        head.transform.localPosition = new Vector3(0, 2.5f, 0);
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(0, -10, 0);
        // At scale 1 this box spans x -1.5 to 1.5 and y -10.5 to -9.5. An arrow moving straight
        // down at x 0 first overlaps it when its centre reaches y -8, since its box reaches 1.5
        // below its centre.
        target.AddComponent<BoxCollider>().size = new Vector3(3, 1, 1);
        positionManager position = new GameObject("positionManager").AddComponent<positionManager>();
        (position.Arrow, position.Target) = (arrow, target);

        // Music and effects each get an AudioSource on their own object.
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.BgmSoundClip = new GameObject("Bgm").AddComponent<AudioSource>();
        audio.EffectClip = new GameObject("Effect").AddComponent<AudioSource>();
        audio.MissSound = new AudioClip { name = "miss" };
        audio.CatchSound = new AudioClip { name = "catch" };
        audio.BtnSound = new AudioClip { name = "button" };
        audio.CountSound = new AudioClip { name = "count" };
        audio.SoundOn = new Sprite { name = "SoundOn" };
        audio.SoundOff = new Sprite { name = "SoundOff" };
        // The two mute buttons sit side by side near the top: y 880 is 80 pixels below the top
        // edge at 960.
        audio.BackSoundOn = Button("BackSoundOn", canvas, -450, 880, audio.ClickBgmSoundMute);
        audio.EffectSoundOn = Button("EffectSoundOn", canvas, -330, 880, audio.ClickEffectSoundMute);

        ThirdPartyManagerIngame thirdParty = new GameObject("ThirdPartyManagerIngame").AddComponent<ThirdPartyManagerIngame>();
        // The loading image starts inactive.
        thirdParty.LoadingImg = UI("Img_Loading", canvas, 0, 0, false);
        thirdParty.LoadingImg.AddComponent<Image>();
        thirdParty.LoadingImg.AddComponent<EraseLoading>();

        GameStartManager start = new GameObject("GameStartManager").AddComponent<GameStartManager>();
        CountManager count = new GameObject("CountManager").AddComponent<CountManager>();
        EffectManager effect = new GameObject("EffectManager").AddComponent<EffectManager>();
        ContinueManager continueManager = new GameObject("ContinueManager").AddComponent<ContinueManager>();
        GameoverManager gameover = new GameObject("GameoverManager").AddComponent<GameoverManager>();
        StageManager stage = new GameObject("StageManager").AddComponent<StageManager>();
        TotalScoreScript total = new GameObject("TotalScoreScript").AddComponent<TotalScoreScript>();
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();

        // Everything parented to Title_UI is hidden or moved along with it. The score, stage and
        // stage-score texts further down hang from the canvas instead, so they are unaffected by
        // the title.
        start.Title_UI = UI("Title_UI", canvas, 0, 0);
        Transform title = start.Title_UI.transform;
        start.Panel_Title = UI("Panel_Title", title, 0, 0);
        start.Panel_Title.AddComponent<Image>();
        // Scale 0 leaves the element invisible until something scales it up; several title and
        // continue elements below start the same way.
        start.Text_Title = (RectTransform)Scaled(UI("Text_Title", title, 0, 500), 0).transform;
        start.Text_Title.gameObject.AddComponent<Text>();
        // Starts hidden twice over, at scale 0 and at alpha 0.
        start.Text_TapToStart = Faded(Scaled(UI("Text_TapToStart", title, 0, -100), 0).AddComponent<Text>(), 0);
        start.Text_TapToStart.text = "Tap To Start";
        // Btn_Start starts inactive, but Button records its handler in Buttons regardless of that.
        start.Btn_Start = Button("Btn_Start", title, 0, -300, start.Off_StartUIAnimation, false);
        // These handlers are bound to the thirdParty instance created above, at build time.
        start.Btn_LeaderBoard = Button("Btn_LeaderBoard", title, -300, -1650, thirdParty.ShowLeaderBoard);
        start.Btn_Rating = Button("Btn_Rating", title, 0, -1650, thirdParty.RateUs);
        start.Btn_FaceBook = Button("Btn_FaceBook", title, 300, -1650, thirdParty.FaceBook);
        start.Btn_NoAds = Scaled(Button("Btn_NoAds", title, -380, 700, thirdParty.PurchaseNoAds), 0);
        start.Btn_ReStore = Scaled(Button("Btn_ReStore", title, 380, 700, thirdParty.ReStore), 0);
        start.Img_Title = UI("Img_Title", title, 0, 300);
        Faded(start.Img_Title.AddComponent<Image>(), 0);
        start.Img_Arrow = UI("Img_Arrow", title, -600, 300);
        start.Img_Arrow.AddComponent<Image>();
        start.Img_TouchA = Scaled(UI("Img_TouchA", title, 0, 300), 0);
        start.Img_TouchA.AddComponent<Image>();
        start.Text_TotalScore = UI("Text_TotalScore", canvas, 0, 700, false);
        // The GameObject is held by the title manager while its Text goes to TotalScoreScript, so
        // two managers share one element.
        total.text_TotalScore = start.Text_TotalScore.AddComponent<Text>();
        start.Text_Stage = UI("Text_Stage", canvas, 0, 850, false);
        stage.Text_Stage = start.Text_Stage.AddComponent<Text>();
        // The stage counter starts at "0".
        stage.Text_Stage.text = "0";
        // The same +1 text is also handed to the effect manager further down.
        start.Text_StageScore = Scaled(UI("Text_StageScore", canvas, -380, 856, false), 0);
        start.Text_StageScore.AddComponent<Text>().text = "+1";
        (start.CountManager, start.Arrow) = (count.gameObject, arrow);

        // A single block object: count.Btn_Block here and move.Btn_GameStart_Block later refer to
        // this same GameObject.
        GameObject startBlock = UI("Btn_GameStart_Block", canvas, 0, 0);
        count.Btn_Block = startBlock;
        count.Arrow = arrow;
        count.Text_Count = UI("Text_Count", canvas, 0, 0, false);
        count.Text_Count.AddComponent<Text>();

        // The percent text starts at scale 0 and is shared by the effect, continue and touch
        // managers.
        Text percent = Scaled(UI("Text_Percent", canvas, 0, 0), 0).AddComponent<Text>();
        percent.gameObject.AddComponent<PercentScript>().TotalScoreObj = total.gameObject;
        GameObject aim = UI("Aim", canvas, 0, 0);
        GameObject aimBack = UI("AimBack", canvas, 0, 0);
        aimBack.AddComponent<Image>();
        AimFade aimFade = aim.AddComponent<AimFade>();
        aimFade.AimImage = aim.AddComponent<Image>();
        aimFade.AimBackOBj = aimBack;
        effect.ArrowObj = arrow;
        effect.Text_Percent = percent.gameObject;
        // The miss effect is a world-space sprite, not a canvas child. It is kept inactive because
        // it only serves as the pool's template; the pool hands out active copies.
        effect.MissObj = new GameObject("MissEffect");
        effect.MissObj.SetActive(false);
        effect.MissObj.AddComponent<SpriteRenderer>();
        effect.MissObj.AddComponent<EraseEffect>();
        (effect.AimObj, effect.AimBackObj) = (aim, aimBack);
        effect.ScoreCanvas = new GameObject("ScoreCanvas");
        effect.HandDrawingLine_Right = (RectTransform)Scaled(UI("HandDrawingLine_Right", canvas, 300, 0), 0).transform;
        effect.HandDrawingLine_Left = (RectTransform)Scaled(UI("HandDrawingLine_Left", canvas, -300, 0), 0).transform;
        effect.Text_StageScore = (RectTransform)start.Text_StageScore.transform;
        // The pool finds templates by GameObject name, so PullObject("MissEffect") clones this
        // object; renaming it would leave that lookup with no match.
        new GameObject("ObjectPool").AddComponent<ObjectPool>().Templates = new[] { effect.MissObj };

        gameover.GameOver_UI = UI("GameOver_UI", canvas, 0, 0, false);
        gameover.Panel_GameOver = UI("Panel_GameOver", gameover.GameOver_UI.transform, 0, 0);
        Faded(gameover.Panel_GameOver.AddComponent<Image>(), 0);
        // Like every button, Retry plays the click sound before GameManager.GoMainScene runs.
        gameover.Btn_Retry = Button("Btn_Retry", gameover.GameOver_UI.transform, 0, -200, game.GoMainScene);

        // The whole continue screen starts inactive; its panel, text and buttons are further
        // hidden by alpha or scale.
        continueManager.Continue_UI = UI("Continue_UI", canvas, 0, 0, false);
        Transform continueUI = continueManager.Continue_UI.transform;
        continueManager.Panel_Continue = UI("Panel_Continue", continueUI, 0, 0);
        Faded(continueManager.Panel_Continue.AddComponent<Image>(), 0);
        continueManager.Text_Continue = Scaled(UI("Text_Continue", continueUI, 0, 300), 0);
        continueManager.Text_Continue.AddComponent<Text>().text = "Continue?";
        continueManager.Btn_GiveUp = Scaled(Button("Btn_GiveUp", continueUI, -250, -200, continueManager.GiveUp), 0);
        continueManager.Btn_ShowAds = Scaled(Button("Btn_ShowAds", continueUI, 250, -200, continueManager.ShowAds), 0);
        // No and Yes are children of the give-up and ads buttons, so they scale with those
        // buttons, and they also start at alpha 0.
        continueManager.No = Faded(UI("No", continueManager.Btn_GiveUp.transform, 0, 0).AddComponent<Text>(), 0);
        continueManager.Yes = Faded(UI("Yes", continueManager.Btn_ShowAds.transform, 0, 0).AddComponent<Text>(), 0);
        (continueManager.PercentObj, continueManager.PositionManager, continueManager.EffectManager) = (percent.gameObject, position.gameObject, effect.gameObject);
        (continueManager.Arrow, continueManager.TargetObj, continueManager.CountManager, continueManager.GameOverManager) = (arrow, target, count.gameObject, gameover.gameObject);

        // TouchTarget sits on the target object itself, next to its box collider.
        TouchTarget touchTarget = target.AddComponent<TouchTarget>();
        (touchTarget.ContinueManagerObj, touchTarget.GameoverManager, touchTarget.ArrowObj) = (continueManager.gameObject, gameover.gameObject, arrow);

        ArrowMove move = arrow.AddComponent<ArrowMove>();
        (move.Arrow_Head, move.target) = (head.transform, target.transform);
        // The tutorial aim image and touch text start inactive, and the text is also at alpha 0.
        move.Img_TutorialAim = UI("Img_TutorialAim", canvas, 0, 0, false);
        move.Img_TutorialAim.AddComponent<Image>();
        move.Text_TutorialTouch = UI("Text_TutorialTouch", canvas, 0, 0, false);
        Faded(move.Text_TutorialTouch.AddComponent<Text>(), 0).text = "Touch!";
        move.Btn_GameStart_Block = startBlock;
        move.Btn_tutorial_Block = UI("Btn_tutorial_Block", canvas, 0, 0, false);

        // ArrowTouchManager is given the same tutorial objects that ArrowMove holds, the camera,
        // and the percent text both as a Text and as its GameObject.
        ArrowTouchManager touch = arrow.AddComponent<ArrowTouchManager>();
        (touch.StageManager, touch.PositionManager, touch.EffectManager, touch.BackGroundManager) = (stage.gameObject, position.gameObject, effect.gameObject, backGround.gameObject);
        (touch.ContinueManagerObj, touch.GameoverManager, touch.TargetObj, touch.AimObj, touch.CameraObj) = (continueManager.gameObject, gameover.gameObject, target, aim, cameraObj);
        (touch.Arrow_Head, touch.Tutorial_Touch, touch.Tutorial_Aim) = (head, move.Text_TutorialTouch, move.Img_TutorialAim);
        (touch.Percent, touch.PercentObj) = (percent, percent.gameObject);
    }

    /// <summary>
    /// The RectTransform is added at creation, so the cast below holds. The parent is set before
    /// the position so the offset is measured from the parent. The element is switched off last
    /// when active is false.
    /// </summary>
    static GameObject UI(string name, Transform parent, float x, float y, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>A button: every click plays the button sound, then runs its handler.</summary>
    static GameObject Button(string name, Transform parent, float x, float y, Action onClick, bool active = true)
    {
        // Each button is a UI element with an Image, made by the helper above.
        GameObject go = UI(name, parent, x, y, active);
        go.AddComponent<Image>();
        // Stored under the button's name, so a second button with the same name in one scene
        // replaces the first. onClick is bound now, but AudioManager.Instance() is looked up only
        // when the click happens.
        Buttons[name] = () =>
        {
            AudioManager.Instance().PlayBtnSound();
            onClick();
        };
        return go;
    }

    static GameObject Scaled(GameObject go, float scale)
    {
        // Scale 0 shrinks the element to nothing on screen; the same object comes back for
        // chaining.
        go.transform.localScale = Vector3.one * scale;
        return go;
    }

    static T Faded<T>(T graphic, float alpha) where T : Graphic
    {
        // Resets the color to white with the given alpha, dropping any tint. T keeps the caller's
        // type, so a result such as Faded(text, 0).text can be set directly.
        graphic.color = new Color(1, 1, 1, alpha);
        return graphic;
    }
}
