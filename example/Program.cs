// Does the engine's part: builds the level a scene would hold and runs its frames.
using System;
using System.Linq;
using UnityEngine;

public static class Level
{
    public static int Main(string[] args)
    {
        // Only the first argument can switch music on; "music" given later is not a step and fails
        // the check below.
        bool music = args.FirstOrDefault() == "music";
        string[] steps = args.Skip(music ? 1 : 0).ToArray();
        // Split() with no arguments splits on white space into the five steps; with no steps at
        // all the level is still built, nothing is printed and 0 is returned.
        if (steps.Any(step => !"- L R B J".Split().Contains(step)))
        {
            Console.Error.WriteLine("usage: [music] STEP...  (STEP: - L R B J)");
            return 2;
        }
        Bear bear = Build();
        // The music setting is written after Build and before the first frame runs.
        if (music)
            PlayerPrefs.SetInt("MusicValue", 1);
        for (int second = 1; second <= steps.Length; second++)
        {
            // Each step runs its default 60 frames, which is one second of game time while
            // Time.timeScale stays 1.
            Run(steps[second - 1]);
            Vector3 at = bear.transform.position;
            Console.WriteLine($"{second}s x={at.x:0.00} z={at.z:0.00} heading={bear.transform.eulerAngles.y:0.0} speedincrement={bear.speedincrement} coins={Constants.totalCoins} " +
                $"humans={GameObject.FindGameObjectsWithTag("Humans").Length} gameOver={Constants.isGameOver} missionFailed={Constants.isMissionFailed}");
        }
        return 0;
    }

    // Frames of a step, a second by default: its touch held throughout, a jump pressed at the first.
    public static void Run(string step, int frames = 60)
    {
        // L touches (100, 100) and R (300, 100), which the HUD camera at x 1000 turns into rays at
        // x 1100 and 1300, the two buttons; B touches (600, 60), 40 below the joystick centre, an
        // offset of (0, -0.8) after dividing by radius 50.
        Vector2 touch = new Vector2(step == "L" ? 100 : step == "R" ? 300 : 600, step == "B" ? 60 : 100);
        // Steps - and J hold no touch, so their frames see touchCount 0.
        Input.touches = "LRB".Contains(step) ? new[] { new Touch { position = touch } } : new Touch[0];
        for (int frame = 0; frame < frames; frame++)
        {
            // Cleared after the first frame so GetButtonDown reports the jump once, not on all 60
            // frames.
            Input.buttonDown = step == "J" && frame == 0 ? "Jump" : null;
            Engine.Frame();
        }
    }

    // A street along +z between buildings: two humans, a checkpoint, a fence. On the HUD, away from it,
    // the screen point (x, y) is at (1000 + x, y).
    public static Bear Build()
    {
        Constants.Reset();
        // Centre y -0.5 and height 1 put the ground's top at y 0; it spans x -15 to 15 and z -10
        // to 70.
        Box("Ground", "Untagged", 0, -0.5f, 30, 30, 1, 80);
        // Buildings at x -10 and 10, 6 wide, leave the street between x -7 and 7.
        Box("LeftBuilding", "LeftBuilding", -10, 10, 30, 6, 20, 80);
        Box("RightBuilding", "RightBuilding", 10, 10, 30, 6, 20, 80);
        Human(0, 8, 10);
        Human(0, 16, 18);
        // As a trigger it is skipped as ground by Move and raises OnTriggerEnter rather than
        // OnCollisionEnter.
        Box("CheckPoint", "CheckPoint", 0, 1, 24, 10, 2, 1).isTrigger = true;
        // A solid box spanning y 0 to 1 across the whole street at z 32.
        Box("Fence", "Hurdles", 0, 0.5f, 32, 10, 1, 0.5f);
        Box("LeftButton", "leftbutton", 1100, 100, 5, 100, 100, 1);
        Box("RightButton", "rightbutton", 1300, 100, 5, 100, 100, 1);
        GameObject joystick = Point("JoyStick", 600, 100, 0);
        joystick.AddComponent<JoyStick>().radius = 50;

        GameObject player = Point("MainPlayer", 0, 1, 0);
        Bear bear = player.AddComponent<Bear>();
        // A controller 2 high centred at y 1 has its bottom at y 0, on the ground's top.
        player.GetComponent<CharacterController>().size = new Vector3(1, 2, 2);
        // The blood object leaves the scene at once, so it gets no frames and Find("Blood") misses
        // it.
        player.AddComponent<BullCollisionScript>().blood = Engine.TakeOut(new GameObject("Blood"));
        player.AddComponent<AudioSource>();
        player.AddComponent<Animation>();
        Camera hud = Point("HudCamera", 1000, 0, 0).AddComponent<Camera>();
        (bear.BearObject, bear.hudcamera, bear.moveJoystickObject, bear.jumpSpeed) = (player, hud, joystick, 8);

        GameObject broadcaster = new GameObject("Broadcaster");
        broadcaster.AddComponent<EventBroadcaster>();
        EnemyController enemies = broadcaster.AddComponent<EnemyController>();
        // The enemy template and its limbs leave the scene, but its nodes at z 40 and 20 stay and
        // become generateposition.
        GameObject enemy = Engine.TakeOut(Human(-5, 20, 40));
        (enemies.enemy, enemies.generateposition) = (new[] { enemy }, enemy.GetComponent<Way_Points>().nodes.Select(node => node.gameObject).ToArray());
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.enemyHitSounds = new[] { new AudioClip { name = "Hit1" }, new AudioClip { name = "Hit2" } };
        manager.gameOverSound = new AudioClip { name = "GameOver" };
        return bear;
    }

    // Walks from z to nodeZ and back; two limbs go limp when it is hit.
    static GameObject Human(float x, float z, float nodeZ)
    {
        GameObject human = Box("Human", "Humans", x, 1, z, 1, 2, 1).gameObject;
        human.AddComponent<Animation>();
        // The far node comes first, so a human starting at z walks to nodeZ at 0.5 units a second
        // and then back.
        Way_Points way = human.AddComponent<Way_Points>();
        (way.nodes, way.speed) = (new[] { Point("Node", x, 1, nodeZ).transform, Point("Node", x, 1, z).transform }, 0.5f);
        foreach (string limb in new[] { "Arm", "Leg" })
        {
            Rigidbody body = Point(limb, x, 1, z).AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.transform.SetParent(human.transform);
        }
        return human;
    }

    static Collider Box(string name, string tag, float x, float y, float z, float width, float height, float depth)
    {
        Collider box = Point(name, x, y, z).AddComponent<Collider>();
        (box.gameObject.tag, box.size) = (tag, new Vector3(width, height, depth));
        return box;
    }

    static GameObject Point(string name, float x, float y, float z)
    {
        GameObject point = new GameObject(name);
        point.transform.position = new Vector3(x, y, z);
        return point;
    }
}
