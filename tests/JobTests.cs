/*
 * Drives each rig from Rigs through the engine's loop and checks the angles and facing read back
 * from the transforms. The constructor first empties the loop. Each test then builds its rigs,
 * which registers their behaviours, plays frames with keys held, and asserts. Expected angles are
 * the rig's speed times the 0.02 s frame, held within the rig's limits. Angles are compared modulo
 * 360 because localEulerAngles wraps to 0..360.
 */
using System;
using UnityEngine;
using Xunit;
using Num = System.Numerics;

// Input, Time and the loop are the engine's statics, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each rig is built as the example builds it, with AddComponent and the inspector's fields, and
/// driven by the engine's loop at 0.02 s a frame.
/// </summary>
public class JobTests
{
    const KeyCode Up = KeyCode.UpArrow, Down = KeyCode.DownArrow;

    /// <summary>
    /// The engine's behaviour list is static, so without this the rigs of earlier tests would keep
    /// running in later ones.
    /// </summary>
    public JobTests() => Engine.Clear();

    /// <summary>
    /// The first played frame also runs each new behaviour's Start before its updates.
    /// </summary>
    static void Frames(int count, params KeyCode[] held)
    {
        for (var i = 0; i < count; i++)
            Engine.Frame(0.02f, held);
    }

    /// <summary>
    /// IEEERemainder folds the difference into -180..180, so a read-back 359.6 passes for an
    /// expected -0.4: the difference is 360, and the remainder is 0.
    /// </summary>
    static void AssertAngle(float expected, float actual) =>
        Assert.Equal(0.0, Math.IEEERemainder(actual - expected, 360.0), 0.01);

    static void AssertFacing(Transform a, Transform b)
    {
        var forward = a.rotation * new Vector3(0f, 0f, 1f);
        var toB = new Num.Vector3(b.position.x - a.position.x, b.position.y - a.position.y, b.position.z - a.position.z);
        // The forward axis must point straight at b: the cosine is within 0.0001 of 1.
        Assert.Equal(1.0, Num.Vector3.Dot(new Num.Vector3(forward.x, forward.y, forward.z), Num.Vector3.Normalize(toB)), 0.0001);
        // Rules out coincident positions, where a direction to b has no meaning.
        Assert.NotEqual(b.position.ToString(), a.position.ToString());
    }

    [Fact]
    public void TrailerTiltsOnItsAxisWithinLimits()
    {
        var body = Rigs.Trailer().demo.trailer;
        // Speed 20 times 0.02 s gives 0.4 degrees a frame.
        Frames(1, KeyCode.T, Up);
        AssertAngle(0.4f, body.localEulerAngles.x);
        // 200 more frames would add 80 degrees, so 45 is the maximum holding.
        Frames(200, KeyCode.T, Up);
        AssertAngle(45f, body.localEulerAngles.x);
        Frames(1, KeyCode.T, Down);
        AssertAngle(44.6f, body.localEulerAngles.x);
        Frames(200, KeyCode.T, Down);
        AssertAngle(0f, body.localEulerAngles.x);
    }

    [Fact]
    public void TruckLadleTiltsWithinLimits()
    {
        var ladle = Rigs.Truck().Ladle;
        // Speed 30 times 0.02 s gives 0.6 degrees.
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
        var cover = Rigs.Truck().cover;
        Frames(1, KeyCode.C);
        // A normalized lerp of 3 * 0.02 of the way to 40 degrees about -X.
        AssertAngle(-2.36f, cover.localEulerAngles.x);
        // No key is held here. The single press above is expected to keep easing the cover to its
        // full 40 degrees.
        Frames(300);
        AssertAngle(-40f, cover.localEulerAngles.x);
    }

    [Fact]
    public void TruckPistonsFaceEachOther()
    {
        var truck = Rigs.Truck();
        Frames(20, KeyCode.C);
        AssertFacing(truck.Piston1, truck.Piston2);
        AssertFacing(truck.Piston2, truck.Piston1);
    }

    [Fact]
    public void ExcavatorArmsMoveTogetherAndAlone()
    {
        var demo = Rigs.Excavator();
        // Arm 1 gains 30 × 0.02 = 0.6 degrees, and arm 2 loses 20 × 0.02 = 0.4.
        Frames(1, KeyCode.A, Up);
        AssertAngle(0.6f, demo.Arrow1.localEulerAngles.x);
        AssertAngle(-0.4f, demo.Arrow2.localEulerAngles.x);
        Frames(200, KeyCode.A, Up);
        AssertAngle(30f, demo.Arrow1.localEulerAngles.x);
        AssertAngle(-40f, demo.Arrow2.localEulerAngles.x);
        // With S, only arm 2 moves, by 0.4 degrees.
        Frames(1, KeyCode.S, Up);
        AssertAngle(30f, demo.Arrow1.localEulerAngles.x);
        AssertAngle(-39.6f, demo.Arrow2.localEulerAngles.x);
        Frames(1, KeyCode.S, Down);
        AssertAngle(-40f, demo.Arrow2.localEulerAngles.x);
        // Each arm ends at its other limit: -10 for arm 1 and 0 for arm 2.
        Frames(300, KeyCode.A, Down);
        AssertAngle(-10f, demo.Arrow1.localEulerAngles.x);
        AssertAngle(0f, demo.Arrow2.localEulerAngles.x);
    }

    [Fact]
    public void ExcavatorPistonPairsFaceEachOther()
    {
        var demo = Rigs.Excavator();
        Frames(50, KeyCode.A, Up);
        AssertFacing(demo.Pis1T, demo.Pis2T);
        AssertFacing(demo.Pis2T, demo.Pis1T);
        AssertFacing(demo.Pis1J, demo.Pis2J);
        AssertFacing(demo.Pis2J, demo.Pis1J);
    }

    [Fact]
    public void WheelTakesItsColliderPose()
    {
        var wheel = Rigs.Trailer().wheel;
        Frames(1);
        var collider = wheel.CorrespondingCollider.transform;
        Assert.Equal(collider.position.ToString(), wheel.transform.position.ToString());
        Assert.Equal(collider.localEulerAngles.ToString(), wheel.transform.localEulerAngles.ToString());
    }

    [Fact]
    public void KeysWithoutTheirAbKeyMoveNothing()
    {
        var truck = Rigs.Truck();
        var excavator = Rigs.Excavator();
        var trailer = Rigs.Trailer().demo;
        // Arrows held without L, A or T must leave every part at zero.
        Frames(10, Up);
        Frames(10, Down);
        foreach (var part in new[] { truck.Ladle, excavator.Arrow1, excavator.Arrow2, trailer.trailer })
            Assert.Equal("(0.00, 0.00, 0.00)", part.localEulerAngles.ToString());
    }

    // A negative start is read back near 360 and must not be clamped to the maximum.
    [Theory]
    [InlineData(5f)]
    [InlineData(-5f)]
    public void PartsCarryOnFromTheirStartAngle(float start)
    {
        var ladle = Rigs.Truck().Ladle;
        var excavator = Rigs.Excavator();
        var trailer = Rigs.Trailer().demo;
        // Lowered so that a start of -5 lies inside the trailer's range.
        trailer.minValue_trailer = -10f;
        foreach (var part in new[] { ladle, excavator.Arrow1, excavator.Arrow2, trailer.trailer })
            part.localRotation = Quaternion.Euler(new Vector3(start, 0f, 0f));
        Frames(1, KeyCode.L, KeyCode.A, KeyCode.T, Up);
        AssertAngle(start + 0.6f, ladle.localEulerAngles.x);
        AssertAngle(start + 0.6f, excavator.Arrow1.localEulerAngles.x);
        // Arm 2's maximum is 0. From 5 it is expected at 0, not at 4.6; from -5 it reaches -5.4.
        AssertAngle(Math.Min(start - 0.4f, 0f), excavator.Arrow2.localEulerAngles.x);
        AssertAngle(start + 0.4f, trailer.trailer.localEulerAngles.x);
    }

    [Fact]
    public void CoverTogglesOncePerPressAndTurnsBack()
    {
        var cover = Rigs.Truck().cover;
        // GetKeyDown is true only on the first of these frames, so holding C toggles once.
        Frames(300, KeyCode.C);
        AssertAngle(-40f, cover.localEulerAngles.x);
        // A frame with no key held lets the next C count as a new press.
        Frames(1);
        Frames(300, KeyCode.C);
        AssertAngle(0f, cover.localEulerAngles.x);
    }

    [Fact]
    public void UnassignedPistonPairIsSkipped()
    {
        var demo = Rigs.Excavator();
        demo.Pis1J = null;
        Rigs.Truck().Piston2 = null;
        // Runs the loops without an exception even though one piston of each of these pairs is
        // missing.
        Frames(5, KeyCode.A, Up);
        AssertFacing(demo.Pis1T, demo.Pis2T);
        // The pair with a missing member keeps its zero rotation.
        Assert.Equal("(0.00, 0.00, 0.00)", demo.Pis2J.localEulerAngles.ToString());
    }

    [Fact]
    public void BrokenWheelKeepsItsPositionButTurns()
    {
        var wheel = Rigs.Trailer().brokenWheel.transform;
        var start = wheel.position.ToString();
        Frames(1);
        Assert.Equal(start, wheel.position.ToString());
        // The 30 degrees come from the collider's rotation about X, set in Rigs.
        AssertAngle(30f, wheel.localEulerAngles.x);
    }

    [Fact]
    public void EditorUpdateRunsOnlyEditModeClasses()
    {
        var truck = Rigs.Truck();
        var excavator = Rigs.Excavator();
        var (trailer, wheel, _) = Rigs.Trailer();
        var start = wheel.transform.position.ToString();
        // Runs only classes marked ExecuteInEditMode, with no FixedUpdate.
        Engine.EditorUpdate();
        AssertFacing(truck.Piston1, truck.Piston2);
        AssertFacing(excavator.Pis2J, excavator.Pis1J);
        Assert.Equal(start, wheel.transform.position.ToString());
        // The trailer's Start has not run yet, so it takes the angle posed after the editor update.
        trailer.trailer.localRotation = Quaternion.Euler(new Vector3(5f, 0f, 0f));
        // This played frame runs the trailer's Start before its updates, so the trailer moves from
        // 5 to 5.4 degrees.
        Frames(1, KeyCode.T, Up);
        AssertAngle(5.4f, trailer.trailer.localEulerAngles.x);
    }
}
