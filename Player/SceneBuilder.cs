/*
 * Builds each scene entirely in code: Load maps a scene name to a builder method and hands it to
 * Engine.LoadScene. Small helpers create objects, set local positions, tags and active state, add
 * meshes and materials, and attach UI listeners stored as target plus method name, so a click or
 * end-edit reaches a named method. Templates such as the ball, gem, chest, tower piece and ring
 * patterns are built as ordinary objects and then passed to Engine.MakePrefab. The game builder
 * fills each manager's fields with the objects, materials, themes, tower skins and patterns it
 * reads; the editor, picker and tweens scenes are small, a camera plus their tools.
 */
using System;
using System.Collections.Generic;
using LPWAsset;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code as the Unity scene would hold it: objects, components, fields,
/// prefabs, UI with editor-wired listeners, and the data (themes, tower skins, ring patterns).
/// </summary>
public static class SceneBuilder
{
    public static readonly string[] Scenes = { "game", "editor", "picker", "tweens" };

    /// <summary>
    /// Loads a scene by name (game, editor, picker, tweens); false for an unknown name.
    /// </summary>
    public static bool Load(string scene, bool v15ab = false)
    {
        // Each case passes a builder to Engine.LoadScene; the game case wraps BuildGame in a
        // lambda so the v15ab flag reaches it when the builder runs.
        switch (scene)
        {
            case "game":
                Engine.LoadScene(() => BuildGame(v15ab));
                return true;
            case "editor":
                Engine.LoadScene(BuildEditor);
                return true;
            case "picker":
                Engine.LoadScene(BuildPicker);
                return true;
            case "tweens":
                Engine.LoadScene(BuildTweens);
                return true;
        }
        // An unknown name, including the empty one Program passes without arguments, returns
        // false, and Program then prints its usage.
        return false;
    }

    // ---------- helpers ----------

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // Objects are created at the root and only then parented; with no parent they stay roots.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the new object's local pose at zero, so At later sets
            // a position relative to the parent.
            go.transform.SetParent(parent.transform, false);
        }
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// The extension helpers return the object so calls chain, e.g. Make(...).At(0, 0.75f,
    /// 10).Tagged("Base").
    /// </summary>
    static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Tagged(this GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    static GameObject Hidden(this GameObject go)
    {
        // Anything added under a hidden object afterwards starts inside an inactive hierarchy.
        go.SetActive(false);
        return go;
    }

    static T Get<T>(this GameObject go) where T : Component
    {
        // Shorthand for GetComponent; null when the component was never added.
        return go.GetComponent<T>();
    }

    static Material NewMaterial(string name, Color color)
    {
        // Each call makes a separate named material, so show and Format print it by name with its
        // colour.
        Material m = new Material();
        m.name = name;
        m.color = color;
        return m;
    }

    static Mesh NewMesh(string name)
    {
        Mesh mesh = new Mesh();
        mesh.name = name;
        return mesh;
    }

    static AudioClip NewClip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    /// <summary>
    /// A visible object: MeshFilter with an empty mesh and a MeshRenderer with the material.
    /// </summary>
    static GameObject Shape(string name, GameObject parent, Material mat, params Type[] more)
    {
        // Each shape gets its own empty mesh named after it, so no two shapes share a mesh object.
        GameObject go = Make(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
        go.Get<MeshFilter>().sharedMesh = NewMesh(name);
        go.Get<MeshRenderer>().sharedMaterial = mat;
        foreach (Type type in more)
        {
            go.AddComponent(type);
        }
        return go;
    }

    static Text MakeText(string name, GameObject parent, string text)
    {
        Text t = Make(name, parent, typeof(Text)).Get<Text>();
        t.text = text;
        return t;
    }

    static Image MakeImage(string name, GameObject parent)
    {
        return Make(name, parent, typeof(Image)).Get<Image>();
    }

    /// <summary>
    /// A button whose onClick calls target.method, wired like the Unity editor does.
    /// </summary>
    static Button MakeButton(string name, GameObject parent, UnityEngine.Object target, string method)
    {
        // Each button carries an Image beside its Button.
        GameObject go = Make(name, parent, typeof(Image), typeof(Button));
        go.Get<Button>().onClick.AddPersistentListener(target, method);
        return go.Get<Button>();
    }

    static InputField MakeInput(string name, GameObject parent)
    {
        return Make(name, parent, typeof(Image), typeof(InputField)).Get<InputField>();
    }

    static ParticleSystem MakeParticle(string name, GameObject parent)
    {
        return Make(name, parent, typeof(ParticleSystem)).Get<ParticleSystem>();
    }

    static GameObject MakeCamera(GameObject parent)
    {
        // Tagged MainCamera so lookups of the main camera by tag find it.
        GameObject cam = Make("MainCamera", parent, typeof(Camera)).Tagged("MainCamera");
        return cam;
    }

    static Color32 C(byte r, byte g, byte b)
    {
        // Opaque colour from bytes; every theme colour is built with it.
        return new Color32(r, g, b, 255);
    }

    // ---------- data ----------

    /// <summary>
    /// A colour theme: tower colours and the scene's colours.
    /// </summary>
    static ColorClass Theme(string name, Color32[] stack, Color32 fog, Color32 ground, Color32 ui)
    {
        // Only the tower colours, fog, ground and UI colour differ between themes; every other
        // scene colour is the same fixed value in all of them.
        ColorClass theme = ScriptableObject.CreateInstance<ColorClass>();
        theme.name = name;
        theme.StackArray = stack;
        theme.FogColor = fog;
        theme.BaseColor = C(230, 230, 230);
        theme.PillarColor = C(200, 200, 210);
        theme.StoneColor = C(120, 120, 130);
        theme.WaterColor = C(60, 150, 220);
        theme.GroundColor = ground;
        theme.LightColor = C(255, 250, 240);
        theme.ColliderColor = C(40, 40, 50);
        theme.ColliderParentColor = C(255, 255, 255);
        theme.PlayerColor = C(250, 90, 60);
        theme.PlayerBallColor = C(255, 255, 255);
        theme.UIColor1 = ui;
        return theme;
    }

    static StackTower Tower(string name, StackTower.StackElementType type, float angleY, Vector3[] positions, Vector3[] scales)
    {
        // A tower skin asset holding piece shape, a Y angle and per-piece positions and scales.
        StackTower tower = ScriptableObject.CreateInstance<StackTower>();
        tower.name = name;
        tower.StackType = type;
        tower.AngleY = angleY;
        tower.PositionArray = positions;
        tower.ScaleArray = scales;
        return tower;
    }

    /// <summary>
    /// One ring of a pattern: 36 cells of 10 degrees, runs of 1s given as (first cell, length),
    /// wrapping from 35 to 0.
    /// </summary>
    static Parts Ring(int rotationType, int rotationDuration, params int[] runs)
    {
        Parts ring = new Parts();
        ring.partArray = new int[36];
        // Cells start at 0; each (first, length) pair sets that many cells to 1, going past 35
        // back to 0, so Ring(1, 500, 34, 4) sets cells 34, 35, 0 and 1. A trailing odd number has
        // no pair and is ignored.
        for (int r = 0; r + 1 < runs.Length; r += 2)
        {
            for (int k = 0; k < runs[r + 1]; k++)
            {
                ring.partArray[(runs[r] + k) % 36] = 1;
            }
        }
        ring.rotationType = rotationType;
        ring.rotationDuration = rotationDuration;
        return ring;
    }

    static GameObject Pattern(string name, int hitCounter, params Parts[] rings)
    {
        // Built as a root object and then passed to Engine.MakePrefab, so LevelManager's
        // Instantiate works on copies and the pattern's cells stay as built here.
        GameObject go = Make(name, null, typeof(PresetPattern));
        PresetPattern pattern = go.Get<PresetPattern>();
        pattern.HitCounter = hitCounter;
        pattern.RingList = new List<Parts>(rings);
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>
    /// The preset ring patterns, made the way the ring designer saves them.
    /// </summary>
    static GameObject[] Patterns()
    {
        // Four patterns with one to three rings; each Ring call starts with rotationType and
        // rotationDuration. The second argument of Pattern is HitCounter, to which LevelManager
        // adds (level - 1) / 2, so Double_2 at level 5 takes 10 + 2 = 12 hits.
        return new GameObject[]
        {
            Pattern("Single_0", 8, Ring(0, 400, 0, 3, 18, 2)),
            Pattern("Single_1", 10, Ring(1, 500, 34, 4)),
            Pattern("Double_2", 10, Ring(1, 450, 9, 3), Ring(2, 600, 27, 4)),
            Pattern("Tripple_3", 12, Ring(2, 300, 0, 2), Ring(3, 450, 12, 3), Ring(4, 600, 24, 4, 33, 2)),
        };
    }

    // ---------- scene: game ----------

    static void BuildGame(bool v15ab)
    {
        // GameManager first: Menu.Start and StackManager.Start read its instance.
        GameObject gameManager = Make("GameManager", null, typeof(GameManager));
        GameManager gm = gameManager.Get<GameManager>();
        // Carries the command-line v15ab flag into the scene.
        gm.isV15AB = v15ab;

        // One material per surface kind; ColorAssigner receives each of them below, next to theme
        // colours of the same names.
        Material baseMat = NewMaterial("BaseMat", Color.white);
        Material pillarMat = NewMaterial("PillarMat", Color.white);
        Material stoneMat = NewMaterial("StoneMat", Color.gray);
        Material waterMat = NewMaterial("WaterMat", Color.blue);
        Material groundMat = NewMaterial("GroundMat", Color.green);
        Material colliderMat = NewMaterial("ColliderMat", Color.black);
        Material colliderParentMat = NewMaterial("ColliderParentMat", Color.white);
        Material playerMat = NewMaterial("PlayerMat", Color.red);
        Material playerBallMat = NewMaterial("PlayerBallMat", Color.white);
        Material sourceMat = NewMaterial("StackSourceMat", Color.white);
        Material particleMat = NewMaterial("ParticleMat", Color.white);

        // Camera on a parent that GameManager can turn; water, ground and light.
        GameObject cameraParent = Make("CameraParent", null);
        // Camera 8.9 up and 16.84 back, pitched 35 degrees down, looking along +z toward the
        // bases.
        GameObject cam = MakeCamera(cameraParent).At(0, 8.9f, -16.84f);
        cam.transform.localEulerAngles = new Vector3(35, 0, 0);
        cam.AddComponent<ShakeEffect>();
        gm.CameraParent = cameraParent.transform;
        GameObject light = Make("DirectionalLight", null, typeof(Light));
        light.transform.localEulerAngles = new Vector3(50, -30, 0);
        // Water at y -3 sits just below the bases at y -2.5, and the ground just below the water
        // at -3.2.
        GameObject water = Shape("Water", null, waterMat, typeof(LowPolyWaterScript)).At(0, -3f, 20);
        gm.LowPolyWater = water.Get<LowPolyWaterScript>();
        Shape("Ground", null, groundMat).At(0, -3.2f, 20);

        // Colours: three themes used in turn.
        ColorManager colorManager = Make("ColorManager", null, typeof(ColorManager)).Get<ColorManager>();
        colorManager.AllColors = new ColorClass[]
        {
            Theme("Sunset", new[] { C(255, 94, 77), C(255, 166, 77), C(255, 214, 102), C(247, 129, 132) }, C(255, 224, 200), C(240, 200, 160), C(255, 94, 77)),
            Theme("Ocean", new[] { C(38, 166, 154), C(77, 182, 172), C(128, 203, 196), C(0, 121, 107) }, C(200, 235, 240), C(170, 220, 210), C(0, 150, 136)),
            Theme("Berry", new[] { C(171, 71, 188), C(206, 147, 216), C(236, 64, 122), C(124, 77, 255) }, C(240, 220, 245), C(220, 190, 230), C(171, 71, 188)),
        };
        // One index per theme into AllColors.
        colorManager.ColorIndexes = new int[] { 0, 1, 2 };

        // Canvas: the HUD, menu and screens.
        GameObject canvas = Make("Canvas", null);
        GameObject hud = Make("HUD", canvas, typeof(HUD_Manager));
        // The progress bar sits low on the canvas with its percentage label as a child; both
        // ColorAssigner and BallsManager receive this same bar.
        Image barImage = MakeImage("Bar", hud).gameObject.At(0, -800, 0).Get<Image>();
        Text percentage = MakeText("Percentage", barImage.gameObject, "0%");
        // The fireball bar starts hidden; HUD_Manager receives it below as FireBallBarObj.
        GameObject fireBallBar = Make("FireBallBar", hud).At(-540, -600, 0).Hidden();
        Image fireBallBtnImage = MakeImage("FireBallBtn", fireBallBar);
        // The Button is added bare here; its listeners are wired once BallsManager exists.
        fireBallBtnImage.gameObject.AddComponent<Button>();

        ColorAssigner assigner = Make("ColorAssigner", null, typeof(ColorAssigner)).Get<ColorAssigner>();
        assigner.BaseMat = baseMat;
        assigner.PillarMat = pillarMat;
        assigner.StoneMat = stoneMat;
        assigner.WaterMat = waterMat;
        assigner.GroundMat = groundMat;
        assigner.ColliderMat = colliderMat;
        assigner.ColliderParentMat = colliderParentMat;
        assigner.PlayerMat = playerMat;
        assigner.PlayerBallMat = playerBallMat;
        assigner.DirectionalLight = light.Get<Light>();
        assigner.BarImage = barImage;
        assigner.FireBallBtnImage = fireBallBtnImage;

        // Rocks: one small rock a base, and two far rocks of which one shows.
        RockManager rocks = Make("RockManager", null, typeof(RockManager)).Get<RockManager>();
        rocks.RockSmallArray = new Transform[5];
        for (int i = 0; i < rocks.RockSmallArray.Length; i++)
        {
            rocks.RockSmallArray[i] = Shape("Rock", rocks.gameObject, stoneMat).Hidden().transform;
        }
        // Both far rocks share one spot.
        rocks.EnvironmentRockArray = new Transform[]
        {
            Shape("EnvironmentRock", rocks.gameObject, stoneMat).At(0, -3, 60).transform,
            Shape("EnvironmentRock", rocks.gameObject, stoneMat).At(0, -3, 60).transform,
        };

        LevelManager levels = Make("LevelManager", null, typeof(LevelManager)).Get<LevelManager>();
        // Patterns is also called by the editor scene, which gets its own separate set.
        levels.presetsDesignArray = Patterns();

        // Bases: each with MiddlePos, TankPos and StackPos in a line along its +z. Base 0 faces +z
        // at y -2.5; BaseManager places the others.
        GameObject basesRoot = Make("Bases", null);
        // Five bases built 14.8 apart in z, base i at z 14.8 * i, e.g. base 2 at 29.6.
        // LevelManager caps stages at this count, so from level 11, where 3 + 10 / 5 = 5, every
        // level has five stages.
        Base[] bases = new Base[5];
        for (int i = 0; i < bases.Length; i++)
        {
            bases[i] = MakeBase("Base" + i, basesRoot, baseMat, pillarMat, 14.8f * i);
        }

        // The gem prefab: Gem tag, isGem true and a flat box collider of 1 by 0.5 by 1.
        GameObject gem = Shape("Gem", null, playerBallMat, typeof(Gem), typeof(BoxCollider)).Tagged("Gem");
        gem.Get<Gem>().isGem = true;
        gem.Get<BoxCollider>().size = new Vector3(1f, 0.5f, 1f);
        Engine.MakePrefab(gem);

        BaseManager baseManager = Make("BaseManager", null, typeof(BaseManager)).Get<BaseManager>();
        baseManager.BaseArray = bases;
        baseManager.GemPrefab = gem;
        // The chest shares the Gem component with the gem and differs by isGem and its parts,
        // built in MakeChest.
        baseManager.ChestPrefab = MakeChest(baseMat, playerBallMat);

        // The tower: pieces are children of StackManager, which stands at the scene root so its
        // local position is the world position of the stage's StackPos.
        GameObject piece = Make("StackPiece", null, typeof(StackElement));
        // Three hidden children named like the StackElementType values; StackElement receives them
        // as ChildsArray.
        string[] shapes = { "RoundRing", "TriangleRing", "SquareRing" };
        GameObject[] childs = new GameObject[shapes.Length];
        for (int i = 0; i < shapes.Length; i++)
        {
            childs[i] = Shape(shapes[i], piece, sourceMat).Hidden();
        }
        piece.Get<StackElement>().ChildsArray = childs;
        Engine.MakePrefab(piece);

        StackManager stack = Make("StackManager", null, typeof(StackManager)).Get<StackManager>();
        stack.StackPrefab = piece;
        stack.SourceMat = sourceMat;
        // An empty position array for towers without offsets and a single scale of one.
        Vector3[] none = new Vector3[0];
        Vector3[] one = { Vector3.one };
        // Three skins for the default game and three more in a separate array for the v15ab
        // variant.
        stack.StackTowerArray = new StackTower[]
        {
            Tower("RoundTower", StackTower.StackElementType.RoundRing, 0, none, one),
            Tower("TwistedTriangles", StackTower.StackElementType.TriangleRing, 15, none, new[] { Vector3.one, new Vector3(0.9f, 1, 0.9f) }),
            Tower("LeaningSquares", StackTower.StackElementType.SquareRing, 10, new[] { Vector3.zero, new Vector3(0.1f, 0, 0) }, one),
        };
        stack.StackTowerArrayV15AB = new StackTower[]
        {
            Tower("RoundTowerB", StackTower.StackElementType.RoundRing, 5, none, one),
            Tower("TriangleTowerB", StackTower.StackElementType.TriangleRing, 20, none, one),
            Tower("SquareTowerB", StackTower.StackElementType.SquareRing, 45, none, new[] { Vector3.one, new Vector3(0.85f, 1, 0.85f) }),
        };

        // Rings: a ring is a RingObject mesh; each part a RingObject with one ColliderPrefab per
        // cell, whose child (a Border box) RingsManager places in the ring's band.
        GameObject ringPart = Make("RingPart", null, typeof(MeshFilter), typeof(RingObject), typeof(MeshRenderer));
        // Parts use the collider material, and each ring slice is 0.5 high with one height
        // segment.
        ringPart.Get<MeshRenderer>().sharedMaterial = colliderMat;
        ringPart.Get<RingObject>().height = 0.5f;
        ringPart.Get<RingObject>().heightSegments = 1;
        Engine.MakePrefab(ringPart);
        GameObject ringCollider = Make("RingCollider", null);
        GameObject box = Make("Collider", ringCollider, typeof(BoxCollider)).Tagged("Border");
        // Each Border box is 0.4 wide, 1 high and 0.6 deep.
        box.Get<BoxCollider>().size = new Vector3(0.4f, 1f, 0.6f);
        Engine.MakePrefab(ringCollider);

        RingsManager rings = Make("RingsManager", null, typeof(RingsManager)).Get<RingsManager>();
        rings.BorderPartPrefab = ringPart;
        rings.ColliderPrefab = ringCollider;
        rings.RingParentMat = colliderParentMat;
        // BaseCircle is scaled to 0.64 in x and y and left at 1 in z.
        Shape("BaseCircle", null, baseMat, typeof(BaseCircleAnimation)).transform.localScale = new Vector3(0.64f, 0.64f, 1);

        // Balls: fired from BallsManager, which GameManager puts 1 behind the tank at y -1.75.
        GameObject ball = Shape("Ball", null, playerBallMat, typeof(SphereCollider), typeof(Rigidbody), typeof(TrailRenderer), typeof(BallElement));
        // Collider radius 0.25 in local units, with the whole ball at half scale.
        ball.Get<SphereCollider>().radius = 0.25f;
        ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Engine.MakePrefab(ball);
        BallsManager balls = Make("BallsManager", null, typeof(BallsManager)).Get<BallsManager>();
        balls.dotPrefab = ball;
        balls.BarImage = barImage;
        balls.FireBallBtnImage = fireBallBtnImage;
        balls.PercentageText = percentage;
        // Two persistent listeners on one click, FireBtnClick then DeactivateFireBtn, invoked in
        // the order added.
        fireBallBtnImage.GetComponent<Button>().onClick.AddPersistentListener(balls, "FireBtnClick");
        fireBallBtnImage.GetComponent<Button>().onClick.AddPersistentListener(balls, "DeactivateFireBtn");

        // The tank stands at z 2, the same z as base 0's TankPos.
        GameObject tank = Make("Tank", null, typeof(TankAnimation)).At(0, -1.65f, 2);
        GameObject tankMesh = Shape("TankMesh", tank, playerMat);
        tank.Get<TankAnimation>().TankMeshTransform = tankMesh.transform;

        // HUD texts and stage dots.
        HUD_Manager hudManager = hud.Get<HUD_Manager>();
        hudManager.LevelNumberText = MakeText("Level", hud, "LEVEL 1");
        hudManager.scoreText = MakeText("Score", hud, "0");
        hudManager.gemText = MakeText("Gems", hud, "0");
        GameObject dots = Make("Dots", hud).At(0, 900, 0);
        hudManager.DotsList = new List<GameObject>();
        // Five stage dots, matching the five bases and so the most stages a level can have.
        for (int i = 0; i < 5; i++)
        {
            hudManager.DotsList.Add(MakeImage("Dot", dots).gameObject);
        }
        hudManager.FireBallBarObj = fireBallBar;
        GameObject nearMiss = Make("NearMiss", null, typeof(Text), typeof(NearMissEffect));
        // A root prefab carrying Text and NearMissEffect, which sets its label and destroys it
        // after one second.
        Engine.MakePrefab(nearMiss);
        hudManager.NearMissPrefab = nearMiss;

        // The menu is built after the HUD, on the same canvas.
        BuildMenu(canvas);

        // The skin screen hides the rings, the canvas, the tank and the HUD, so it has its own canvas.
        GameObject skinCanvas = Make("SkinCanvas", null);
        SkinScreen skin = Make("SkinScreen", skinCanvas, typeof(SkinScreen)).Get<SkinScreen>();
        skin.RingObj = rings.gameObject;
        skin.CanvasObj = canvas;
        skin.TankObj = tank;
        skin.HudManager = hud;
        // Left and right buttons are stored on SkinScreen and also wired to it; the back button is
        // only wired.
        skin.LeftBtnObj = MakeButton("LeftBtn", skin.gameObject, skin, "LeftBtn").gameObject;
        skin.RightBtnObj = MakeButton("RightBtn", skin.gameObject, skin, "RightBtn").gameObject;
        MakeButton("BackBtn", skin.gameObject, skin, "BackBtn");
        MakeText("Label", skin.gameObject, "TOWER SKINS");

        // Screens start active: each one's Start registers it and hides it.
        GameObject comingSoon = Make("ComingSoonScreen", canvas, typeof(ComingSoonScreen));
        MakeText("Label", comingSoon, "COMING SOON");

        CountinueScreen countinue = Make("CountinueScreen", canvas, typeof(CountinueScreen)).Get<CountinueScreen>();
        countinue.CircleFill = MakeImage("CircleFill", countinue.gameObject);
        countinue.HeartIcon = MakeImage("HeartIcon", countinue.gameObject);
        MakeText("Label", countinue.gameObject, "CONTINUE?");
        // CountinueBtn shows the rewarded video; CloseBtn hides this popup and brings back
        // LevelFailScreen.
        MakeButton("CountinueBtn", countinue.gameObject, countinue, "CountinueBtn");
        MakeButton("CloseBtn", countinue.gameObject, countinue, "CloseBtn");

        LevelClearScreen clear = Make("LevelClearScreen", canvas, typeof(LevelClearScreen)).Get<LevelClearScreen>();
        clear.LevelClearText = MakeText("LevelClearText", clear.gameObject, "");
        clear.scoreText = MakeText("Score", clear.gameObject, "");
        clear.BestScoreText = MakeText("BestScore", clear.gameObject, "");
        MakeButton("NextLevelBtn", clear.gameObject, clear, "NextLevelBtn");
        MakeButton("MainMenuBtn", clear.gameObject, clear, "MainMenuBtn");

        LevelFailScreen fail = Make("LevelFailScreen", canvas, typeof(LevelFailScreen)).Get<LevelFailScreen>();
        fail.scoreText = MakeText("Score", fail.gameObject, "");
        fail.BestScoreText = MakeText("BestScore", fail.gameObject, "");
        MakeButton("ReplayBtn", fail.gameObject, fail, "ReplayBtn");
        MakeButton("MainMenuBtn", fail.gameObject, fail, "MainMenuBtn");

        BlinkEffect blink = Make("BlinkEffect", canvas, typeof(Image), typeof(BlinkEffect)).Get<BlinkEffect>();
        // BG is the Image on the same object.
        blink.BG = blink.GetComponent<Image>();

        FPSCounter fps = Make("FPSCounter", canvas, typeof(Text), typeof(FPSCounter)).Get<FPSCounter>();
        fps.FPSText = fps.GetComponent<Text>();

        CreativeTestApp creative = Make("CreativeTestApp", canvas, typeof(CreativeTestApp)).Get<CreativeTestApp>();
        // CreativeTestApp gets the scene's one camera and one light.
        creative.mainCamera = cam.Get<Camera>();
        creative.DirectionalLight = light.Get<Light>();
        Make("ActivateCreativeApp", canvas, typeof(ActivateCreativeApp));

        // Sound, effects and services.
        AudioManager audio = Make("AudioManager", null, typeof(AudioSource), typeof(AudioManager)).Get<AudioManager>();
        // Each clip is an empty clip known only by its name.
        audio.FireSound = NewClip("Fire");
        audio.LevelFailSound = NewClip("LevelFail");
        audio.LevelClearSound = NewClip("LevelClear");
        AudioManager_Pitch pitch = Make("AudioManager_Pitch", null, typeof(AudioSource), typeof(AudioManager_Pitch)).Get<AudioManager_Pitch>();
        pitch.perfectClips = new AudioClip[] { NewClip("Perfect1"), NewClip("Perfect2"), NewClip("Perfect3") };

        Particles_Manager particles = Make("Particles_Manager", null, typeof(Particles_Manager)).Get<Particles_Manager>();
        // The cube reference is built hidden under the particle manager.
        GameObject cubeRef = Shape("CubeParticleRef", particles.gameObject, particleMat).Hidden();
        particles.CubeParticleRef = cubeRef;
        // Built as a shape because Play_RightHit_Particle sets its MeshFilter mesh and
        // MeshRenderer colour.
        particles.RightHitParticle = Shape("RightHitParticle", particles.gameObject, particleMat, typeof(ParticleSystem)).Get<ParticleSystem>();
        // A root prefab; PlayFireBallParticle makes a copy for each ball and parents it there.
        GameObject fireBallParticle = Make("FireBallParticle", null, typeof(ParticleSystem));
        Engine.MakePrefab(fireBallParticle);
        particles.FireBallParticlePrefab = fireBallParticle;
        particles.DiamondCollectParticle = MakeParticle("DiamondCollectParticle", particles.gameObject);
        // Two confetti systems, matching the two ConfettiPos points each base gets;
        // Play_ConfettiParticles uses the shorter of the two arrays.
        particles.ConfettiParticles = new ParticleSystem[]
        {
            MakeParticle("ConfettiParticle", particles.gameObject),
            MakeParticle("ConfettiParticle", particles.gameObject),
        };
        particles.DestroyTankParticle = MakeParticle("DestroyTankParticle", particles.gameObject);

        Make("CustomHaptic", null, typeof(CustomHaptic));
        // The leaderboard that SendScoreLeaderboard reports to.
        Make("Leaderboard", null, typeof(Leaderboard)).Get<Leaderboard>().LeaderboardID = "levels_cleared";
        Make("MyPurchaseDelegate", null, typeof(MyPurchaseDelegate));
        // The EventSystem dispatches pointer input to the UI.
        Make("EventSystem", null, typeof(EventSystem));
    }

    /// <summary>
    /// A stage's base: the tank stands at TankPos (z 2), 8 before the stack at StackPos (z 10),
    /// outside the outer ring (radius 5.5); the stack's bottom is at ball height (y -1.75 when the
    /// base is at y -2.5), and so is the gem once the pieces are gone.
    /// </summary>
    static Base MakeBase(string name, GameObject parent, Material baseMat, Material pillarMat, float z)
    {
        // Children are placed locally, so as built base i's StackPos is at world z 14.8 * i + 10.
        GameObject go = Make(name, parent, typeof(Base)).At(0, -2.5f, z);
        Shape("Platform", go, baseMat).At(0, 0, 6);
        Shape("Pillar", go, pillarMat).At(0, 0, 10);
        Base b = go.Get<Base>();
        b.MiddlePos = Make("MiddlePos", go).At(0, 0, 0).transform;
        b.TankPos = Make("TankPos", go).At(0, 0, 2).transform;
        b.StackPos = Make("StackPos", go).At(0, 0.75f, 10).transform;
        // A static collider at the stack's spot, tagged Base, 2 wide, 1 high, 2.5 deep.
        GameObject staticCollider = Make("StaticCollider", go, typeof(BoxCollider)).At(0, 0.75f, 10).Tagged("Base");
        staticCollider.Get<BoxCollider>().size = new Vector3(2f, 1f, 2.5f);
        b.StaticCollider = staticCollider.transform;
        b.HitText = MakeText("HitText", go, "0");
        // The hit count floats 3 above the stack, the boss label 4 above.
        b.HitText.gameObject.At(0, 3, 10);
        b.BossLevelText = MakeText("BossLevelText", go, "BOSS LEVEL");
        b.BossLevelText.gameObject.At(0, 4, 10);
        // Confetti points 3 to either side of the stack, one for each confetti system.
        b.ConfettiParticlePos = new Transform[]
        {
            Make("ConfettiPos", go).At(-3, 1, 10).transform,
            Make("ConfettiPos", go).At(3, 1, 10).transform,
        };
        return b;
    }

    /// <summary>
    /// The boss stage's chest: opens its door and shows its gems when its hits are done.
    /// </summary>
    static GameObject MakeChest(Material mat, Material gemMat)
    {
        // Same Gem component as the gem prefab but with isGem false, tag TreasureBox and a wider
        // collider of 1.2 by 0.5 by 1.2.
        GameObject chest = Make("Chest", null, typeof(Gem), typeof(BoxCollider)).Tagged("TreasureBox");
        chest.Get<BoxCollider>().size = new Vector3(1.2f, 0.5f, 1.2f);
        Gem g = chest.Get<Gem>();
        g.isGem = false;
        // Door and body each have a skeleton with their other parts as children, so moving a
        // skeleton carries them.
        g.DoorSkeleton = Shape("DoorSkeleton", chest, mat);
        g.DoorMiddle = Shape("DoorMiddle", g.DoorSkeleton, mat);
        g.DoorInside = Shape("DoorInside", g.DoorSkeleton, mat);
        g.BodySkeleton = Shape("BodySkeleton", chest, mat);
        g.BodyMiddle = Shape("BodyMiddle", g.BodySkeleton, mat);
        GameObject gems = Make("Gems", chest);
        // Three gems in a small arc above the chest's origin.
        g.GemsForAnimArray = new GameObject[]
        {
            Shape("GemForAnim", gems, gemMat).At(-0.2f, 0.2f, 0),
            Shape("GemForAnim", gems, gemMat).At(0, 0.3f, 0),
            Shape("GemForAnim", gems, gemMat).At(0.2f, 0.2f, 0),
        };
        Engine.MakePrefab(chest);
        return chest;
    }

    /// <summary>
    /// The menu: play (pointer down), settings panel, store, skins and level buttons.
    /// </summary>
    static void BuildMenu(GameObject canvas)
    {
        Menu menu = Make("Menu", canvas, typeof(Menu)).Get<Menu>();
        GameObject m = menu.gameObject;
        Make("Title", m, typeof(TiltWindow)).At(0, 600, 0);

        // Play uses an EventTrigger on pointer down rather than a Button click, so it fires on
        // touch, not release.
        GameObject play = Make("PlayBtn", m, typeof(Image), typeof(EventTrigger));
        EventTrigger.Entry down = new EventTrigger.Entry();
        down.eventID = EventTriggerType.PointerDown;
        down.callback.AddPersistentListener(menu, "PlayBtn");
        play.Get<EventTrigger>().triggers.Add(down);
        menu.PlayBtnObj = play;
        MakeText("Label", play, "TAP TO PLAY");

        MakeButton("SettingsBtn", m, menu, "SettingsBtn");
        GameObject settings = Make("SettingsPanel", m).Hidden();
        GameObject volume = MakeButton("VolumeBtn", settings, menu, "VolumeBtn").gameObject;
        menu.VolumeCross = MakeImage("VolumeCross", volume);
        GameObject haptic = MakeButton("HapticBtn", settings, menu, "HapticBtn").gameObject;
        menu.HapticCross = MakeImage("HapticCross", haptic);
        MakeButton("RestoreBtn", settings, menu, "RestoreBtn");
        MakeButton("RateBtn", settings, menu, "RateBtn");
        // Every settings child starts at scale zero inside the hidden panel.
        for (int i = 0; i < settings.transform.childCount; i++)
        {
            settings.transform.GetChild(i).localScale = Vector3.zero;
        }
        menu.SettingsPanel = settings;

        // These two are kept as Button references, the others only wired.
        menu.GDPRBtnObj = MakeButton("GDPRBtn", m, menu, "GDPRBtn");
        menu.LeaderboardBtnObj = MakeButton("LeaderboardBtn", m, menu, "LeaderboardBtn");
        MakeButton("NoAdsBtn", m, menu, "NoAdsBtn");
        MakeButton("SkinBtn", m, menu, "SkinBtn");
        MakeButton("BallSkinBtn", m, menu, "BallSkinBtn");
        MakeButton("LeftBtn", m, menu, "LeftBtnClick");
        MakeButton("RightBtn", m, menu, "RightBtnClick");

        // The buy popup starts hidden; its two buttons are wired to Menu.
        GameObject buyPopup = Make("BuyPopup", m).Hidden();
        MakeButton("BuyBtn", buyPopup, menu, "BuyBtnBuyPopUp");
        MakeButton("CancelBtn", buyPopup, menu, "CancelBtnBuyPopUp");
        menu.BuyPopupObj = buyPopup;
    }

    // ---------- scene: editor ----------

    static void BuildEditor()
    {
        MakeCamera(null).At(0, 0, -10);
        // One Patterns call, so both designers share the same preset objects.
        GameObject[] presets = Patterns();

        // Ring designer: type a ring count, generate, click segments, save as a preset.
        GameObject generatorObj = Make("CircleGenerator", null, typeof(CircleGenerator_Editor));
        CircleGenerator_Editor generator = generatorObj.Get<CircleGenerator_Editor>();
        generator.RingInputField = MakeInput("RingInput", generatorObj);
        generator.LoadPatternInput = MakeInput("LoadPatternInput", generatorObj);
        generator.RingParent = Make("RingParent", generatorObj).transform;
        // The generator's ring has no RotateRing_Editor; the rotator's ring does.
        generator.RingPrefab = MakeEditorRing("Ring", false);
        generator.presetsDesignArray = presets;
        MakeButton("GenerateRingsBtn", generatorObj, generator, "GenerateRings");
        MakeButton("GenerateDesignPresetsBtn", generatorObj, generator, "GenerateDesignPresets");
        MakeButton("LoadRingBtn", generatorObj, generator, "LoadRing");
        MakeButton("ClearAllBtn", generatorObj, generator, "ClearAll");

        // Rotation designer: load a preset, type each ring's rotation, rotate, save.
        GameObject rotatorObj = Make("CircleRotator", null, typeof(CircleRotatetor_Editor));
        CircleRotatetor_Editor rotator = rotatorObj.Get<CircleRotatetor_Editor>();
        rotator.LoadPatternInput = MakeInput("LoadPatternInput", rotatorObj);
        rotator.RingParent = Make("RingParent", rotatorObj).transform;
        rotator.RingPrefab = MakeEditorRing("RotateRing", true);
        rotator.presetsDesignArray = presets;
        rotator.RotateInputParent = Make("RotateInputParent", rotatorObj).transform;

        // Each field's end-edit calls its setter on RotateInputData, so the type command, which
        // raises onEndEdit, reaches them.
        GameObject input = Make("RotateInput", null, typeof(RotateInputData));
        RotateInputData data = input.Get<RotateInputData>();
        data.ringInput = MakeInput("RingInput", input);
        data.rotationTypeInput = MakeInput("RotationTypeInput", input);
        data.durationInput = MakeInput("DurationInput", input);
        data.ringInput.onEndEdit.AddPersistentListener(data, "SetRingNumber");
        data.rotationTypeInput.onEndEdit.AddPersistentListener(data, "SetRotationType");
        data.durationInput.onEndEdit.AddPersistentListener(data, "SetDuration");
        // Made into a prefab after wiring, so every copy keeps its listeners.
        Engine.MakePrefab(input);
        rotator.RotateInputPrefab = input;

        MakeButton("LoadRingBtn", rotatorObj, rotator, "LoadRing");
        MakeButton("RotateBtn", rotatorObj, rotator, "Rotate");
        MakeButton("SaveToPresetBtn", rotatorObj, rotator, "SaveToPreset");
        MakeButton("ClearAllBtn", rotatorObj, rotator, "ClearAll");

        Make("EventSystem", null, typeof(EventSystem));
    }

    /// <summary>
    /// A designer ring: 36 segments named "0".."35", each with one clickable part.
    /// </summary>
    static GameObject MakeEditorRing(string name, bool rotates)
    {
        GameObject ring = rotates ? Make(name, null, typeof(RotateRing_Editor)) : Make(name, null);
        for (int j = 0; j < 36; j++)
        {
            GameObject segment = Make(j.ToString(), ring);
            // Segment j is turned by -10j degrees about z, so the 36 segments run clockwise around
            // the circle, e.g. segment 9 at -90.
            segment.transform.localEulerAngles = new Vector3(0, 0, -j * 10);
            // Each part sits 100 units out along its segment's up, giving the ring a radius of
            // 100.
            GameObject part = Make("Part", segment, typeof(Image), typeof(PartElement_Editor), typeof(Button)).At(0, 100, 0);
            PartElement_Editor element = part.Get<PartElement_Editor>();
            element.highLightColor = C(255, 80, 60);
            element.dimColor = new Color32(200, 200, 200, 90);
            // Parts start dim; the cast converts the Color32 to Color for the Image.
            part.Get<Image>().color = (Color)element.dimColor;
            part.Get<Button>().onClick.AddPersistentListener(element, "ClickOnMe");
        }
        Engine.MakePrefab(ring);
        return ring;
    }

    // ---------- scene: picker ----------

    static void BuildPicker()
    {
        MakeCamera(null).At(0, 0, -10);
        // One picker serves both the cube tester and the image.
        ColorPicker picker = Make("Picker", null, typeof(ColorPicker)).Get<ColorPicker>();
        GameObject cube = Shape("Cube", null, NewMaterial("CubeMat", Color.white), typeof(ColorPickerTester));
        ColorPickerTester tester = cube.Get<ColorPickerTester>();
        tester.renderer = cube.Get<MeshRenderer>();
        tester.picker = picker;
        GameObject image = Make("Image", null, typeof(Image), typeof(ColorImage));
        image.Get<ColorImage>().picker = picker;
        Make("EventSystem", null, typeof(EventSystem));
    }

    // ---------- scene: tweens ----------

    static void BuildTweens()
    {
        MakeCamera(null).At(0, 0, -10);
        Make("DirectionalLight", null, typeof(Light));
        Material mat = NewMaterial("CubeMat", Color.white);
        Basics basics = Make("Basics", null, typeof(Basics)).Get<Basics>();
        // Two cubes at x -2 and 2 for Basics, and a target below them for Sequences, all sharing
        // one material.
        basics.cubeA = Shape("CubeA", null, mat).At(-2, 0, 0).transform;
        basics.cubeB = Shape("CubeB", null, mat).At(2, 0, 0).transform;
        Sequences sequences = Make("Sequences", null, typeof(Sequences)).Get<Sequences>();
        sequences.target = Shape("Target", null, mat).At(0, -3, 0).transform;
    }
}
