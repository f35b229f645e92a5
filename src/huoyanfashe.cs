using UnityEngine;
using DG.Tweening;
public class huoyanfashe : MonoBehaviour
{
    public GameObject Huoyan;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Fires the attack animation every 5 s, using unscaled game time rather than Chronos.
        if (time >= 5)
        {
            time = 0;
            this.GetComponent<Animator>().SetTrigger("Att");
        }
    }
    public void Doit()
    {
        // Spawned 1 unit below this object; fades over 2.5 s, then is destroyed.
        GameObject obj = Instantiate(Huoyan, this.gameObject.transform.position - new Vector3(0, 1, 0), Quaternion.identity);
        obj.GetComponent<SpriteRenderer>().DOFade(0, 2.5f).OnComplete(()=> {
            Destroy(obj);
        });
    }
}
