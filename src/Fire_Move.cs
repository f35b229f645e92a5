/*
 * A projectile that moves along its own up axis on its Chronos timeline. Each frame it checks a
 * circle of radius for any collider on targetLayer and destroys itself if one is found. On
 * touching the player it deals 1 damage and is destroyed.
 */
using UnityEngine;
using Chronos;
public class Fire_Move : MonoBehaviour
{
    public float speed;
    public Timeline timeline;
    [Header("影响图层")]
    public LayerMask targetLayer;
    public float radius;   //范围

    private Collider2D aroundObjects;   //范围内的图层
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, radius);  //绘制一个可视化的球，进行范围测试
    }
    void Start()
    {
        
    }

    void Update()
    {
        // transform.up is applied in world space, so the object's rotation sets its heading.
        transform.Translate(transform.up * timeline.deltaTime * speed, Space.World);
        // Any single overlapping collider is enough; OnDrawGizmos draws the same radius for
        // tuning.
        aroundObjects = Physics2D.OverlapCircle(transform.position, radius, targetLayer);  //画一个圆来检测范围内的图层名称（这个圆要和可视化的球一样才有效果）
        if (aroundObjects != null)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            collision.GetComponent<Player>().Injurd(1);
            Destroy(gameObject);        
        }
    }
}
