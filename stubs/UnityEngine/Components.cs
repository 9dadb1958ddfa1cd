// A stand-in for the Unity engine: the camera, renderers and colliders, with only the members the
// project calls. There is no drawing: a renderer keeps what it was given.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        // The first camera in the scene.
        public static Camera main
        {
            get { return Engine.Components<Camera>(Engine.roots).FirstOrDefault(); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float dy = orthographicSize;
            float dx = dy * Screen.width / Screen.height;
            Vector3 offset = new Vector3((2f * position.x / Screen.width - 1f) * dx, (2f * position.y / Screen.height - 1f) * dy, 0f);
            return new Ray(transform.position + offset, new Vector3(0f, 0f, 1f));
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[0];
        public float widthMultiplier = 1f;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public void BakeMesh(Mesh mesh)
        {
            mesh.vertices = (Vector3[])positions.Clone();
            mesh.width = widthMultiplier;
        }
    }

    /// <summary>
    /// A baked line, kept as its positions and its width.
    /// </summary>
    public class Mesh : Object
    {
        internal Vector3[] vertices = new Vector3[0];
        internal float width;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>
    /// Rays run along z, as the camera casts them, so a collider is hit where it covers the ray's
    /// x and y.
    /// </summary>
    public class Collider : Component
    {
        internal virtual bool Covers(Vector3 point)
        {
            return false;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool Covers(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return d.x * d.x + d.y * d.y <= radius * radius;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override bool Covers(Vector3 point)
        {
            if (sharedMesh == null)
            {
                return false;
            }
            // Within half the width of a piece of the line, so joins are round and leave no gap.
            Vector3 p = point - transform.position;
            Vector3[] v = sharedMesh.vertices;
            for (int i = 0; i + 1 < v.Length; i++)
            {
                Vector3 ab = v[i + 1] - v[i];
                Vector3 ap = p - v[i];
                float lengthSquared = ab.x * ab.x + ab.y * ab.y;
                float t = lengthSquared == 0f ? 0f : Math.Clamp((ap.x * ab.x + ap.y * ab.y) / lengthSquared, 0f, 1f);
                Vector3 off = ap - t * ab;
                if (off.x * off.x + off.y * off.y <= sharedMesh.width * sharedMesh.width / 4f)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class Physics
    {
        // Every collider in the scene that the ray passes through.
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Engine.Components<Collider>(Engine.roots).Where(c => c.Covers(ray.origin)).Select(c => new RaycastHit { collider = c }).ToArray();
        }
    }
}
