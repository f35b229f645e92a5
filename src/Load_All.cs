using UnityEngine;
using System.IO;//文件的读取、写入、流
using System.Text;//编码格式枚举、抽象类

/// <summary>
/// Empty component; Start and Update do nothing.
/// </summary>
public class Load_All : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
