/*
 * Adds productionAmount soap to the referenced ResourceManager every initialProductionTimer
 * seconds, using a countdown reduced each frame.
 */
using UnityEngine;

public class SoapMachine : MonoBehaviour
{
    [SerializeField] private int healthPoints;
    [SerializeField] private float initialProductionTimer;
    private float productionTimer;
    [SerializeField] private int productionAmount;
    [SerializeField] private GameObject resourceManager;

    void Update()
    {
        ProduceSoap();
    }

    private void ProduceSoap()
    {
        productionTimer -= Time.deltaTime;

        if (productionTimer <= 0)
        {
            // productionTimer starts at 0, so soap is paid out on the first frame. Adding the
            // interval carries overshoot into the next cycle.
            productionTimer += initialProductionTimer;
            resourceManager.GetComponent<ResourceManager>().ChangeResourceValue("soap", productionAmount);
        }
    }
}
