// Scene 1, built in code as the Unity scene would hold it.
using UnityEngine;

public static class Scene1
{
    public static void Build()
    {
    }
}
