// Scene 2, built in code as the Unity scene would hold it.
using UnityEngine;

public static class Scene2
{
    public static void Build()
    {
    }
}
