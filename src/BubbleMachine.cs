/*
 * A turret that fires a projectile prefab every initialShootTimer seconds. The shot spawns at the
 * machine's position shifted by xOffset and yOffset, driven by a countdown that is reduced each
 * frame.
 */
using UnityEngine;

public class BubbleMachine : MonoBehaviour
{
    //machine stats
    [SerializeField] private int healthPoints;
    [SerializeField] private float initialShootTimer;
    private float shootTimer;

    [SerializeField] private GameObject projectile; //ammo (bubbles)

    //spawn offset values
    [SerializeField] private float xOffset;
    [SerializeField] private float yOffset;

    void Update()
    {
        MachineShooting();
    }


    private void MachineShooting()
    {
        shootTimer -= Time.deltaTime;

        if (shootTimer <= 0)
        {
            Instantiate(projectile, new Vector2(transform.position.x + xOffset, transform.position.y + yOffset), Quaternion.identity); //instantiate bubble
            // Adding the interval, rather than resetting to it, carries any overshoot into the
            // next cycle. shootTimer starts at 0, so the first shot fires on the first frame.
            shootTimer += initialShootTimer;
        }

    }
}
