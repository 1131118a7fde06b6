// A stand-in for the engine, not the engine: scene objects and their components, with no scale
// and no physics simulation.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this as Transform ?? gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject
    {
        public string name;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        /// <summary>
        /// Creates the component on this object; a behaviour is handed to the engine's loop.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }
    }

    /// <summary>
    /// A pose held relative to the parent that the host sets, so a child follows its parent.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 localEulerAngles => localRotation.eulerAngles;

        public Vector3 position
        {
            get => parent == null ? localPosition : Vector3.From(parent.position.numerics + (parent.rotation * localPosition).numerics);
            set => localPosition = parent == null ? value
                : Vector3.From(Num.Vector3.Transform(value.numerics - parent.position.numerics, Num.Quaternion.Inverse(parent.rotation.value)));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : new Quaternion(Num.Quaternion.Inverse(parent.rotation.value) * value.value);
        }

        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);

        /// <summary>
        /// Turns +Z toward worldPosition, with +Y as near worldUp as it can be.
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var world = Num.Matrix4x4.CreateWorld(Num.Vector3.Zero, position.numerics - worldPosition.numerics, worldUp.numerics);
            rotation = new Quaternion(Num.Quaternion.CreateFromRotationMatrix(world));
        }
    }

    /// <summary>
    /// Suspension and wheel spin are not simulated: the collider's pose is its own transform's,
    /// which the host moves.
    /// </summary>
    public class WheelCollider : Component
    {
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute { }
}
