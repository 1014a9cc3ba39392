/*
 * Builds one playable hole from plain objects and drives it from the console. Build wires the
 * components, picking the ball script by scene name, and then sends Start. Frame sends Update in
 * Hole.All order and then moves the ball itself, and Shot sets the static Input keys around a run
 * of frames. Main goes from the menu into the loaded scene and takes one shot per argument,
 * rebuilding whenever the ball is destroyed.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The objects of one hole, as its scene would hold them, in the order they get their messages.
public record Hole(GameObject Camera, GameObject Arrow, GameObject Ball, GameObject Cup, GameObject Text)
{
    /// <summary>
    /// A fresh array is built on each call, and its order is the order in which Start and Update
    /// reach the objects, so the camera updates before the arrow and ball.
    /// </summary>
    public GameObject[] All => new[] { Camera, Arrow, Ball, Cup, Text };
}

// Does Unity's part: see README.md. Run: dotnet run --project example -- 1.5 1 2
public static class Host
{
    public const float FrameTime = 1f / 60, Friction = 0.5f, CupRadius = 0.2f;

    public static Hole Build(string scene)
    {
        Time.deltaTime = FrameTime;
        var camera = new GameObject("Main Camera");
        // Each new Camera becomes Camera.main, so every Build makes its own camera the main one.
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        camera.transform.position = new Vector3(0, 2, -4);

        var arrow = new GameObject("Arrow");
        arrow.AddComponent<Arrow>();

        var ball = new GameObject("Ball");
        ball.AddComponent<Collider>();
        var rb = ball.AddComponent<Rigidbody>();
        var hitSound = ball.AddComponent<AudioSource>();
        switch (scene)
        {
            case "L1": var b1 = ball.AddComponent<Ball>(); b1.RB = rb; b1.Arrow = arrow.transform; b1.GolfBallHitSound = hitSound; break;
            case "L2": var b2 = ball.AddComponent<Ball2>(); b2.RB = rb; b2.Arrow = arrow.transform; b2.GolfBallHitSound = hitSound; break;
            // Any scene name other than L1 and L2, L3 included, gets Ball3.
            default: var b3 = ball.AddComponent<Ball3>(); b3.RB = rb; b3.Arrow = arrow.transform; b3.GolfBallHitSound = hitSound; break;
        }

        var cup = new GameObject("Hole");
        cup.AddComponent<Collider>();
        cup.AddComponent<insound>().g = cup.AddComponent<AudioSource>();
        cup.transform.position = new Vector3(0, 0, 3);

        var text = new GameObject("Stroke Text");
        var counter = text.AddComponent<StrokeCounter>();
        counter.stroke = text.AddComponent<TMP_Text>();
        counter.RB = rb;

        var hole = new Hole(camera, arrow, ball, cup, text);
        // Start goes out only after every field above is wired.
        foreach (GameObject o in hole.All) o.SendMessage("Start");
        return hole;
    }

    // One frame: Update to every object, then the host's physics and the hole's trigger.
    public static void Frame(Hole hole)
    {
        foreach (GameObject o in hole.All) o.SendMessage("Update");
        // Once the ball is destroyed by holing out, no physics runs and no trigger is checked.
        if (hole.Ball.destroyed) return;
        var rb = hole.Ball.GetComponent<Rigidbody>();
        // A force of 50 gives a speed of 1, and the force is cleared so that it applies only once.
        rb.velocity += rb.force * 0.02f; // one 0.02 s step on mass 1
        rb.force = Vector3.zero;
        // Speed drops by 0.5/60 each frame and stops at 0 rather than reversing, so a ball at
        // speed 1 rests after 120 frames, about 1 unit on.
        rb.velocity = rb.velocity.normalized * Math.Max(0, rb.velocity.magnitude - Friction * FrameTime);
        hole.Ball.transform.position += rb.velocity * FrameTime;
        // Starting at (0, 0, 2.9) with speed 1, the ball is about 0.08 from the cup after one
        // frame, inside the 0.2 radius.
        if ((hole.Ball.transform.position - hole.Cup.transform.position).magnitude < CupRadius)
        {
            hole.Ball.SendMessage("OnTriggerEnter", hole.Cup.GetComponent<Collider>());
            hole.Cup.SendMessage("OnTriggerEnter", hole.Ball.GetComponent<Collider>());
            if (hole.Cup.GetComponent<AudioSource>().isPlaying) Console.WriteLine("Hole sound plays");
        }
    }

    // Holds Space for the given seconds, releases it, and runs frames until the ball rests or is holed.
    public static void Shot(Hole hole, float seconds)
    {
        Input.held.Add(KeyCode.Space);
        // Math.Round(1.5 / FrameTime) gives 90 held frames.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame(hole);
        Input.held.Clear();
        // Space counts as released for exactly one frame.
        Input.released.Add(KeyCode.Space);
        Frame(hole);
        Input.released.Clear();
        while (!hole.Ball.destroyed && hole.Ball.GetComponent<Rigidbody>().velocity.magnitude > 0) Frame(hole);
    }

    public static void Main(string[] args)
    {
        Console.WriteLine("Scene: Menu");
        var menu = new GameObject("Menu");
        menu.AddComponent<Play>();
        menu.SendMessage("PlayGame");
        Console.WriteLine("Scene: " + SceneManager.loadedScene);
        Hole hole = Build(SceneManager.loadedScene);
        foreach (string arg in args)
        {
            // InvariantCulture parses 1.5 the same way in every locale.
            Shot(hole, float.Parse(arg, CultureInfo.InvariantCulture));
            Console.WriteLine(hole.Text.GetComponent<TMP_Text>().text + ", ball at " + hole.Ball.transform.position);
            // Only a holed, destroyed ball moves on to the scene that was loaded meanwhile.
            if (!hole.Ball.destroyed) continue;
            Console.WriteLine("Scene: " + SceneManager.loadedScene);
            if (SceneManager.loadedScene == "Menu") break;
            hole = Build(SceneManager.loadedScene);
        }
    }
}
