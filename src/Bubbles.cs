/*
 * Moves a projectile right at moveSpeed units per second. Its public damage is read by the enemy
 * it collides with.
 */
using UnityEngine;

public class Bubbles : MonoBehaviour
{
    [SerializeField]public int damage;
    [SerializeField] private float moveSpeed;

    // Update is called once per frame
    void Update()
    {
        MoveRight();

    }

    private void MoveRight()
    {
        transform.position = new Vector2(transform.position.x + moveSpeed * Time.deltaTime, transform.position.y);
    }
}
