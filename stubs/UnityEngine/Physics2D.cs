/*
 * Stand-in for the Unity engine's 2D physics: what the build needs.
 */
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        internal static void Simulate(float deltaTime)
        {
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return null;
        }
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] layerNames)
        {
            return 0;
        }

        public static int NameToLayer(string layerName)
        {
            return -1;
        }
    }
}
