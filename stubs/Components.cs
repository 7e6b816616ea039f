// Stand-in for Unity's built-in components and assets (Unity is not on these machines): Camera,
// Collider, SphereCollider, CharacterController, Material and Texture2D. Nothing is drawn; the
// ground is the plane y = 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The camera on the object named "Main Camera".</summary>
        public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        readonly HashSet<SphereCollider> inside = new HashSet<SphereCollider>();

        public bool isGrounded { get; private set; }

        /// <summary>Moves it, stopping on the ground, then sends OnTriggerEnter(itself) to each
        /// trigger it has newly come within radius of.</summary>
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            isGrounded = position.y <= 0f;
            if (isGrounded)
                position.y = 0f;
            transform.position = position;
            foreach (var trigger in Engine.All<SphereCollider>())
            {
                if (!trigger.isTrigger)
                    continue;
                if ((trigger.transform.position - position).magnitude > trigger.radius)
                    inside.Remove(trigger);
                else if (inside.Add(trigger))
                    Engine.Broadcast(trigger.gameObject, "OnTriggerEnter", this);
            }
        }
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
    }

    public class Texture2D : Object
    {
    }
}
