/*
 * Tests the game's rules with xUnit through the shared Play helpers. Each test either boots the
 * game (Boot, Find, Player) or builds a small scene by hand (Scene) and wires up its fields. It
 * then advances time with Engine.Frame or Player.Wait and asserts on the state of the components.
 * Prefs, Time.timeScale and the main camera are set before the frames that read them, so the order
 * of those statements matters.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZennoVia;
using ZennoVia.EnumList;
using static Play;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// The score of 55 sets a target fill of 0.55. The range check after three frames shows the
    /// fill climbs over several frames rather than jumping, and the final equality shows it stops
    /// exactly at the target, with coolDownTimer matching.
    /// </summary>
    [Fact]
    public void AimFillClimbsAtFiveASecondThenStopsAtTheScore()
    {
        Player player = Boot();
        AimFade aim = Find<AimFade>("Aim");

        aim.StartFade();
        aim.SetScore(55);
        player.Wait(3 * Player.FrameTime);
        Assert.InRange(aim.AimImage.fillAmount, 0.1f, 0.25f);
        player.Wait(0.2f);

        Assert.Equal(0.55f, aim.AimImage.fillAmount);
        Assert.Equal(0.55f, aim.coolDownTimer);
    }

    [Fact]
    public void AMissBeforeTheCatchEffectEndsAddsNoScore()
    {
        // The setup callback runs inside Boot, so the tutorial pref is already 1 when the game
        // starts.
        Player player = Boot(() => ObscuredPrefs.SetInt("TutorialOn", 1));
        player.StartRun();
        Vector3 head = Camera.main.WorldToScreenPoint(Head);

        // Presses on the screen point of Head, releases, then taps elsewhere. The test expects
        // that sequence, plus a second's wait, to end the run on stage 1 with a total score of 0.
        player.Run($"down {head.x} {head.y}");
        player.Run("up");
        player.Run("tap 900 1000");
        player.Wait(1);

        Assert.True(Up("GameOver_UI"));
        Assert.Equal("1", Text("Text_Stage"));
        Assert.Equal("0", Text("Text_TotalScore"));
    }

    [Fact]
    public void BackgroundStepsThroughSevenImagesAndWraps()
    {
        Player player = Boot();
        BackGroundManager backGround = Find<BackGroundManager>("BackGroundManager");

        // Each change fades image i out and image i%7+1 in. For i = 7 the expression gives 1,
        // which checks the wrap back to Bg1.
        for (int i = 1; i <= 7; i++)
        {
            backGround.ChangeBackGround();
            player.Wait(0.5f);
            Assert.Equal(0, Find<Image>("Bg" + i).color.a);
            Assert.Equal(1, Find<Image>("Bg" + (i % 7 + 1)).color.a);
        }
    }

    [Fact]
    public void TransitionWipesInSwapsCameraColourAndImageAndCyclesFourColours()
    {
        Image back = null, backGround = null;
        Camera camera = null;
        TransitionEffect transition = null;
        Sprite[] sprites = new Sprite[7];
        // Builds the transition by hand: the camera carries CameraColor, the background image
        // carries ChangeBackGround with the seven sprites, and TransitionEffect is given all three
        // objects.
        Scene(() =>
        {
            camera = new GameObject("Camera").AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraColor>().camera = camera.gameObject;
            backGround = new GameObject("BackGround").AddComponent<Image>();
            ChangeBackGround change = backGround.gameObject.AddComponent<ChangeBackGround>();
            for (int i = 0; i < 7; i++) sprites[i] = new Sprite { name = "Bg" + (i + 1) };
            (change.Bg1, change.Bg2, change.Bg3, change.Bg4, change.Bg5, change.Bg6, change.Bg7) = (sprites[0], sprites[1], sprites[2], sprites[3], sprites[4], sprites[5], sprites[6]);
            back = new GameObject("Back").AddComponent<Image>();
            transition = back.gameObject.AddComponent<TransitionEffect>();
            (transition.Back, transition.CameraObj, transition.BackGround) = (back, camera.gameObject, backGround.gameObject);
        });
        // The red value is stored before any frame runs, so it can be checked against the camera
        // colour once the wipe ends.
        PlayerPrefs.SetFloat("R", 0.25f);
        Engine.Frame(Player.FrameTime);

        transition.StartTransition();
        Color first = back.color;
        // Three 0.1 s frames leave the wipe part-filled (0.5 to 0.7). The fourth frame finishes
        // it, which resets the fill to 0, applies the stored red to the camera and moves the
        // background from the first sprite to sprites[1].
        for (int i = 0; i < 3; i++) Engine.Frame(0.1f);
        Assert.InRange(back.fillAmount, 0.5f, 0.7f);
        Engine.Frame(0.1f);

        Assert.Equal(0, back.fillAmount);
        Assert.Equal(0.25f, camera.backgroundColor.r);
        Assert.Same(sprites[1], backGround.sprite);
        // Four more starts bring the wipe colour back to the first one, so the colours repeat
        // every four transitions.
        for (int i = 0; i < 4; i++) transition.StartTransition();
        Assert.Equal(first, back.color);
        // The background is on sprites[1]; six more steps give index 7, which wraps to sprites[0]
        // among seven sprites.
        for (int i = 0; i < 6; i++) backGround.GetComponent<ChangeBackGround>().ChangeImage();
        Assert.Same(sprites[0], backGround.sprite);
    }

    [Fact]
    public void CameraShakesHarderForHigherScoresAndRecentres()
    {
        cameraShake shake = null;
        Scene(() => shake = new GameObject("Camera").AddComponent<cameraShake>());
        // Starts a shake for the score and records the largest x/y offset over 15 frames. After 6
        // more frames the camera must be back at exactly (0, 0, -10).
        float Shake(float score)
        {
            shake.CheckShakeTrue(score);
            float most = 0;
            for (int i = 0; i < 15; i++)
            {
                Engine.Frame(Player.FrameTime);
                most = System.Math.Max(most, new Vector2(shake.transform.localPosition.x, shake.transform.localPosition.y).magnitude);
            }
            for (int i = 0; i < 6; i++) Engine.Frame(Player.FrameTime);
            Assert.Equal(new Vector3(0, 0, -10), shake.transform.localPosition);
            return most;
        }

        // A low score barely moves the camera. 95 and 150 both fall in the same band, so scores
        // above 95 shake no harder than the upper bound of 0.8.
        Assert.InRange(Shake(10), 0, 0.05f);
        Assert.InRange(Shake(95), 0.1f, 0.8f);
        Assert.InRange(Shake(150), 0.1f, 0.8f);
    }

    /// <summary>
    /// Test state that logs each Enter, Execute and Exit call with its type. Of returns the same
    /// instance so it can be chained after AddComponent.
    /// </summary>
    class Recorder : State
    {
        public List<string> Log;

        public Recorder Of(STATE_TYPE type, List<string> log)
        {
            stateType = type;
            Log = log;
            return this;
        }

        public override void Enter() => Log.Add("enter " + stateType);
        public override void Execute() => Log.Add("execute " + stateType);
        public override void Exit() => Log.Add("exit " + stateType);
    }

    [Fact]
    public void StateManagerAddsChangesAndRemovesStates()
    {
        List<string> log = new List<string>();
        StateManager manager = null;
        Recorder title = null, stage = null;
        Scene(() =>
        {
            manager = new GameObject("StateManager").AddComponent<StateManager>();
            title = new GameObject("Title").AddComponent<Recorder>().Of(STATE_TYPE.GAMEMANAGER_TITLE, log);
            stage = new GameObject("Stage").AddComponent<Recorder>().Of(STATE_TYPE.GAMEMANAGER_STAGE, log);
        });

        manager.AddState(title);
        manager.AddState(stage);
        Engine.Frame(Player.FrameTime);
        manager.ChangeState(stage);
        Engine.Frame(Player.FrameTime);
        // There is no "enter" entry for the title, so adding a state never calls Enter on it. The
        // first frame executes the title; ChangeState then exits it and enters the stage before
        // the next frame executes the stage.
        Assert.Equal(new[] { "execute GAMEMANAGER_TITLE", "exit GAMEMANAGER_TITLE", "enter GAMEMANAGER_STAGE", "execute GAMEMANAGER_STAGE" }, log);
        Assert.Same(title, manager.BeforeState);
        // ReturnState indexes states in the order they were added, so index 1 is the second state
        // added.
        Assert.Same(stage, manager.ReturnState(1));

        manager.RemoveState(STATE_TYPE.GAMEMANAGER_STAGE);
        Assert.Null(manager.ReturnState(1));
        // Once the stage is removed and destroyed, a further frame must add nothing to the log.
        Object.DestroyImmediate(stage.gameObject);
        Engine.Frame(Player.FrameTime);
        Assert.Equal(4, log.Count);
    }

    [Fact]
    public void ViewManagerLaysOutEachMode()
    {
        Percent.ViewManager view = null;
        Scene(() =>
        {
            // Each view element needs a RectTransform and a RawImage. The optional parent lets the
            // buttons sit under their own holders, whose positions the layout sets.
            RawImage Raw(string name, Transform parent = null)
            {
                GameObject go = new GameObject(name, typeof(RectTransform));
                go.transform.parent = parent;
                return go.AddComponent<RawImage>();
            }
            view = new GameObject("View").AddComponent<Percent.ViewManager>();
            (view.title, view.main, view.subTitle, view.background) = (Raw("title"), Raw("main"), Raw("subTitle"), Raw("background"));
            view.sub = new[] { Raw("sub1"), Raw("sub2"), Raw("sub3"), Raw("sub4") };
            view.buttons = new[] { Raw("close", Raw("closeParent").transform), Raw("go", Raw("goParent").transform) };
        });
        // Checked before initialize, so the background is already not a raycast target before any
        // mode is applied.
        Assert.False(view.background.raycastTarget);
        view.initialize();

        // Setting DisplayMode moves the sub images, resizes main and sets the animation offsets
        // and button holders. The two modes swap the main size between 1010×1510 and 1510×1010.
        view.DisplayMode = Percent.Mode.VERTICAL;
        Assert.Equal(new Vector2(2225, -870), (Vector2)view.sub[0].transform.localPosition);
        Assert.Equal(new Vector2(1010, 1510), view.main.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(-385, view.showAnimXes[3]);
        Assert.Equal(438, view.buttons[0].transform.parent.localPosition.x);

        view.DisplayMode = Percent.Mode.HORIZONTAL;
        Assert.Equal(new Vector2(3521, 386), (Vector2)view.sub[0].transform.localPosition);
        Assert.Equal(new Vector2(1510, 1010), view.main.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(-3521, view.hideAnimXes[3]);
        Assert.Equal(-672, view.buttons[1].transform.parent.localPosition.x);
    }

    [Fact]
    public void UpgradePanelDragMovesTheDotAndClampsItToTheRange()
    {
        O_TouchPanelInUpgrade panel = null;
        Scene(() =>
        {
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            panel = new GameObject("Panel").AddComponent<O_TouchPanelInUpgrade>();
            panel.dotObject = new GameObject("Dot").transform;
            panel.lineRangeTopLeft = new GameObject("TopLeft").transform;
            panel.lineRangeTopLeft.position = new Vector3(-2, 3);
            panel.lineRangeBottomRight = new GameObject("BottomRight").transform;
            panel.lineRangeBottomRight.position = new Vector3(2, -3);
        });
        Engine.Frame(Player.FrameTime);

        // The dot starts at the origin. A 20 px drag gives 20 × 10 / 1920 × 1.3 ≈ 0.135 world
        // units along x.
        panel.OnPointerDown(new PointerEventData { position = new Vector2(540, 960) });
        panel.OnDrag(new PointerEventData { position = new Vector2(560, 960) });
        Assert.Equal(20 * 10f / 1920 * 1.3f, panel.dotObject.position.x, 4);
        // Dragging to the top right screen corner clamps the dot to TopLeft's y and BottomRight's
        // x. The bottom left corner then clamps it to the opposite bounds.
        panel.OnDrag(new PointerEventData { position = new Vector2(1080, 1920) });
        Assert.Equal(new Vector3(2, 3), panel.dotObject.position);
        panel.OnDrag(new PointerEventData { position = new Vector2(0, 0) });
        Assert.Equal(new Vector3(-2, -3), panel.dotObject.position);
    }

    [Fact]
    public void ParticlesStepByRealTimeWhileTimeIsStopped()
    {
        ParticleSystem particle = null;
        Scene(() =>
        {
            particle = new GameObject("Particle").AddComponent<ParticleSystem>();
            particle.gameObject.AddComponent<ParticaleAnimator>();
        });
        // With the time scale at zero, Time.time stays 0. The particle time still advances, so
        // ParticaleAnimator must step it by unscaled time.
        Time.timeScale = 0;

        for (int i = 0; i < 31; i++) Engine.Frame(Player.FrameTime);

        Assert.Equal(0.5f, particle.time, 3);
        Assert.Equal(0, Time.time);
    }
}
