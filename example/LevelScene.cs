using UnityEngine;
using static Build;

static class LevelScene
{
    public static void Register() => Engine.RegisterScene("5", Create);
    static void Create() { }
}
