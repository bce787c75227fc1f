// Stand-in for Unity's code: the 2D physics components. Every collider here is a box; Host steps them.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Bounds bounds => new Bounds(transform.position, ((BoxCollider2D)this).size);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    // counted as its box
    public class PolygonCollider2D : BoxCollider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
