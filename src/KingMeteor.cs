/*
 * Makes a meteor explode on touching anything tagged Player or Ground: it hides its visual, plays
 * its particles, briefly widens its circle trigger, then disables the collider and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KingMeteor : MonoBehaviour
{
    Rigidbody2D _rb;
    public ParticleSystem _parti;
    public GameObject _renderer;
    public CircleCollider2D coll;
    // Start is called before the first frame update
    void Start()
    {
        _rb = gameObject.GetComponent<Rigidbody2D>();
        coll = gameObject.GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator Patlama()
    {

        _renderer.SetActive(false);
        _parti.Play();
        // A radius of 6 lets nearby colliders overlap the trigger during the 0.2-second blast
        // window.
        coll.radius = 6;
       yield return new WaitForSeconds(0.2f);
        coll.radius = 0.01f;
        coll.enabled = false;
        // The two-second wait gives the particles time to play before the object is destroyed.
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);

    }
   
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            StartCoroutine(Patlama());
        }
        if (other.gameObject.tag == "Ground")
        {
            StartCoroutine(Patlama());
        }
    }
}
