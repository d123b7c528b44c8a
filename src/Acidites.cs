/*
 * An enemy that walks left at moveSpeed units per second and removes itself once its health
 * reaches zero or below. Each bubble that hits it is destroyed and subtracts that bubble's damage.
 * A bath hit subtracts bathDamage unless the commangle flag is set. Any machine it touches is
 * destroyed outright.
 */
using UnityEngine;

public class Acidites : MonoBehaviour
{
    [SerializeField] private int healthPoints;
    [SerializeField] private int damagePoints;
    [SerializeField] private float moveSpeed;
    [SerializeField] private bool commangle;
    [SerializeField] private int bathDamage;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CheckHealth();
        Movement();

    }


    private void CheckHealth()
    {
        if (healthPoints <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void Movement()
    {
        transform.position = new Vector3(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bubble")
        {
            Destroy(collision.gameObject);
            // Destroy is deferred until the end of the frame, so the bubble's Bubbles component
            // can still be read after the Destroy call above.
            healthPoints -= collision.gameObject.GetComponent<Bubbles>().damage;
        }

        if (collision.gameObject.tag == "Bath" && !commangle)
        {
            healthPoints -= bathDamage;
        }

        if (collision.gameObject.tag == "Machine")
        {
            Destroy(collision.gameObject);
        }
    }

}
