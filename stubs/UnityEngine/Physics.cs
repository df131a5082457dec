// Stand-in for the Unity engine (not Unity itself): colliders, rigidbodies, raycasts and contact messages.
namespace UnityEngine
{
    public static class Physics { internal static void ResetState() { } }
    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
}
