// The host's part, as the engine and its scenes would play it: builds the three rigs in code, runs
// one editor update, then plays one typed line of held keys ("50 T UpArrow") at 0.02 s a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

Rigs.Truck();
Rigs.Excavator();
Rigs.Trailer();
Engine.EditorUpdate();
Rigs.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var hasCount = tokens.Length > 0 && int.TryParse(tokens[0], out _);
    var frames = hasCount ? int.Parse(tokens[0]) : 1;
    var held = new List<KeyCode>();
    string unknown = null;
    foreach (var token in hasCount ? tokens[1..] : tokens)
    {
        if (Enum.TryParse(token, true, out KeyCode key) && Enum.IsDefined(key))
            held.Add(key);
        else
            unknown ??= token;
    }
    if (unknown != null)
    {
        Console.WriteLine($"No key named {unknown}: line skipped.");
        continue;
    }
    for (var i = 0; i < frames; i++)
        Engine.Frame(0.02f, held.ToArray());
    Rigs.Print();
}

/// <summary>
/// What the scenes would hold: each rig's objects, parents and inspector fields.
/// </summary>
public static class Rigs
{
    static readonly List<Transform> parts = new List<Transform>();

    static Transform Part(string name, Transform parent, float x, float y, float z)
    {
        var part = new GameObject(name).transform;
        part.parent = parent;
        part.localPosition = new Vector3(x, y, z);
        parts.Add(part);
        return part;
    }

    /// <summary>
    /// L with UpArrow or DownArrow tilts the ladle; C opens or shuts the cover.
    /// </summary>
    public static DemoTruck Truck()
    {
        var body = Part("truck", null, 0f, 0f, 0f);
        var truck = body.gameObject.AddComponent<DemoTruck>();
        truck.cover = Part("cover", body, 0f, 2f, -1f);
        truck.key_cover = KeyCode.C;
        truck.angelFB_cover = 40f;
        truck.Piston1 = Part("piston 1", body, 0f, 1f, -2f);
        truck.Piston2 = Part("piston 2", truck.cover, 0f, 0f, 1f);
        truck.Ladle = Part("ladle", body, 0f, 1f, 3f);
        truck.KeyAB_Ladle = KeyCode.L;
        truck.KeyFOR_Ladle = KeyCode.UpArrow;
        truck.KeyBAK_Ladle = KeyCode.DownArrow;
        truck.speedRear_Ladle = 30f;
        truck.minValue_Ladle = -10f;
        truck.maxValue_Ladle = 20f;
        truck.myRotAxis_Ladle = DemoTruck.RotAxis_Ladle.XAxis;
        return truck;
    }

    /// <summary>
    /// A with UpArrow raises arm 1 and lowers arm 2, with DownArrow the reverse; S with UpArrow or
    /// DownArrow moves arm 2 alone.
    /// </summary>
    public static DemoJCRMini Excavator()
    {
        var body = Part("excavator", null, 10f, 0f, 0f);
        var demo = body.gameObject.AddComponent<DemoJCRMini>();
        demo.Arrow1 = Part("arm 1", body, 0f, 1f, 1f);
        demo.KeyAB_Arrow1 = KeyCode.A;
        demo.KeyFOR_Arrow1 = KeyCode.UpArrow;
        demo.KeyBAK_Arrow1 = KeyCode.DownArrow;
        demo.speedRear_Arrow1 = 30f;
        demo.minValue_Arrow1 = -10f;
        demo.maxValue_Arrow1 = 30f;
        demo.myRotAxis_Arrow1 = DemoJCRMini.RotAxis_Arrow1.XAxis;
        demo.Arrow2 = Part("arm 2", demo.Arrow1, 0f, 0f, 2f);
        demo.KeyAB_Arrow2 = KeyCode.S;
        demo.KeyFOR_Arrow2 = KeyCode.UpArrow;
        demo.KeyBAK_Arrow2 = KeyCode.DownArrow;
        demo.speedRear_Arrow2 = 20f;
        demo.minValue_Arrow2 = -40f;
        demo.maxValue_Arrow2 = 0f;
        demo.myRotAxis_Arrow2 = DemoJCRMini.RotAxis_Arrow2.XAxis;
        demo.Pis1T = Part("pis 1T", body, 0f, 0.5f, 0.5f);
        demo.Pis2T = Part("pis 2T", demo.Arrow1, 0f, 0.3f, 1f);
        demo.Pis1J = Part("pis 1J", demo.Arrow1, 0f, 0.3f, 1.5f);
        demo.Pis2J = Part("pis 2J", demo.Arrow2, 0f, 0.3f, 1f);
        return demo;
    }

    /// <summary>
    /// T with UpArrow or DownArrow tilts the trailer body; the visual wheels start away from their
    /// colliders, and the second one is broken.
    /// </summary>
    public static (DemoTrailer demo, trailerWheelAlignment wheel, trailerWheelAlignment brokenWheel) Trailer()
    {
        var body = Part("trailer", null, 0f, 1f, -10f);
        var demo = body.gameObject.AddComponent<DemoTrailer>();
        demo.trailer = body;
        demo.KeyAB_trailer = KeyCode.T;
        demo.KeyFOR_trailer = KeyCode.UpArrow;
        demo.KeyBAK_trailer = KeyCode.DownArrow;
        demo.speedRear_trailer = 20f;
        demo.minValue_trailer = 0f;
        demo.maxValue_trailer = 45f;
        demo.myRotAxis_trailer = DemoTrailer.RotAxis_trailer.XAxis;
        return (demo, Wheel("wheel", -1f, false), Wheel("broken wheel", 1f, true));
    }

    static trailerWheelAlignment Wheel(string name, float x, bool broken)
    {
        var collider = Part(name + " collider", null, x, 0.4f, -10f).gameObject.AddComponent<WheelCollider>();
        collider.transform.localRotation = Quaternion.Euler(new Vector3(30f, 0f, 0f));
        var wheel = Part(name, null, x * 2f, 0f, -12f).gameObject.AddComponent<trailerWheelAlignment>();
        wheel.CorrespondingCollider = collider;
        wheel.broken = broken;
        return wheel;
    }

    /// <summary>
    /// Every object's name, world position and local Euler angles, rounded.
    /// </summary>
    public static void Print()
    {
        foreach (var part in parts)
            Console.WriteLine($"{part.gameObject.name,-22}{part.position} {part.localEulerAngles}");
        Console.WriteLine();
    }
}
