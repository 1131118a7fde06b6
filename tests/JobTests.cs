using System;
using UnityEngine;
using Xunit;
using Num = System.Numerics;

// Input, Time and the loop are the engine's statics, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each script is added with AddComponent, its fields set as the inspector would, and driven by
/// the engine's loop at 0.02 s a frame.
/// </summary>
public class JobTests
{
    const KeyCode Up = KeyCode.UpArrow, Down = KeyCode.DownArrow;

    public JobTests() => Engine.Clear();

    static Transform Part(string name, Transform parent = null, float y = 0f, float z = 0f)
    {
        var part = new GameObject(name).transform;
        part.parent = parent;
        part.localPosition = new Vector3(0f, y, z);
        return part;
    }

    static void Frames(int count, params KeyCode[] held)
    {
        for (var i = 0; i < count; i++)
            Engine.Frame(0.02f, held);
    }

    static void AssertAngle(float expected, float actual) =>
        Assert.Equal(0.0, Math.IEEERemainder(actual - expected, 360.0), 0.01);

    static void AssertFacing(Transform a, Transform b)
    {
        var forward = a.rotation * new Vector3(0f, 0f, 1f);
        var toB = new Num.Vector3(b.position.x - a.position.x, b.position.y - a.position.y, b.position.z - a.position.z);
        Assert.Equal(1.0, Num.Vector3.Dot(new Num.Vector3(forward.x, forward.y, forward.z), Num.Vector3.Normalize(toB)), 0.0001);
    }

    static DemoTrailer Trailer(Transform body)
    {
        var demo = new GameObject("trailer rig").AddComponent<DemoTrailer>();
        demo.trailer = body;
        demo.KeyAB_trailer = KeyCode.T;
        demo.KeyFOR_trailer = Up;
        demo.KeyBAK_trailer = Down;
        demo.speedRear_trailer = 30f;
        demo.minValue_trailer = -10f;
        demo.maxValue_trailer = 20f;
        demo.myRotAxis_trailer = DemoTrailer.RotAxis_trailer.ZAxis;
        return demo;
    }

    static DemoTruck Truck(Transform ladle, Transform cover)
    {
        var truck = new GameObject("truck").AddComponent<DemoTruck>();
        truck.cover = cover;
        truck.key_cover = KeyCode.C;
        truck.angelFB_cover = 40f;
        truck.Ladle = ladle;
        truck.KeyAB_Ladle = KeyCode.L;
        truck.KeyFOR_Ladle = Up;
        truck.KeyBAK_Ladle = Down;
        truck.speedRear_Ladle = 30f;
        truck.minValue_Ladle = -10f;
        truck.maxValue_Ladle = 20f;
        return truck;
    }

    static DemoJCRMini Excavator(Transform arm1, Transform arm2)
    {
        var demo = new GameObject("excavator").AddComponent<DemoJCRMini>();
        demo.Arrow1 = arm1;
        demo.KeyAB_Arrow1 = KeyCode.A;
        demo.KeyFOR_Arrow1 = Up;
        demo.KeyBAK_Arrow1 = Down;
        demo.speedRear_Arrow1 = 30f;
        demo.minValue_Arrow1 = -10f;
        demo.maxValue_Arrow1 = 30f;
        demo.Arrow2 = arm2;
        demo.KeyAB_Arrow2 = KeyCode.S;
        demo.KeyFOR_Arrow2 = Up;
        demo.KeyBAK_Arrow2 = Down;
        demo.speedRear_Arrow2 = 20f;
        demo.minValue_Arrow2 = -40f;
        demo.maxValue_Arrow2 = 0f;
        return demo;
    }

    static WheelCollider Collider()
    {
        var collider = new GameObject("collider").AddComponent<WheelCollider>();
        collider.transform.localPosition = new Vector3(1f, 0f, 2f);
        collider.transform.localRotation = Quaternion.Euler(new Vector3(10f, 20f, 30f));
        return collider;
    }

    static trailerWheelAlignment Wheel(WheelCollider collider, bool broken)
    {
        var wheel = new GameObject("wheel").AddComponent<trailerWheelAlignment>();
        wheel.transform.localPosition = new Vector3(5f, 5f, 5f);
        wheel.CorrespondingCollider = collider;
        wheel.broken = broken;
        return wheel;
    }

    [Fact]
    public void TrailerTiltsOnItsAxisWithinLimits()
    {
        var body = Part("body");
        Trailer(body);
        Frames(1, KeyCode.T, Up);
        AssertAngle(0.6f, body.localEulerAngles.z);
        Frames(100, KeyCode.T, Up);
        AssertAngle(20f, body.localEulerAngles.z);
        Frames(1, KeyCode.T, Down);
        AssertAngle(19.4f, body.localEulerAngles.z);
        Frames(100, KeyCode.T, Down);
        AssertAngle(-10f, body.localEulerAngles.z);
        AssertAngle(0f, body.localEulerAngles.x);
    }

    [Fact]
    public void TruckLadleTiltsWithinLimits()
    {
        var ladle = Part("ladle");
        Truck(ladle, Part("cover"));
        Frames(1, KeyCode.L, Up);
        AssertAngle(0.6f, ladle.localEulerAngles.x);
        Frames(100, KeyCode.L, Up);
        AssertAngle(20f, ladle.localEulerAngles.x);
        Frames(100, KeyCode.L, Down);
        AssertAngle(-10f, ladle.localEulerAngles.x);
    }

    [Fact]
    public void TruckCoverEasesTowardEachPress()
    {
        var cover = Part("cover");
        Truck(Part("ladle"), cover);
        Frames(1, KeyCode.C);
        // A normalized lerp of 3 * 0.02 of the way to 40 degrees about -X.
        AssertAngle(-2.36f, cover.localEulerAngles.x);
        Frames(300);
        AssertAngle(-40f, cover.localEulerAngles.x);
    }

    [Fact]
    public void TruckPistonsFaceEachOther()
    {
        var body = Part("body");
        var cover = Part("cover", body, 1f);
        var truck = Truck(Part("ladle", body), cover);
        truck.Piston1 = Part("piston 1", body, 0.5f, -1f);
        truck.Piston2 = Part("piston 2", cover, 0f, -2f);
        Frames(1, KeyCode.C);
        AssertFacing(truck.Piston1, truck.Piston2);
        AssertFacing(truck.Piston2, truck.Piston1);
    }

    [Fact]
    public void ExcavatorArmsMoveTogetherAndAlone()
    {
        var arm1 = Part("arm 1");
        var arm2 = Part("arm 2", arm1, 0f, 2f);
        Excavator(arm1, arm2);
        Frames(1, KeyCode.A, Up);
        AssertAngle(0.6f, arm1.localEulerAngles.x);
        AssertAngle(-0.4f, arm2.localEulerAngles.x);
        Frames(1, KeyCode.A, Down);
        AssertAngle(0f, arm1.localEulerAngles.x);
        AssertAngle(0f, arm2.localEulerAngles.x);
        Frames(200, KeyCode.A, Up);
        AssertAngle(30f, arm1.localEulerAngles.x);
        AssertAngle(-40f, arm2.localEulerAngles.x);
        Frames(1, KeyCode.S, Up);
        AssertAngle(30f, arm1.localEulerAngles.x);
        AssertAngle(-39.6f, arm2.localEulerAngles.x);
        Frames(1, KeyCode.S, Down);
        AssertAngle(-40f, arm2.localEulerAngles.x);
        Frames(300, KeyCode.A, Down);
        AssertAngle(-10f, arm1.localEulerAngles.x);
        AssertAngle(0f, arm2.localEulerAngles.x);
    }

    [Fact]
    public void ExcavatorPistonPairsFaceEachOther()
    {
        var body = Part("body");
        var arm1 = Part("arm 1", body, 1f);
        var arm2 = Part("arm 2", arm1, 0f, 2f);
        var demo = Excavator(arm1, arm2);
        demo.Pis1T = Part("pis 1T", body, 0.5f, 0.5f);
        demo.Pis2T = Part("pis 2T", arm1, 0f, 1f);
        demo.Pis1J = Part("pis 1J", arm1, 0.3f, 0.5f);
        demo.Pis2J = Part("pis 2J", arm2, 0.3f, 1f);
        Frames(50, KeyCode.A, Up);
        AssertFacing(demo.Pis1T, demo.Pis2T);
        AssertFacing(demo.Pis2T, demo.Pis1T);
        AssertFacing(demo.Pis1J, demo.Pis2J);
        AssertFacing(demo.Pis2J, demo.Pis1J);
    }

    [Fact]
    public void WheelTakesItsColliderPose()
    {
        var collider = Collider();
        var wheel = Wheel(collider, false).transform;
        Frames(1);
        Assert.Equal(collider.transform.position.ToString(), wheel.position.ToString());
        Assert.Equal(collider.transform.localEulerAngles.ToString(), wheel.localEulerAngles.ToString());
    }

    [Fact]
    public void KeysWithoutTheirAbKeyMoveNothing()
    {
        var body = Part("body");
        var ladle = Part("ladle");
        var arm1 = Part("arm 1");
        var arm2 = Part("arm 2", arm1);
        Trailer(body);
        Truck(ladle, Part("cover"));
        Excavator(arm1, arm2);
        Frames(10, Up);
        Frames(10, Down);
        foreach (var part in new[] { body, ladle, arm1, arm2 })
            Assert.Equal("(0.00, 0.00, 0.00)", part.localEulerAngles.ToString());
    }

    [Fact]
    public void PartsCarryOnFromTheirStartAngle()
    {
        var body = Part("body");
        var ladle = Part("ladle");
        var arm1 = Part("arm 1");
        body.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 5f));
        ladle.localRotation = Quaternion.Euler(new Vector3(5f, 0f, 0f));
        arm1.localRotation = Quaternion.Euler(new Vector3(5f, 0f, 0f));
        Trailer(body);
        Truck(ladle, Part("cover"));
        Excavator(arm1, Part("arm 2", arm1));
        Frames(1, KeyCode.T, KeyCode.L, KeyCode.A, Up);
        AssertAngle(5.6f, body.localEulerAngles.z);
        AssertAngle(5.6f, ladle.localEulerAngles.x);
        AssertAngle(5.6f, arm1.localEulerAngles.x);
    }

    [Fact]
    public void CoverTogglesOncePerPressAndTurnsBack()
    {
        var cover = Part("cover");
        Truck(Part("ladle"), cover);
        Frames(300, KeyCode.C);
        AssertAngle(-40f, cover.localEulerAngles.x);
        Frames(1);
        Frames(300, KeyCode.C);
        AssertAngle(0f, cover.localEulerAngles.x);
    }

    [Fact]
    public void UnassignedPistonPairIsSkipped()
    {
        var arm1 = Part("arm 1");
        var demo = Excavator(arm1, Part("arm 2", arm1, 0f, 2f));
        demo.Pis1T = Part("pis 1T", null, 0.5f);
        demo.Pis2T = Part("pis 2T", arm1, 0f, 1f);
        demo.Pis1J = Part("pis 1J", arm1);
        Truck(Part("ladle"), Part("cover")).Piston1 = Part("piston 1");
        Frames(5, KeyCode.A, Up);
        AssertFacing(demo.Pis1T, demo.Pis2T);
        Assert.Equal("(0.00, 0.00, 0.00)", demo.Pis1J.localEulerAngles.ToString());
    }

    [Fact]
    public void BrokenWheelKeepsItsPositionButTurns()
    {
        var collider = Collider();
        var wheel = Wheel(collider, true).transform;
        Frames(1);
        Assert.Equal("(5.00, 5.00, 5.00)", wheel.position.ToString());
        Assert.Equal(collider.transform.localEulerAngles.ToString(), wheel.localEulerAngles.ToString());
    }

    [Fact]
    public void EditorUpdateRunsOnlyEditModeClasses()
    {
        var body = Part("body");
        var cover = Part("cover", body, 1f);
        var truck = Truck(Part("ladle", body), cover);
        truck.Piston1 = Part("piston 1", body, 0.5f, -1f);
        truck.Piston2 = Part("piston 2", cover, 0f, -2f);
        var trailer = Part("trailer");
        Trailer(trailer);
        var wheel = Wheel(Collider(), false).transform;
        Engine.EditorUpdate();
        AssertFacing(truck.Piston1, truck.Piston2);
        Assert.Equal("(5.00, 5.00, 5.00)", wheel.position.ToString());
        // The trailer's Start has not run yet, so it takes the angle posed after the editor update.
        trailer.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 5f));
        Frames(1, KeyCode.T, Up);
        AssertAngle(5.6f, trailer.localEulerAngles.z);
    }
}
