/*
 * Moves an object vertically based on elapsed time. With isObject set, it bobs on a sine wave
 * around its starting height. Otherwise it stays in place until timeUntilFinalWaves and then sinks
 * at 20 units per second. At that same moment the sine frequency is quadrupled once.
 */
using UnityEngine;

public class CyclicalMovement : MonoBehaviour
{

    [SerializeField] private float timeOffset;
    [SerializeField] private float timeMultiplier;
    [SerializeField] private float yMaxDisplacement;
    private float timer;

    [SerializeField] private bool isObject;

    [SerializeField] private float timeUntilFinalWaves;
    private bool canIncrease = true;

    private Vector2 originalPosition;
    // Start is called before the first frame update
    void Start()
    {
        originalPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        YMovement();        
        OneTimeIncrease();
    }

    private void YMovement()
    {
        timer += Time.deltaTime;

        if (isObject)
        {
            // Example: with timeMultiplier 2 and yMaxDisplacement 0.5, the height swings between
            // 0.5 below and 0.5 above the start, with a period of π seconds.
            transform.position = new Vector2(transform.position.x, originalPosition.y + Mathf.Sin(timer*timeMultiplier + timeOffset) * yMaxDisplacement);
        }
        else
        { //only applied to gameplay elements
            if (timer >= timeUntilFinalWaves)
            {
                transform.position = new Vector2(transform.position.x, transform.position.y-20*Time.deltaTime);
            }
        }

    }

    private void OneTimeIncrease() {

        // canIncrease makes the multiplication happen only once. Without it, the frequency would
        // grow fourfold every frame after the threshold. timer advances only in YMovement, which
        // runs first in Update.
        if(canIncrease && timer >= timeUntilFinalWaves)
        {
            timeMultiplier *= 4;
            canIncrease = false;
        }


    }
}
