// Stand-in for the Unity engine (not Unity itself): camera with projection, renderers, materials. No rendering.
namespace UnityEngine
{
    public class Camera : Behaviour { internal static void ResetState() { } }
    public static class RenderSettings { public static Material skybox; }
    public class Material : Object { }
    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
}
