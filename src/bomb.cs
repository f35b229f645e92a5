/*
 * Boom blinks the sprite three times by switching its material's _FlashAmount on and off, then
 * destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bomb : MonoBehaviour
{
    public int heleth;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    public void Boom()
    {
        StartCoroutine(Att_DD());
    }
     IEnumerator Att_DD()
    {
        // Each cycle takes 0.07 s + 0.13 s = 0.2 s, so the object is destroyed about 0.6 s after
        // Boom is called.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.07f);
            this.gameObject.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 1);
            yield return new WaitForSeconds(0.13f);
            this.gameObject.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
        }
        Destroy(this.gameObject);
    }
}
