/*
 * Keeps the scrap, water and soap counts and rewrites a UI text every frame to show them on three
 * lines. Producer machines add to the counts through ChangeResourceValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceManager : MonoBehaviour
{
    public int scrap;
    public int water;
    public int soap;

    private Text resourceText;
    [SerializeField] private GameObject textObject;

    void Start()
    {
        resourceText = textObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        resourceText.text = $"Scrap: {scrap}\nWater: {water}\nSoap: {soap}";
    }



    /// <summary>
    /// type must be exactly "scrap", "water" or "soap" in lowercase. Any other string only logs a
    /// message. Negative amounts subtract, and amount is returned unchanged whether or not it was
    /// applied.
    /// </summary>
    public int ChangeResourceValue(string type, int amount)
    {
        if (type == "scrap")
        {
            scrap = scrap + amount;
        }
        else if (type == "water")
        {
            water = water + amount;
        }
        else if (type == "soap")
        {
            soap = soap + amount;
        }
        else
        {
            Debug.Log("Something isn't right");
        }
        return amount;
    }


}
