using UnityEngine;

/// <summary>
/// On the main camera: ShakeFor moves it by a random offset each frame for a while, then puts it
/// back.
/// </summary>
public class Camera_Ctrl : MonoBehaviour
{
    public static Camera_Ctrl camera_Ctrl;
    float shake_Time;
    float shake_Power;
    Vector3 offset;

    private void Awake()
    {
        camera_Ctrl = this;
    }

    public static void ShakeFor(float time, float power)
    {
        if (camera_Ctrl == null)
            return;
        camera_Ctrl.shake_Time = time;
        camera_Ctrl.shake_Power = power;
    }

    void Update()
    {
        transform.position -= offset;
        offset = Vector3.zero;
        if (shake_Time > 0)
        {
            shake_Time -= Time.deltaTime;
            offset = new Vector3(Random.Range(-shake_Power, shake_Power), Random.Range(-shake_Power, shake_Power), 0);
        }
        transform.position += offset;
    }
}
