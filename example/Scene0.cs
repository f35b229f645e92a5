// Scene 0, built in code as the Unity scene would hold it.
using UnityEngine;

public static class Scene0
{
    public static void Build()
    {
    }
}
