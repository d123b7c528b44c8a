/*
 * Adds productionAmount scrap to the referenced ResourceManager every initialProductionTimer
 * seconds, using a countdown reduced each frame.
 */
using UnityEngine;

public class ScrapCollector : MonoBehaviour
{
    [SerializeField] private int healthPoints;
    [SerializeField] private float initialProductionTimer;
    private float productionTimer;
    [SerializeField] private int productionAmount;
    [SerializeField] private GameObject resourceManager;

    void Update()
    {
        ProduceScrap();
    }

    private void ProduceScrap()
    {
        productionTimer -= Time.deltaTime;

        if (productionTimer <= 0)
        {
            // productionTimer starts at 0, so the first payout happens on the first frame. Adding
            // the interval carries overshoot into the next cycle.
            productionTimer += initialProductionTimer;
            resourceManager.GetComponent<ResourceManager>().ChangeResourceValue("scrap", productionAmount);
        }
    }
}
