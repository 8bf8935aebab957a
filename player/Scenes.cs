// The scenes that Unity's scene files would hold: one builder per scene name, each making just the objects,
// fields and tags its scripts use. Every button is a sprite named after it; buttons stand 2 units apart.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene on demand. Register stores the Mine mode and gives Engine one builder per
/// scene name, and Engine runs that builder, after printing the name, whenever it switches to that
/// scene. Each builder creates live objects with the helpers below and fills in the script fields
/// that the game code reads. Templates are built the same way and then passed to Engine.MakePrefab,
/// which takes them out of the scene, so they are only ever copied and never woken. The six game
/// scenes begin with Shared, while 00GameMenu, 07Mine and 08BtnClick set up their own camera.
/// Register must run before 07Mine starts, because MineStarter reads s_Mode at that point.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Hearts reads this array by heart index, so a count above its five entries throws
    /// IndexOutOfRangeException. csMyColor gets the same array in the same order, so heart i and
    /// colour i always match.
    /// </summary>
    private static readonly Color[] s_Colors = { Color.red, Color.green, Color.blue, Color.yellow, new Color(0.6f, 0.2f, 0.8f) };
    /// <summary>
    /// Written by Register and read only by MineStarter.Start when 07Mine begins.
    /// </summary>
    private static int s_Mode;

    public static void Register(int mode)
    {
        // Stored before the builders are handed over, because the builders themselves run only
        // later, at a scene switch.
        s_Mode = mode;
        Add("00GameMenu", GameMenu);
        Add("01Match", Match);
        Add("02Line", Line);
        Add("03PuzzleBubble", PuzzleBubble);
        Add("04BrickBreaker", BrickBreaker);
        Add("05SlidePuzzle", SlidePuzzle);
        Add("06SameGame", SameGame);
        Add("07Mine", Mine);
        Add("08BtnClick", ButtonClick);
    }

    private static void Add(string name, Action build)
    {
        // Engine keeps the last builder given for a name, so registering a name twice replaces the
        // first. The wrapper prints the scene name before any object is made.
        Engine.RegisterScene(name, () =>
        {
            Console.WriteLine("scene " + name);
            build();
        });
    }

    private static GameObject Obj(string name, float x, float y, params Type[] components)
    {
        // The listed component types are attached when the object is created; z stays 0 for every
        // object made here.
        GameObject go = new GameObject(name, components);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    private static GameObject SpriteObj(string name, float x, float y, params Type[] components)
    {
        GameObject go = Obj(name, x, y, components);
        // The sprite takes the object's own name, which is how each button's sprite is named after
        // the button.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    private static TextMesh Text(string name, float x, float y, string text)
    {
        TextMesh tm = Obj(name, x, y).AddComponent<TextMesh>();
        tm.text = text;
        return tm;
    }

    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        // The child is parented before its component is added. It keeps the default local position
        // until the caller sets one, as Face and the Size buttons do.
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    private static void MainCamera()
    {
        // Every scene makes its own camera, since Engine destroys all objects at a scene switch.
        Obj("Main Camera", 0, 0, typeof(Camera), typeof(csMyCamera));
    }

    private static GameObject Particle(string name, float duration)
    {
        GameObject go = Obj(name, 0, 0, typeof(csParticle));
        // The duration is set before MakePrefab, which removes the object from the scene so that
        // only its copies ever run.
        go.AddComponent<ParticleSystem>().duration = duration;
        return Engine.MakePrefab(go);
    }

    private static Transform[] Hearts(int count)
    {
        Transform[] hearts = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            GameObject heart = SpriteObj("Heart", 0, 0, typeof(Rigidbody2D), typeof(csHeart));
            // Kinematic, so gravity and collisions don't move the hearts; all of them start at the
            // origin.
            heart.GetComponent<Rigidbody2D>().isKinematic = true;
            // Heart i takes colour i, so Hearts(5) gives red, green, blue, yellow and the fifth
            // colour.
            heart.GetComponent<SpriteRenderer>().color = s_Colors[i];
            hearts[i] = heart.transform;
        }
        return hearts;
    }

    private static void Clouds()
    {
        for (int i = 0; i < 3; i++)
        {
            // All three clouds start on the same spot at (6.5, 9); their Rigidbody2D is kinematic,
            // so only csCloud moves them.
            SpriteObj("Cloud", 6.5f, 9, typeof(Rigidbody2D), typeof(csCloud)).GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    /// <summary>The pieces every game scene shares: camera, colours, hearts, sounds, particles, score, the Menu,
    /// Sound and Exit buttons, and clouds.</summary>
    private static void Shared()
    {
        MainCamera();
        Obj("MyColor", 0, 0).AddComponent<csMyColor>().m_BlockColor = s_Colors;
        // The five hearts go only into csHeartPosition.m_ColorTr. None of them is a prefab, so all
        // five are live from the start.
        Obj("HeartPosition", 0, 0).AddComponent<csHeartPosition>().m_ColorTr = Hearts(5);

        GameObject audio = Obj("Audio", 0, 0, typeof(AudioSource));
        csAudio clips = audio.AddComponent<csAudio>();
        clips.Select = new AudioClip("Select", 0.3f);
        clips.Gravitas = new AudioClip("Gravitas", 0.3f);
        clips.EFFECT2 = new AudioClip("EFFECT2", 0.5f);
        clips.Notification = new AudioClip("Notification", 0.5f);
        // The Audio object, with its AudioSource, csAudio and four clips, becomes the template
        // that csAudioManager copies; as a prefab it never wakes or plays by itself.
        Obj("AudioManager", 0, 0).AddComponent<csAudioManager>().m_AudioPreb = Engine.MakePrefab(audio);

        csParticleManager particles = Obj("ParticleManager", 0, 0).AddComponent<csParticleManager>();
        // The three effects last half a second each; Next, TT and Good last longer, at 1, 2 and 2.
        particles.m_Particle = new[] { Particle("Effect1", 0.5f), Particle("Effect2", 0.5f), Particle("Effect3", 0.5f) };
        particles.m_NextParticle = Particle("Next", 1);
        particles.m_TTParticle = Particle("TT", 2);
        particles.m_PlusParticle = Particle("Plus", 0.5f);
        particles.m_XParticle = Particle("X", 0.5f);
        particles.m_GoodParticle = Particle("Good", 2);

        csMyScore score = Obj("MyScore", 0, 0).AddComponent<csMyScore>();
        // Both score texts start empty. They sit on the top row with the Menu, Sound and Exit
        // buttons, at x 1 and 3, between Sound at -3 and Exit at 5.
        score.m_TextMeshBestScore = Text("BestScore", 1, 9, "");
        score.m_TextMeshScore = Text("Score", 3, 9, "");

        csMyBtn btn = Obj("MyBtn", 0, 0).AddComponent<csMyBtn>();
        btn.m_BtnMenuTr = SpriteObj("Menu", -5, 9).transform;
        btn.m_BtnSoundTr = SpriteObj("Sound", -3, 9).transform;
        btn.m_BtnExitTr = SpriteObj("Exit", 5, 9).transform;
        // This is the Sound button's own renderer, so showing m_SoundOn or m_SoundOff changes that
        // button's sprite.
        btn.m_SoundSr = btn.m_BtnSoundTr.GetComponent<SpriteRenderer>();
        btn.m_SoundOn = new Sprite("SoundOn");
        btn.m_SoundOff = new Sprite("SoundOff");
        Clouds();
    }

    private static void GameMenu()
    {
        // No Shared here: the menu has its own camera, six game buttons in two rows at x -3, 0 and
        // 3, and Exit below them at y -4.
        MainCamera();
        csGameMenuBtn menu = Obj("GameMenu", 0, 0).AddComponent<csGameMenuBtn>();
        menu.m_BtnMatch = SpriteObj("Match", -3, 3).transform;
        menu.m_BtnLine = SpriteObj("Line", 0, 3).transform;
        menu.m_BtnPuzzleBubble = SpriteObj("PuzzleBubble", 3, 3).transform;
        menu.m_BtnBrickBreaker = SpriteObj("BrickBreaker", -3, 0).transform;
        menu.m_BtnSlidePuzzle = SpriteObj("SlidePuzzle", 0, 0).transform;
        menu.m_BtnSameGame = SpriteObj("SameGame", 3, 0).transform;
        menu.m_BtnExit = SpriteObj("Exit", 0, -4).transform;
        Obj("Watch", 0, 6).AddComponent<TextMesh>().gameObject.AddComponent<csWatchText>();
        Obj("Admob", 0, 0).AddComponent<csAdmob>();
        Hearts(5);
        Clouds();
    }

    /// <summary>A board piece: a sprite with a kinematic Rigidbody2D and its script, kept as a prefab.</summary>
    private static GameObject Piece(string name, Type script)
    {
        // The piece gets the same kinematic body as the hearts. It is returned as a prefab, so the
        // manager that receives it copies it rather than using it directly.
        GameObject piece = SpriteObj(name, 0, 0, typeof(Rigidbody2D), script);
        piece.GetComponent<Rigidbody2D>().isKinematic = true;
        return Engine.MakePrefab(piece);
    }

    /// <summary>The charge meter's texts and effect button of 01Match and 02Line.</summary>
    private static SpriteRenderer EffectButton(out TextMesh count, out TextMesh max)
    {
        // This is the bottom row at y -9: Count at x -2 starting at "0", Max at 0, and the Effect
        // button at 4.
        count = Text("Count", -2, -9, "0");
        max = Text("Max", 0, -9, "");
        return SpriteObj("Effect", 4, -9).GetComponent<SpriteRenderer>();
    }

    private static void Match()
    {
        Shared();
        Obj("MatchManager", 0, 0).AddComponent<csMatchManager>().m_BlockPreb = Piece("Tile", typeof(csMatch));
        csMatchBtn btn = Obj("MatchBtn", 0, 0).AddComponent<csMatchBtn>();
        // The out arguments write Count and Max straight into csMatchBtn's fields. The Effect
        // button's renderer and transform both point to the one Effect object.
        btn.m_BtnColorSr = EffectButton(out btn.m_CountText, out btn.m_MaxText);
        btn.m_BtnEffectTr = btn.m_BtnColorSr.transform;
    }

    private static void Line()
    {
        Shared();
        GameObject heart = Piece("LineHeart", typeof(csLine));
        // Set on the prefab, so every heart copied from it carries the click sprite.
        heart.GetComponent<csLine>().m_ClickSprite = new Sprite("HeartClick");
        Obj("LineManager", 0, 0).AddComponent<csLineManager>().m_BlockPreb = heart;
        csLineBtn btn = Obj("LineBtn", 0, 0).AddComponent<csLineBtn>();
        btn.m_BtnColorSr = EffectButton(out btn.m_CountText, out btn.m_MaxText);
        btn.m_BtnEffectTr = btn.m_BtnColorSr.transform;
    }

    /// <summary>A wall: a sprite-less box collider spanning the given corners.</summary>
    private static void Wall(string tag, float x1, float y1, float x2, float y2, bool trigger)
    {
        // The object sits at the midpoint of the two corners, and the box spans their difference.
        // For Wall("RLWall", -7, -10, -6, 6) that gives centre (-6.5, -2) and size (1, 16). The
        // tag is also the name, so both walls of a pair share it.
        GameObject wall = Obj(tag, (x1 + x2) / 2, (y1 + y2) / 2);
        wall.tag = tag;
        BoxCollider2D box = wall.AddComponent<BoxCollider2D>();
        box.size = new Vector2(x2 - x1, y2 - y1);
        // Only the PuzzleBubble top wall is a trigger; every other wall is solid.
        box.isTrigger = trigger;
    }

    /// <summary>The two bars of an aim guide, hidden by the scripts until the button is held.</summary>
    private static GameObject[] Bars()
    {
        return new[] { SpriteObj("Bar", 0, 0), SpriteObj("Bar", 0, 0) };
    }

    private static GameObject Ball(string name, Type script, float radius)
    {
        GameObject ball = SpriteObj(name, 0, 0, typeof(Rigidbody2D), script);
        ball.AddComponent<CircleCollider2D>().radius = radius;
        return ball;
    }

    private static void PuzzleBubble()
    {
        Shared();
        // The solid side walls leave a field 12 units wide, from x -6 to 6. It reaches from y -10
        // up to 6, where the trigger TopWall begins.
        Wall("RLWall", -7, -10, -6, 6, false);
        Wall("RLWall", 6, -10, 7, 6, false);
        Wall("TopWall", -6, 6, 6, 7, true);

        GameObject bubble = Piece("Bubble", typeof(csBubbleStone));
        // The tag is set on the prefab. Engine.Copy copies tags, so every stone copy is tagged
        // Bubble too.
        bubble.tag = "Bubble";
        CircleCollider2D bubbleCollider = bubble.AddComponent<CircleCollider2D>();
        // The stone's circle is a trigger with the default radius, unlike the ball's solid circle
        // of radius 0.4.
        bubbleCollider.isTrigger = true;
        csBubbleManager bubbles = Obj("BubbleManager", 0, 0).AddComponent<csBubbleManager>();
        bubbles.m_BubbleStonePreb = bubble;
        // The ball keeps a non-kinematic Rigidbody2D, unlike the stones, so physics moves it.
        bubbles.m_BubbleBallPreb = Engine.MakePrefab(Ball("Ball", typeof(csBubbleBall), 0.4f));
        bubbles.m_SpriteHeartWhite = new Sprite("White");
        // The NextBall sprite sits at (-2, -9), left of the Next button at 4.
        bubbles.m_NextBallColor = SpriteObj("NextBall", -2, -9).GetComponent<SpriteRenderer>();

        csBubbleBar bar = Obj("BubbleBar", 0, 0).AddComponent<csBubbleBar>();
        bar.m_bar = Bars();
        bar.m_BtnNextTr = SpriteObj("Next", 4, -9).transform;

        // Stage1.txt to Stage3.txt are read from a Stages folder beside the program, each time
        // this scene is built. A missing file throws out of the builder; Engine's SwitchScene
        // still wakes the components added before the throw, then lets the exception go on.
        TextAsset[] stages = new TextAsset[3];
        for (int i = 0; i < 3; i++)
        {
            stages[i] = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Stages", "Stage" + (i + 1) + ".txt")));
        }
        Obj("BubbleStageBuild", 0, 0).AddComponent<csBubbleStageBuild>().m_StageTextAsset = stages;
    }

    /// <summary>A thin trigger on one face of a brick stone, tagged with the face's name.</summary>
    private static void Face(GameObject stone, string tag, float x, float y)
    {
        // The child carries only the collider, and both its name and its tag are the face's name.
        BoxCollider2D face = Child<BoxCollider2D>(stone, tag);
        face.gameObject.tag = tag;
        face.isTrigger = true;
        // An x of 0 marks a top or bottom face, a flat strip 1 by 0.02; any other x gives an
        // upright strip 0.02 by 1. For example, TopStone at (0, 0.5) lies along the stone's top
        // edge, and RStone at (0.5, 0) along its right edge.
        face.size = x == 0 ? new Vector2(1, 0.02f) : new Vector2(0.02f, 1);
        face.transform.localPosition = new Vector3(x, y, 0);
    }

    private static void BrickBreaker()
    {
        Shared();
        // All four walls here are solid. The field runs from x -6 to 6, and from y -7.25, where
        // BottomWall starts, up to TopWall at 6.
        Wall("RLWall", -7, -7.25f, -6, 6, false);
        Wall("RLWall", 6, -7.25f, 7, 6, false);
        Wall("TopWall", -6, 6, 6, 7, false);
        Wall("BottomWall", -6, -8.25f, 6, -7.25f, false);

        csBrickManager bricks = Obj("BrickManager", 0, 0).AddComponent<csBrickManager>();
        GameObject heart = Piece("BrickHeart", typeof(csBrickHeart));
        // A trigger box, so balls pass through the heart instead of bouncing off it.
        heart.AddComponent<BoxCollider2D>().isTrigger = true;
        bricks.m_BrickHeartPreb = heart;

        // Built without Piece: the Number text and four face triggers are attached as children
        // first, then csBrickStone. MakePrefab then takes the children out of the scene along with
        // the stone.
        GameObject stone = SpriteObj("Stone", 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D));
        stone.GetComponent<Rigidbody2D>().isKinematic = true;
        Child<TextMesh>(stone, "Number");
        Face(stone, "RStone", 0.5f, 0);
        Face(stone, "LStone", -0.5f, 0);
        Face(stone, "TopStone", 0, 0.5f);
        Face(stone, "BottomStone", 0, -0.5f);
        stone.AddComponent<csBrickStone>();
        bricks.m_BrickStonePreb = Engine.MakePrefab(stone);

        GameObject ball = Ball("BrickBall", typeof(csBrickBall), 0.2f);
        // Tagged on the prefab, so every copied ball carries BrickBall. Its radius of 0.2 is half
        // the bubble ball's, and its body is not kinematic.
        ball.tag = "BrickBall";
        bricks.m_BrickBallPreb = Engine.MakePrefab(ball);

        GameObject addBall = SpriteObj("AddBall", 0, 0, typeof(csBrickAddBall));
        // AddBall has no Rigidbody2D; it is only a trigger circle.
        addBall.AddComponent<CircleCollider2D>().isTrigger = true;
        bricks.m_BrickAddBallPreb = Engine.MakePrefab(addBall);

        bricks.m_SpriteWhite = new Sprite("White");
        bricks.m_BallCountText = Text("BallCount", -2, -9, "");
        // The Down button sits at x 4 on the bottom row, with the ball count at -2; m_BtnDownColor
        // is that button's own renderer.
        bricks.m_BtnDownTr = SpriteObj("Down", 4, -9).transform;
        bricks.m_BtnDownColor = bricks.m_BtnDownTr.GetComponent<SpriteRenderer>();
        Obj("BrickBar", 0, 0).AddComponent<csBrickBar>().m_bar = Bars();
    }

    private static void SlidePuzzle()
    {
        Shared();
        // Each tile is a sprite with a SlideNumber text child; the tile becomes a prefab only
        // after csSlide is on it.
        GameObject tile = SpriteObj("Slide", 0, 0);
        Child<TextMesh>(tile, "SlideNumber");
        tile.AddComponent<csSlide>();
        csSlideManager slides = Obj("SlideManager", 0, 0).AddComponent<csSlideManager>();
        slides.m_SlidePreb = Engine.MakePrefab(tile);
        slides.m_BtnStartTr = SpriteObj("Start", -4, -9).transform;
        // Each text sits on its button's spot, so it reads as that button's label: Start at x -4,
        // count at 0 and colour at 4.
        slides.m_BtnStartText = Text("StartText", -4, -9, "Start");
        slides.m_BtnCountTr = SpriteObj("CountBtn", 0, -9).transform;
        slides.m_BtnCountText = Text("CountText", 0, -9, "");
        slides.m_BtnColorTr = SpriteObj("ColorBtn", 4, -9).transform;
        slides.m_BtnColorText = Text("ColorText", 4, -9, "");

        csSlideCount picker = Obj("SlideCount", 10, -1).AddComponent<csSlideCount>();
        picker.m_BtnModeTr = new Transform[7];
        picker.m_ModeColor = new SpriteRenderer[7];
        for (int i = 0; i < 7; i++)
        {
            // Seven children named Size3 to Size9, each showing a sprite of its own name.
            SpriteRenderer size = Child<SpriteRenderer>(picker.gameObject, "Size" + (i + 3));
            size.sprite = new Sprite(size.name);
            // The buttons form a row of four and a row of three, 2 units apart, placed relative to
            // the picker. Indexes 0 to 3 sit at y 1 and x -3, -1, 1, 3; indexes 4 to 6 sit at y -1
            // and x -3, -1, 1. For example, Size8 (i 5) is at local (-1, -1).
            size.transform.localPosition = new Vector3(-3 + 2 * (i % 4), i < 4 ? 1 : -1, 0);
            // m_BtnModeTr[i] and m_ModeColor[i] refer to the same child, the one for size i + 3.
            picker.m_BtnModeTr[i] = size.transform;
            picker.m_ModeColor[i] = size;
        }

        csSlideScore score = Obj("SlideScore", 0, 0).AddComponent<csSlideScore>();
        // Four score texts, 3 units apart at y 8.2, running from x -4.5 to 4.5.
        score.m_TimeText = Text("Time", -4.5f, 8.2f, "");
        score.m_MovesText = Text("Moves", -1.5f, 8.2f, "");
        score.m_BestTimeText = Text("BestTime", 1.5f, 8.2f, "");
        score.m_BestMovesText = Text("BestMoves", 4.5f, 8.2f, "");
    }

    private static void SameGame()
    {
        Shared();
        csSameManager same = Obj("SameManager", 0, 0).AddComponent<csSameManager>();
        same.m_SamePreb = Piece("Block", typeof(csSame));
        same.m_BtnShuffleTr = SpriteObj("Shuffle", 4, -9).transform;
        // The count text sits on the Shuffle button and starts at "3".
        same.m_CountText = Text("Count", 4, -9, "3");
        // ReStart sits at the centre, (0, 0).
        same.m_ReStartTr = SpriteObj("ReStart", 0, 0).transform;
    }

    /// <summary>What would call csMineManager.MineStart: starts the board with the command line's MODE.</summary>
    private class MineStarter : MonoBehaviour
    {
        /// <summary>
        /// Start runs on the first Engine.Frame after the build, when every component of the scene
        /// has had its Awake. So g_instance is read only after csMineManager's Awake.
        /// </summary>
        void Start()
        {
            csMineManager.g_instance.MineStart(s_Mode);
        }
    }

    private static void Mine()
    {
        // 07Mine uses none of Shared: just a camera, the cell template and the manager.
        MainCamera();
        GameObject cell = SpriteObj("Cell", 0, 0);
        Child<TextMesh>(cell, "MineNumber");
        csMine mine = cell.AddComponent<csMine>();
        // The three sprites are set on the template, so each copied cell carries them.
        mine.m_WhiteSprite = new Sprite("White");
        mine.m_FlagSprite = new Sprite("Flag");
        mine.m_MineSprite = new Sprite("Mine");
        // MineStarter sits on the manager's object, so the board starts once each time 07Mine is
        // loaded.
        GameObject manager = Obj("MineManager", 0, 0, typeof(csMineManager), typeof(MineStarter));
        manager.GetComponent<csMineManager>().m_MinePreb = Engine.MakePrefab(cell);
    }

    /// <summary>A UI Button's OnClick: calls BtnClick.ButtonClickTest on a release inside its rectangle.</summary>
    private class UiButton : MonoBehaviour
    {
        public BtnClick m_OnClick;

        void Update()
        {
            // A null m_OnClick throws a NullReferenceException, which Engine.Call prints before
            // the frame goes on.
            if (Input.GetButtonUp("Fire1") && ((RectTransform)transform).Contains(Input.mousePosition))
            {
                m_OnClick.ButtonClickTest();
            }
        }
    }

    private static RectTransform Ui(string name, float x, float y, float width, float height, params Type[] components)
    {
        // RectTransform leads the component list so that the object's transform is a
        // RectTransform; the cast would throw otherwise. sizeDelta carries the width and height.
        RectTransform rect = (RectTransform)Obj(name, x, y, new[] { typeof(RectTransform) }.Concat(components).ToArray()).transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    private static void ButtonClick()
    {
        MainCamera();
        Obj("EventSystem", 0, 0, typeof(UnityEngine.EventSystems.EventSystem));
        BtnClick test = Obj("BtnClick", 0, 0).AddComponent<BtnClick>();
        // Ani sits at y 7, TextTest at 4, Green at 0 and the Button at -4, all centred on x 0.
        test.ani = Ui("Ani", 0, 7, 100, 100, typeof(Animator)).GetComponent<Animator>();
        test.TextTest = Ui("TextTest", 0, 4, 200, 60, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        test.TextTest.text = "bbb";
        test.green = Ui("Green", 0, 0, 50, 80);
        // The button holds the BtnClick object, so a release inside the button calls its
        // ButtonClickTest.
        Ui("Button", 0, -4, 160, 60, typeof(UiButton)).GetComponent<UiButton>().m_OnClick = test;
    }
}
