using System;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one class, each test from a fresh scene.
public class PlantTests
{
    /// <summary>
    /// The camera's starting distance from the origin, sqrt(36 + 169) = sqrt(205), about 14.32.
    /// </summary>
    static readonly float start = MathF.Sqrt(6 * 6 + 13 * 13);

    static Vector3 Cam => GameObject.Find("Main Camera").transform.position;
    static GameObject Plant => GameObject.FindWithTag("Player");

    static Touch T(TouchPhase phase, float x, float dx = 0) =>
        new Touch { phase = phase, position = new Vector2(x, 100), deltaPosition = new Vector2(dx, 0) };

    /// <summary>
    /// Clearing first makes Frame() with no arguments a frame with no fingers down.
    /// </summary>
    static void Frame(params Touch[] touches)
    {
        Input.touches.Clear();
        Input.touches.AddRange(touches);
        Scene.Frame();
    }

    /// <summary>
    /// The first frame runs each behaviour's Start before PlantInit arrives, and the second lets
    /// Update run with the new plant in the scene.
    /// </summary>
    static void Init()
    {
        Host.BuildScene();
        Frame();
        Scene.UnitySendMessage("ListenManager", "PlantInit", "12");
        Frame();
    }

    /// <summary>
    /// With one finger moved 10 pixels in x, DragOrbitsCamera expects a turn of 3 degrees around
    /// the vertical.
    /// </summary>
    static void Drag()
    {
        Frame(T(TouchPhase.Began, 100));
        Frame(T(TouchPhase.Moved, 120, 10));
    }

    [Fact]
    public void PlantInitShowsPhaseModelAndAimsCamera()
    {
        // Before any plant: no error, and a drag leaves the camera where it is.
        var err = new System.IO.StringWriter();
        Console.SetError(err);
        Host.BuildScene();
        Drag();
        Assert.Equal("", err.ToString());
        Assert.Equal(new Vector3(0, 6, -13), Cam);

        Init();
        Assert.Equal("flower2(Clone)", Plant.name);
        Assert.Single(Scene.objects, g => g.tag == "Player");
        // The camera keeps its distance, has x 0 and is raised to 25 degrees elevation.
        Assert.Equal(start, Cam.magnitude, 3);
        Assert.Equal(0, Cam.x, 3);
        Assert.Equal(start * MathF.Sin(25 * Mathf.Deg2Rad), Cam.y, 3);
    }

    [Fact]
    public void GrowUpSwapsModelAndAimsAgain()
    {
        Init();
        Drag();
        Scene.UnitySendMessage("ListenManager", "GrowUp", "3");
        Frame();
        Assert.Equal("flower3(Clone)", Plant.name);
        Assert.Single(Scene.objects, g => g.tag == "Player");
        Assert.Equal(0, Cam.x, 3);
    }

    [Fact]
    public void GrowUpIgnoresSamePhaseAndAboveMax()
    {
        Init();
        Drag();
        var model = Plant;
        var cam = Cam;
        foreach (var msg in new[] { "2", "5" })
        {
            Scene.UnitySendMessage("ListenManager", "GrowUp", msg);
            Frame();
            Assert.Same(model, Plant);
            Assert.Equal(cam, Cam);
        }
    }

    [Fact]
    public void DragOrbitsCamera()
    {
        Init();
        Drag();
        Assert.Equal(start, Cam.magnitude, 3);
        Assert.Equal(start * MathF.Sin(3 * Mathf.Deg2Rad) * MathF.Cos(25 * Mathf.Deg2Rad), Cam.x, 3);
    }

    [Fact]
    public void PinchApartComesNearer()
    {
        Init();
        Frame(T(TouchPhase.Began, 100), T(TouchPhase.Began, 200));
        // The finger spread grows from 100 to 120 pixels, and the expected distance drops by 1.6.
        Frame(T(TouchPhase.Moved, 90), T(TouchPhase.Moved, 210));
        Assert.Equal(start - 1.6f, Cam.magnitude, 3);
    }

    [Fact]
    public void PinchHoldsDistanceBetween10And20()
    {
        Init();
        Frame(T(TouchPhase.Began, 100), T(TouchPhase.Began, 200));
        // A spread of 300 would bring the camera well inside 10, so the distance stops at 10. The
        // spread of 20 in the next frame stops it at 20.
        Frame(T(TouchPhase.Moved, 0), T(TouchPhase.Moved, 300));
        Assert.Equal(10, Cam.magnitude, 3);
        Frame(T(TouchPhase.Moved, 140), T(TouchPhase.Moved, 160));
        Assert.Equal(20, Cam.magnitude, 3);
    }
}
