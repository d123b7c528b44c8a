// The start: builds the scenes that the scripts load by name, MainMenu and Level, in place of Unity's scene
// files, loads MainMenu and hands the console to the stand-in's player. Art is left out; each sound clip is a
// blank placeholder named after its field.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// One value passed as timeUntilFinalWaves to both CyclicalMovement components and to the
    /// EnemyManager, so all three agree. It is an int here and is cast to float where it goes to
    /// CyclicalMovement.
    /// </summary>
    const int FinalWaves = 240;

    public static void Main()
    {
        // Plays on the console: commands come from standard input, and every printout of the
        // engine goes to standard output.
        Start(Console.In, Console.Out);
    }

    public static void Start(TextReader input, TextWriter output)
    {
        // The builders must be registered before Run. LoadScene only records the name, and
        // Player.Run's first LoadScene looks it up in Scenes, so a name with no builder throws
        // KeyNotFoundException there.
        Player.Scenes["MainMenu"] = MainMenu;
        Player.Scenes["Level"] = Level;
        SceneManager.LoadScene("MainMenu");
        Player.Run(input, output);
    }

    static void MainMenu()
    {
        // Loading a scene clears every root, so each builder makes its own camera and audio
        // manager through Audio.
        Add<Buttons>(new GameObject("MenuButtons"), "audioManager", Audio());
    }

    static void Level()
    {
        // Audio must run before Camera.main is read for the GridManager below. Camera.main
        // searches only the current scene's objects, and the last scene's camera went with its
        // roots.
        var audioManager = Audio();
        var resourceText = Thing("Resources", -1, 9);
        resourceText.AddComponent<Text>();
        var resourceManager = new GameObject("ResourceManager");
        // The starting stock is 35 scrap, 20 water and 20 soap. textObject is the GameObject at
        // (-1, 9) that holds the Text, not the Text itself.
        Add<ResourceManager>(resourceManager, "scrap", 35, "water", 20, "soap", 20, "textObject", resourceText);

        // the level's buttons sit on the pause screen, so they answer only while it shows
        var levelManager = new GameObject("LevelManager");
        var pauseScreen = new GameObject("PauseScreen");
        Add<Buttons>(pauseScreen, "levelManager", levelManager, "audioManager", audioManager);
        // The EventSystem object is made inline, so only LevelManager refers to it. The timer
        // label is a Text at (8, 9).
        Add<LevelManager>(levelManager, "eventSystem", new GameObject("EventSystem").AddComponent<EventSystem>(), "audioManager", audioManager,
            "pauseScreen", pauseScreen, "inGameTimer", Thing("Timer", 8, 9).AddComponent<Text>());

        var uiManager = new GameObject("UIManager");
        // Prefab takes the tile out of the scene, so the template itself gets no Awake, Start,
        // Update or collisions; only copies made by Instantiate do.
        var tile = Prefab("Tile", "Untagged");
        var highlight = Thing("Highlight", 0, 0);
        highlight.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
        // As a child, the highlight belongs to the tile's tree. Instantiate copies it with each
        // tile and points each copy's highlight field at that copy's own highlight. Here, world
        // (0, 0) under a tile at (0, 0) stays local (0, 0).
        highlight.transform.SetParent(tile.transform);
        // Copy keeps activeSelf, so every tile copy's highlight starts hidden too.
        highlight.SetActive(false);
        var bath = Prefab("Bubble Bath", "Bath");
        // BubbleBath gets no fields set here, so it keeps its own defaults.
        bath.AddComponent<BubbleBath>();
        // Instantiate remaps only the tile's own parts, its SpriteRenderer and highlight, to each
        // copy. The managers are scene objects, and the machines and bath are separate prefabs, so
        // every tile copy refers to the same ones. For example, a scrap collector costs 10 scrap,
        // while a blast costs 40 scrap, 20 water and 10 soap.
        Add<Tile>(tile, "colorOne", new Color(0.45f, 0.75f, 0.35f), "colorTwo", new Color(0.35f, 0.6f, 0.3f), "colorThree", new Color(0.6f, 0.5f, 0.35f),
            "spriteRenderer", tile.AddComponent<SpriteRenderer>(), "highlight", highlight, "UIManager", uiManager, "LevelManager", levelManager,
            "audioManager", audioManager, "resourceManager", resourceManager, "yOffset", 0.5f,
            "scrap", Producer<ScrapCollector>("Scrap Collector", MachineManager.MachineType.SCRAPCOLLECTOR, 2, resourceManager), "scrapScrapCost", 10,
            "water", Producer<WaterExtractor>("Water Extractor", MachineManager.MachineType.WATERCOLLECTOR, 3, resourceManager), "waterScrapCost", 15,
            "soap", Producer<SoapMachine>("Soap Machine", MachineManager.MachineType.SOAPMACHINE, 4, resourceManager), "soapScrapCost", 20,
            "machine", Shooter("Bubble Machine", MachineManager.MachineType.BUBBLEMACHINE, 1.5f, Bubble("Bubble", 1, 4)), "machineScrapCost", 25,
            "barrage", Shooter("Bubble Barrage", MachineManager.MachineType.BUBBLEBARRAGE, 0.5f, Bubble("Barrage Bubble", 1, 5)),
            "barrageScrapCost", 30, "barrageWaterCost", 10,
            "blast", Shooter("Bubble Blast", MachineManager.MachineType.BUBBLEBLAST, 1, Bubble("Blast Bubble", 3, 6)),
            "blastScrapCost", 40, "blastWaterCost", 20, "blastSoapCost", 10,
            "bath", bath, "bathWaterCost", 20, "bathSoapCost", 20);

        // the build bar: a panel for each kind, with its price label; it sinks away in the final waves
        var bar = Thing("BuildBar", 0, -0.5f);
        // The bar at (0, -0.5) is the panels' parent, and a child's position is computed from its
        // parent's, so moving the bar moves every panel.
        Add<CyclicalMovement>(bar, "timeUntilFinalWaves", (float)FinalWaves);
        // Order matters: the panel at index i gets (TextPrices.SelectedPanel)i, the enum value
        // numbered i.
        var panels = new[] { "ScrapPanel", "WaterPanel", "SoapPanel", "MachinePanel", "BarragePanel", "BlastPanel", "BathPanel" };
        var uiFields = new List<object> { "selectedColor", new Color(1, 0.85f, 0.3f), "defaultColor", new Color(0.8f, 0.8f, 0.8f), "audioManager", audioManager };
        for (var i = 0; i < panels.Length; i++)
        {
            // Panel i sits at world x = i + 1, so ScrapPanel is at (1, -0.5) and BathPanel at (7,
            // -0.5). SetParent keeps those positions, which gives local (i + 1, 0) under the bar.
            var panel = Thing(panels[i], i + 1, -0.5f);
            panel.transform.SetParent(bar.transform);
            panel.AddComponent<Image>();
            Add<TextPrices>(panel, "tile", tile, "displayedText", panel.AddComponent<Text>(), "selectedPanel", (TextPrices.SelectedPanel)i);
            // The UIManager field is named after the panel with its first letter lowered; for
            // example, ScrapPanel gives scrapPanel.
            uiFields.AddRange(new object[] { char.ToLower(panels[i][0]) + panels[i].Substring(1), panel });
        }
        // uiFields alternates names and values, the shape Add expects: two colours, the audio
        // manager and all seven panels.
        Add<UIManager>(uiManager, uiFields.ToArray());

        // rows of tiles plus the tile's yOffset line up with the enemies' lanes, 1.5 to 7.5
        Add<GridManager>(new GameObject("GridManager"), "gridWidth", 9, "gridHeight", 7, "xOffset", 0, "yOffset", 1,
            "tilePrefab", tile.GetComponent<Tile>(), "camera", Camera.main.transform);
        // The enemy templates differ only in health (3, 5, 8 and 10) and in commangle, which is
        // true just for Commangle. All have damagePoints 1, moveSpeed 0.5 and bathDamage 10.
        Add<EnemyManager>(new GameObject("EnemyManager"), "acidite1", Acidite("Acidite1", 3, false), "acidite2", Acidite("Acidite2", 5, false),
            "acidite3", Acidite("Acidite3", 8, false), "commangle", Acidite("Commangle", 10, true), "xPosition", 11, "timeUntilNextSpawn", 8f,
            "timeUntilAcidite2", 60, "timeUntilAcidite3", 120, "timeUntilCommangle", 180, "timeUntilFinalWaves", FinalWaves);
        // Both edges are 1 wide and 20 tall around y = 4, covering y -6 to 14. The Wall spans x
        // 12.5 to 13.5, to the right of the spawn x of 11, and the House spans x -2.5 to -1.5.
        Edge("Wall", 13).AddComponent<Wall>();
        Edge("House", -2).AddComponent<BubbleKill>();
        // The bar sets only timeUntilFinalWaves and keeps CyclicalMovement's other defaults. The
        // cloud at (4, 10) also sets timeMultiplier, yMaxDisplacement and isObject.
        Add<CyclicalMovement>(Thing("Cloud", 4, 10), "timeMultiplier", 1.5708f, "yMaxDisplacement", 0.25f, "isObject", true,
            "timeUntilFinalWaves", (float)FinalWaves);
    }

    // The camera with the music's source, and the AudioManager with a clip in every clip field.
    static GameObject Audio()
    {
        // Camera.main finds an active object tagged MainCamera, so this tag is what makes this
        // camera the main one.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var audioManager = new GameObject("AudioManager");
        audioManager.AddComponent<AudioSource>();
        var manager = Add<AudioManager>(audioManager, "machineShootVolume", 0.4f, "menuThemeVolume", 0.5f, "gameThemeVolume", 0.5f);
        // Only non-public instance fields declared on AudioManager itself are searched, so a
        // public AudioClip field, or a private one in a base class, gets no clip. Each clip
        // carries its field's name, which the audio printout shows.
        foreach (var field in typeof(AudioManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(manager, new AudioClip { name = field.Name });
            }
        }
        return audioManager;
    }

    static GameObject Producer<T>(string name, MachineManager.MachineType type, float productionTime, GameObject resourceManager) where T : Component, new()
    {
        // Machine adds MachineManager before T, so GetComponent<MachineManager> finds the manager.
        // Production times are 2, 3 and 4 for scrap, water and soap, each with productionAmount 5.
        return Add<T>(Machine(name, type), "healthPoints", 3, "initialProductionTimer", productionTime, "productionAmount", 5,
            "resourceManager", resourceManager).gameObject;
    }

    static GameObject Shooter(string name, MachineManager.MachineType type, float shootTime, GameObject bubble)
    {
        // The three shooters differ only in initialShootTimer (1.5, 0.5 and 1) and in the bubble
        // prefab set as their projectile.
        return Add<BubbleMachine>(Machine(name, type), "healthPoints", 3, "initialShootTimer", shootTime, "projectile", bubble, "xOffset", 0.5f).gameObject;
    }

    static GameObject Machine(string name, MachineManager.MachineType type)
    {
        return Add<MachineManager>(Prefab(name, "Machine"), "machineType", type).gameObject;
    }

    static GameObject Bubble(string name, int damage, float speed)
    {
        // Damage is 1, 1 and 3 and speed 4, 5 and 6 for the machine's, barrage's and blast's
        // bubbles. The Bubble tag carries over to every copy.
        return Add<Bubbles>(Prefab(name, "Bubble"), "damage", damage, "moveSpeed", speed).gameObject;
    }

    static GameObject Acidite(string name, int health, bool commangle)
    {
        return Add<Acidites>(Prefab(name, "Untagged"), "healthPoints", health, "damagePoints", 1, "moveSpeed", 0.5f, "commangle", commangle,
            "bathDamage", 10).gameObject;
    }

    // A template with a collider, out of the scene until it is instantiated.
    static GameObject Prefab(string name, string tag)
    {
        // The tag is set before Player.Prefab removes the object from the roots, and Copy carries
        // it to every instance. The collider's default size is 1 by 1.
        var prefab = new GameObject(name) { tag = tag };
        prefab.AddComponent<BoxCollider2D>();
        Player.Prefab(prefab);
        return prefab;
    }

    // A tall collider at the side of the field.
    static GameObject Edge(string name, float x)
    {
        var edge = Thing(name, x, 4);
        edge.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);
        return edge;
    }

    static GameObject Thing(string name, float x, float y)
    {
        // The GameObject constructor adds the object to the scene roots. Only x and y are set, so
        // z stays 0.
        var thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y);
        return thing;
    }

    // Adds the component and sets its serialized fields by name, as Unity's scene loading does.
    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        // The fields are set before any Awake, because Player.LoadScene sends Awake only after the
        // scene builder returns.
        var component = gameObject.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
        {
            // fields must alternate name and value: an odd count throws at fields[i + 1], and an
            // unknown name leaves GetField returning null. GetField searches T only, so a private
            // field of a base class of T is not found. SetValue throws if the value cannot go into
            // the field's type.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
