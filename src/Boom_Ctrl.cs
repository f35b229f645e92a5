/*
 * Deals explosion damage: BoomDO hits each matching collider on targetLayer inside a box around
 * the object, and Set_Des removes the object afterwards.
 */
using UnityEngine;

public class Boom_Ctrl : MonoBehaviour
{
    [Header("影响图层")]
    public LayerMask targetLayer;
    public float radius;
    public Collider2D[] aroundObjects;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void BoomDO()
    {
        // The box is 3.5 by 3.5, not rotated, and centered on the object; the results are kept in
        // aroundObjects.
        aroundObjects = Physics2D.OverlapBoxAll(transform.position, new Vector3(3.5f, 3.5f, 1),0, targetLayer);
        if (aroundObjects != null)
        {
            foreach (var item in aroundObjects)
            {
                // Colliders tagged neither "Emeny" nor "Player" are skipped; each matching one
                // takes 1 damage.
                if (item.CompareTag("Emeny"))
                {
                    item.gameObject.transform.GetComponent<Enemy>().Injurd(1,true) ;
                }
                if (item.CompareTag("Player"))
                {
                    item.gameObject.transform.GetComponent<Player>().Injurd(1);
                }
            }
        }
    }
    public void Set_Des()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(4,4,1));
    }
}
