/*
 * Checks the ball, arrow, camera, cup, stroke counter and menu scripts by building holes with
 * Host.Build and sending them messages, either directly or through Host.Frame and Host.Shot.
 * Results are read back from components, from the static Input, SceneManager and Application
 * state, and from console output captured in log. Because that state is static, the constructor
 * resets it before each test. Tests that only send Update to the ball leave out the host's
 * physics, so the pending force can still be inspected.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Everything written to Console, such as the hit and hole-out messages, collects here for
    /// Assert.Contains.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit constructs the class anew for each test, so this reset runs before every one.
    /// </summary>
    public JobTests()
    {
        Input.held.Clear();
        Input.released.Clear();
        Input.axes.Clear();
        SceneManager.loadedScene = null;
        Application.quitRequested = false;
        Console.SetOut(log);
    }

    /// <summary>
    /// Two vectors match when they are less than 0.001 apart.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    // Updates the ball with Space held for the given frames, then once with Space released.
    static void HoldAndRelease(GameObject ball, int frames)
    {
        // Only the ball is updated and Frame is never called, so the force from the release stays
        // in rb.force instead of being applied and cleared.
        Input.held.Add(KeyCode.Space);
        for (int i = 0; i < frames; i++) ball.SendMessage("Update");
        Input.held.Clear();
        Input.released.Add(KeyCode.Space);
        ball.SendMessage("Update");
        Input.released.Clear();
    }

    [Theory]
    [InlineData("L1")]
    [InlineData("L2")]
    [InlineData("L3")]
    public void AimShowsArrowAheadOfBallOnFlatCameraDirection(string scene)
    {
        Hole hole = Host.Build(scene);
        hole.Camera.transform.position = new Vector3(3, 5, -4); // flat direction to the ball: (-0.6, 0, 0.8)
        Host.Frame(hole);
        Assert.True(hole.Arrow.activeSelf);
        // The arrow sits 0.3 along the flat direction: 0.3 × (-0.6, 0, 0.8) gives (-0.18, 0,
        // 0.24).
        Near(new Vector3(-0.18f, 0, 0.24f), hole.Arrow.transform.position);
        // Euler(90, -angle, 0): the arrow's forward points down, its up along the turned direction.
        Near(new Vector3(0, -1, 0), hole.Arrow.transform.forward);
        Near(new Vector3(-0.8f, 0, -0.6f), hole.Arrow.transform.rotation * Vector3.up);
    }

    [Theory]
    [InlineData("L1")]
    [InlineData("L2")]
    [InlineData("L3")]
    public void HoldingSpaceChargesAndReleaseHitsTheBall(string scene)
    {
        Hole hole = Host.Build(scene);
        hole.Camera.transform.position = new Vector3(3, 5, -4);
        var rb = hole.Ball.GetComponent<Rigidbody>();
        HoldAndRelease(hole.Ball, 30); // 0.5 s held: force 50
        // A force of 50 along (-0.6, 0, 0.8) gives (-30, 0, 40).
        Near(new Vector3(-30, 0, 40), rb.force);
        Assert.Contains("Ball hit with force: 50", log.ToString());
        Assert.False(hole.Arrow.activeSelf);
        Assert.True(hole.Ball.GetComponent<AudioSource>().isPlaying);

        // Clearing the force lets the second release show only what it adds.
        rb.force = Vector3.zero;
        HoldAndRelease(hole.Ball, 0); // the charge was reset by the hit
        Near(Vector3.zero, rb.force);
    }

    [Theory]
    [InlineData("L1")]
    [InlineData("L2")]
    [InlineData("L3")]
    public void RollingBallNeitherChargesNorHitsAndSlowBallIsSnappedToRest(string scene)
    {
        Hole hole = Host.Build(scene);
        var rb = hole.Ball.GetComponent<Rigidbody>();
        Input.held.Add(KeyCode.Space);
        hole.Ball.SendMessage("Update"); // a frame of charge at rest, dropped once the ball rolls
        rb.velocity = new Vector3(0, 0, 0.25f);
        HoldAndRelease(hole.Ball, 30);
        // The velocity is unchanged, because no hit was applied and a speed of 0.25 is not snapped
        // to rest.
        Near(new Vector3(0, 0, 0.25f), rb.velocity);
        Assert.False(hole.Arrow.activeSelf);
        Assert.False(hole.Ball.GetComponent<AudioSource>().isPlaying);

        Input.held.Add(KeyCode.Space);
        hole.Ball.SendMessage("Update"); // still rolling: no charge
        rb.velocity = new Vector3(0, 0, 0.19f);
        rb.angularVelocity = new Vector3(1, 0, 0);
        hole.Ball.SendMessage("Update"); // snapped to rest, then one frame of charge
        Assert.Equal(Vector3.zero, rb.velocity);
        Assert.Equal(Vector3.zero, rb.angularVelocity);
        Assert.True(hole.Arrow.activeSelf);
        HoldAndRelease(hole.Ball, 0);
        // With the camera where Build puts it, the flat direction is +z, so one charged frame
        // gives 100 / 60, about 1.67, along z.
        Near(new Vector3(0, 0, 100 * Host.FrameTime), rb.force);
    }

    [Theory]
    [InlineData("L1", "L2")]
    [InlineData("L2", "L3")]
    [InlineData("L3", "Menu")]
    public void HoleOutStopsAndDestroysBallAndLoadsNextScene(string scene, string next)
    {
        Hole hole = Host.Build(scene);
        var rb = hole.Ball.GetComponent<Rigidbody>();
        hole.Ball.transform.position = new Vector3(0, 0, 2.9f);
        rb.velocity = new Vector3(0, 0, 1);
        // After one frame the ball is about 0.08 from the cup, inside Host.CupRadius.
        Host.Frame(hole); // rolls over the hole at (0, 0, 3)
        Assert.Equal(Vector3.zero, rb.velocity);
        Assert.True(hole.Ball.destroyed);
        // This requires a logged line that ends in In.
        Assert.Contains("In" + Environment.NewLine, log.ToString());
        Assert.Equal(next, SceneManager.loadedScene);
    }

    [Fact]
    public void HoleSoundPlaysWhenTheBallEnters()
    {
        Hole hole = Host.Build("L1");
        // The trigger is sent by hand, without a frame or a moving ball.
        hole.Cup.SendMessage("OnTriggerEnter", hole.Ball.GetComponent<Collider>());
        Assert.True(hole.Cup.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EachShotCountsAStrokeButNoReleaseWhileRolling()
    {
        Hole hole = Host.Build("L1");
        // 0.2 s held is 12 frames, and each Shot runs until the ball rests, so the second shot
        // starts from rest.
        Host.Shot(hole, 0.2f);
        Host.Shot(hole, 0.2f);
        Assert.Equal("Stroke: 2", hole.Text.GetComponent<TMP_Text>().text);
        hole.Ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        // A release while the ball moves at speed 1 must leave the count at 2.
        Input.released.Add(KeyCode.Space);
        Host.Frame(hole);
        Assert.Equal(2, hole.Text.GetComponent<StrokeCounter>().pointCount);
    }

    [Fact]
    public void ArrowStartsTurnedThenLooksAtTheCursorWithHeight180()
    {
        Hole hole = Host.Build("L1"); // sends Start
        Near(new Vector3(0, -1, 0), hole.Arrow.transform.forward); // Euler(90, 180, 0)
        Near(new Vector3(0, 0, -1), hole.Arrow.transform.rotation * Vector3.up);

        hole.Arrow.transform.position = new Vector3(1, 0, 1); // 5 units deeper than the camera
        foreach (float x in new[] { 0f, Camera.screenWidth })
        {
            Input.mousePosition = new Vector3(x, 300, 0);
            hole.Arrow.SendMessage("Update");
            Vector3 cursor = Camera.main.ScreenToWorldPoint(new Vector3(x, 300, 5));
            // Both screen edges are tried, and the expected forward runs from the arrow toward the
            // cursor's world point with its height set to 180, so it stays nearly upright.
            Near(new Vector3(cursor.x - 1, 180, cursor.z - 1).normalized, hole.Arrow.transform.forward);
        }
    }

    [Fact]
    public void CameraTurnsWithMouseWithinPitchLimitAndMovesOnGround()
    {
        Hole hole = Host.Build("L1");
        Transform camera = hole.Camera.transform;
        Input.axes["Mouse X"] = 45; // times sensitivity 2: yaw 90
        Input.axes["Mouse Y"] = 60; // pitch 120, held at 89.9
        hole.Camera.SendMessage("Update");
        float pitch = 89.9f * Mathf.Deg2Rad;
        // Yaw 90 turns forward to +x, and the clamped pitch tilts it up by 89.9 degrees.
        Near(new Vector3(MathF.Cos(pitch), MathF.Sin(pitch), 0), camera.forward);

        Input.axes.Clear();
        Input.axes["Vertical"] = 1;
        Input.axes["Horizontal"] = 0.5f;
        Vector3 start = camera.position;
        hole.Camera.SendMessage("Update");
        // Moves follow only the flat directions: after yaw 90, forward is +x and right is -z, so
        // one frame at speed 3 moves the camera by (0.05, 0, -0.025) and its height stays the
        // same.
        Near(start + new Vector3(1, 0, -0.5f) * (3 * Host.FrameTime), camera.position);
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        var menu = new GameObject("Menu");
        var play = menu.AddComponent<Play>();
        var frame = menu.AddComponent<MenuFrame>();
        frame.gameSceneName = "L2";
        play.PlayGame();
        Assert.Equal("L1", SceneManager.loadedScene);
        // MenuFrame loads whatever gameSceneName holds, while Play.PlayGame went to L1.
        frame.Play();
        Assert.Equal("L2", SceneManager.loadedScene);
        play.Quit();
        Assert.True(Application.quitRequested);
        // The flag is cleared so that the second Quit is seen on its own.
        Application.quitRequested = false;
        frame.Quit();
        Assert.True(Application.quitRequested);
    }
}
