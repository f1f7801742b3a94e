// Stand-in for the Unity engine's 2D physics, renderer bounds and orthographic camera: every sprite and
// collider is a box on its transform's position, one unit square scaled by lossyScale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class Collider2D : Component
    {
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float gravityScale = 1;
        public Vector2 velocity;

        /// <summary>A change of velocity of force / mass over one frame.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.deltaTime;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        const float touch = 1e-4f;
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        /// <summary>How far two boxes overlap along each axis; negative where they are apart.</summary>
        static (float x, float y) Overlap(Bounds a, Bounds b) =>
            (Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), Math.Min(a.max.y - b.min.y, b.max.y - a.min.y));

        /// <summary>Moves the bodies, pushes them out of colliders that have no body, and sends OnCollisionEnter2D
        /// to both objects of each pair that touches now and did not the frame before.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            var live = EngineLoop.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider2D>() != null).ToList();
            var bodies = EngineLoop.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                Collider2D box = body.GetComponent<Collider2D>();
                if (box == null)
                {
                    continue;
                }
                foreach (GameObject other in live.Where(o => o != body.gameObject))
                {
                    Bounds a = box.bounds, b = other.GetComponent<Collider2D>().bounds;
                    var (x, y) = Overlap(a, b);
                    if (x < -touch || y < -touch || now.Contains((other, body.gameObject)))
                    {
                        continue;
                    }
                    now.Add((body.gameObject, other));
                    if (x <= 0 || y <= 0 || other.GetComponent<Rigidbody2D>() != null)
                    {
                        continue;
                    }
                    Vector3 p = body.transform.position;
                    if (x < y)
                    {
                        float side = a.center.x < b.center.x ? -1 : 1;
                        p.x += side * x;
                        body.velocity.x = body.velocity.x * side < 0 ? 0 : body.velocity.x;
                    }
                    else
                    {
                        float side = a.center.y < b.center.y ? -1 : 1;
                        p.y += side * y;
                        body.velocity.y = body.velocity.y * side < 0 ? 0 : body.velocity.y;
                    }
                    body.transform.position = p;
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                a.components.ToList().ForEach(c => EngineLoop.Send(c, "OnCollisionEnter2D", new Collision2D { gameObject = b }));
                b.components.ToList().ForEach(c => EngineLoop.Send(c, "OnCollisionEnter2D", new Collision2D { gameObject = a }));
            }
            touching = now;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
    }

    public static class GeometryUtility
    {
        /// <summary>The four sides of the camera's view rectangle, facing in.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 p = camera.transform.position;
            float h = camera.orthographicSize, w = h * camera.aspect;
            return new[]
            {
                new Plane(new Vector3(1, 0), w - p.x), new Plane(new Vector3(-1, 0), w + p.x),
                new Plane(new Vector3(0, 1), h - p.y), new Plane(new Vector3(0, -1), h + p.y),
            };
        }

        /// <summary>True when the box is inside the planes or crosses them.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(plane =>
        {
            Vector3 n = plane.normal, c = bounds.center, e = bounds.extents;
            return n.x * c.x + n.y * c.y + n.z * c.z + Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z + plane.distance >= 0;
        });
    }
}
