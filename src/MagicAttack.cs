/*
 * move sets the Rigidbody2D's horizontal velocity to speed (4 units per second toward +x) and
 * keeps the current vertical velocity.
 */
using UnityEngine;

public class MagicAttack : MonoBehaviour
{
    private float speed = 4f;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {

    }

    public void move()
    {
        Vector2 _newVel = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);

        GetComponent<Rigidbody2D>().velocity = _newVel;
    }

}
