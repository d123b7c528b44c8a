/*
 * Adds productionAmount water to the referenced ResourceManager every initialProductionTimer
 * seconds, using a countdown reduced each frame.
 */
using UnityEngine;

public class WaterExtractor : MonoBehaviour
{
    [SerializeField] private int healthPoints;
    [SerializeField] private float initialProductionTimer;
    private float productionTimer;
    [SerializeField] private int productionAmount;
    [SerializeField] private GameObject resourceManager;

    void Update()
    {
        ProduceWater();
    }

    private void ProduceWater()
    {
        productionTimer -= Time.deltaTime;

        if (productionTimer <= 0)
        {
            // productionTimer starts at 0, so water is paid out on the first frame. Adding the
            // interval carries overshoot into the next cycle.
            productionTimer += initialProductionTimer;
            resourceManager.GetComponent<ResourceManager>().ChangeResourceValue("water", productionAmount);
        }
    }
}
