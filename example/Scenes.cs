using UnityEngine;

// The scenes of one short play, built in code as Unity's scene files would hold them: every object
// is the scripts' own, set up as the inspector would set it.
public static class Scenes
{
    public const string Splash = "Splash", Menu = "Main_Menu", Level = "Level_1";

    public static void Register()
    {
        Host.AddScene(0, Splash, BuildSplash);
        Host.AddScene(1, Menu, BuildMenu);
        Host.AddScene(2, Level, BuildLevel);
    }

    // The splash, the options object with its collider prefab, and the Facebook object.
    static void BuildSplash()
    {
        new GameObject("Splash").AddComponent<Init_Script>().color = Color.white;
        GameObject options = new GameObject("Options");
        options.AddComponent<AudioSource>();
        Options_Script script = options.AddComponent<Options_Script>();
        script.misc = new AudioClip { name = "Apple_Crunch" };
        script.dead = new AudioClip { name = "Horsey_Dead" };
        script.collider = Host.Prefab("Options_Collider");
        script.collider.AddComponent<Collider_Script>();
        BoxCollider box = script.collider.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(50, 50, 50);
        new GameObject("Facebook Object").AddComponent<Facebook_Script>();
    }

    public static GameObject Camera()
    {
        GameObject camera = new GameObject("Main_Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 4.2f;
        camera.AddComponent<MainCamera_Script>();
        return camera;
    }

    static void BuildMenu()
    {
        GameObject camera = Camera();
        camera.AddComponent<Mainmenu_Script>();
        camera.AddComponent<Admob_Script>();
    }

    // The first classic level: the horse on the left, the golden apple on the right, a cat, and
    // walls round the ground.
    public static void BuildLevel()
    {
        Camera();
        Horsey(-4, 0);
        Thing("Golden_Apple", 4, 0, true);
        Cat("Cat", 0, 3);
        Walls();
    }

    // An object at (x, y) with a sprite and a box, a trigger or a solid one.
    public static GameObject Thing(string name, float x, float y, bool trigger, float width = 1, float height = 1)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, 0);
        thing.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        BoxCollider box = thing.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = new Vector3(width, height, 1);
        return thing;
    }

    public static Horsey_Script Horsey(float x, float y)
    {
        GameObject start = new GameObject("Start_Box");
        start.transform.position = new Vector3(x, y, 0);
        GameObject horsey = new GameObject("Horsey");
        horsey.transform.position = start.transform.position;
        horsey.AddComponent<SpriteRenderer>();
        horsey.AddComponent<Rigidbody>();
        Horsey_Script script = horsey.AddComponent<Horsey_Script>();
        script.startBox = start.transform;
        script.horseyBase_Score = 100;
        script.standardHorsey = new Sprite { name = "Horsey" };
        script.movingHorsey = new Sprite { name = "Horsey_Walk" };
        return script;
    }

    public static Enemy_Wandering_Script Cat(string name, float x, float y)
    {
        GameObject cat = Thing(name, x, y, true);
        Cat_Animation_Script animation = cat.AddComponent<Cat_Animation_Script>();
        animation.Cat = cat.GetComponent<SpriteRenderer>().sprite;
        animation.catRunning = new Sprite { name = "Cat_Running" };
        animation.Timer = 0.1f;
        Enemy_Wandering_Script wandering = cat.AddComponent<Enemy_Wandering_Script>();
        wandering.speed = 2;
        return wandering;
    }

    // Walls round a 14 by 8 field, and the ground under it, a "Cube" further back.
    public static void Walls()
    {
        Thing("Wall", 0, 4.5f, false, 16, 1).tag = "Wall";
        Thing("Wall", 0, -4.5f, false, 16, 1).tag = "Wall";
        Thing("Wall", -7.5f, 0, false, 1, 10).tag = "Wall";
        Thing("Wall", 7.5f, 0, false, 1, 10).tag = "Wall";
        Thing("Cube", 0, 0, false, 14, 8).transform.position = new Vector3(0, 0, 2);
    }
}
