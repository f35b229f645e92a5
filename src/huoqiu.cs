/*
 * Moves a projectile along its negative local up each frame and destroys it when it overlaps
 * anything on targetLayer. A Player-tagged trigger it enters takes 1 damage, and the projectile is
 * destroyed.
 */
using UnityEngine;

public class huoqiu : MonoBehaviour
{
    public float speed;
    /// <summary>
    /// Movement uses this timeline's deltaTime, so the projectile follows Chronos time scaling
    /// instead of global time.
    /// </summary>
    public Chronos.Timeline timeline;
    [Header("影响图层")]
    public LayerMask targetLayer;
    //影响半径
    public float radius;
    Collider2D aroundObjects;

    public void OnDrawGizmos()
    {
        //画出一个影响范围球
        Gizmos.DrawWireSphere(this.transform.position, radius);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(transform.up * -1 * timeline.deltaTime * speed, Space.World);
        // Checked every frame inside radius; one overlapping collider on the mask is enough to
        // destroy the projectile.
        aroundObjects = Physics2D.OverlapCircle(transform.position, radius, targetLayer);
        if (aroundObjects!=null)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            collision.GetComponent<Player>().Injurd(1);
            Destroy(this.gameObject);
        }
    }

}
