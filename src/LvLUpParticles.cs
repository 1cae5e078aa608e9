/*
 * Keeps this effect 0.1 units above the object tagged "Hero" and destroys it shortly after it
 * appears. Update starts a new KillOnAnimationEnd coroutine on every frame. The earliest one
 * destroys the object about 0.2 seconds after the first frame.
 */
using System.Collections;
using UnityEngine;

public class LvLUpParticles : MonoBehaviour {

    private Hero hero;

	// Use this for initialization
	void Start () {
        // Requires an object tagged "Hero" carrying a Hero component; Update reads its position
        // every frame.
        GameObject _hero = GameObject.FindWithTag("Hero");

        hero = _hero.GetComponent<Hero>();
        
	}

    private IEnumerator KillOnAnimationEnd()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
        
    }

	// Update is called once per frame
	void Update () {

        StartCoroutine(KillOnAnimationEnd());

        Vector3 _pos = hero.transform.position;

        _pos.y += 0.1f;

        transform.position = _pos;
    }

}
