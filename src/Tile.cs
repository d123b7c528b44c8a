/*
 * Lets a grid tile take one placed building when it is clicked. Each frame it copies the scrap,
 * water and soap totals from the ResourceManager. On a click it asks the UIManager which item is
 * selected and checks the copied totals against that item's costs. If they are enough, it
 * subtracts the costs from the ResourceManager, spawns the item's prefab at the tile, recolours
 * the tile and plays a placement sound. Every click is gated by the LevelManager's isPaused flag
 * and the tile's own isOccupied flag.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{
    /// <summary>
    /// colorOne and colorTwo are the two alternating shades picked by TileColor; colorThree
    /// replaces either one once something is built here.
    /// </summary>
    [SerializeField] Color colorOne;
    [SerializeField] Color colorTwo;
    [SerializeField] Color colorThree;
    [SerializeField] SpriteRenderer spriteRenderer;
    /// <summary>
    /// Hover marker switched by OnMouseEnter and OnMouseExit, whether or not the tile is occupied.
    /// </summary>
    [SerializeField] GameObject highlight;
    /// <summary>
    /// These scene objects are looked up with GetComponent each time they are used, so all four
    /// must be assigned in the Inspector. Otherwise the first Update or click that reaches them
    /// fails.
    /// </summary>
    [SerializeField] GameObject UIManager;
    [SerializeField] GameObject LevelManager;
    [SerializeField] GameObject audioManager;
    [SerializeField] GameObject resourceManager;

    /// <summary>
    /// Local copies of the ResourceManager totals, refreshed every frame by GetResourceAmounts.
    /// OnMouseDown compares costs against these copies but subtracts from the ResourceManager
    /// itself.
    /// </summary>
    int scrapAmount;
    int waterAmount;
    int soapAmount;

    [Header("Scrap")]
    [SerializeField] GameObject scrap;
    /// <summary>
    /// Each item pairs a prefab with the costs it needs. A cost of zero always passes its &gt;=
    /// check, and an item with no listed cost for a resource neither checks nor spends that
    /// resource.
    /// </summary>
    [SerializeField] public int scrapScrapCost;

    [Header("Water")]
    [SerializeField] GameObject water;
    [SerializeField] public int waterScrapCost;

    [Header("Soap")]
    [SerializeField] GameObject soap;
    [SerializeField] public int soapScrapCost;

    [Header("Machine")]
    [SerializeField] GameObject machine;
    [SerializeField] public int machineScrapCost;

    [Header("Barrage")]
    [SerializeField] GameObject barrage;
    [SerializeField] public int barrageScrapCost;
    [SerializeField] public int barrageWaterCost;

    [Header("Blast")]
    [SerializeField] GameObject blast;
    [SerializeField] public int blastScrapCost;
    [SerializeField] public int blastWaterCost;
    [SerializeField] public int blastSoapCost;

    [Header("Bath")]
    [SerializeField] GameObject bath;
    [SerializeField] public int bathWaterCost;
    [SerializeField] public int bathSoapCost;

    /// <summary>
    /// Vertical shift added to the spawn position so prefabs sit above the tile centre; the bath
    /// spawn does not add it.
    /// </summary>
    [SerializeField]
    float yOffset;

    /// <summary>
    /// Set by the first successful placement and never cleared in this class, so each tile holds at
    /// most one building. It is public, so other code can read or reset it.
    /// </summary>
    public bool isOccupied;

    void Update()
    {
        // Refreshed every frame so the amounts OnMouseDown compares track the ResourceManager's
        // totals.
        GetResourceAmounts();
    }

    public void GetResourceAmounts()
    {
        scrapAmount = resourceManager.GetComponent<ResourceManager>().scrap;
        waterAmount = resourceManager.GetComponent<ResourceManager>().water;
        soapAmount = resourceManager.GetComponent<ResourceManager>().soap;
    }

    /// <summary>
    /// true gives colorOne and false gives colorTwo; the caller decides which tiles count as
    /// offset.
    /// </summary>
    public void TileColor(bool isOffset)
    {
        if(isOffset == true)
        {
            spriteRenderer.color = colorOne;
        }
        else
        {
            spriteRenderer.color = colorTwo;
        }
    }

    private void OnMouseEnter()
    {
        highlight.SetActive(true);
    }

    private void OnMouseExit()
    {
        highlight.SetActive(false);
    }

    /// <summary>
    /// Placement runs only when the tile is empty and the level isn't paused. The selection string
    /// is tested against each item name in turn; it holds one value, so at most one branch matches,
    /// and "none" matches nothing. Example: with 10 scrap and 2 water, a barrage costing 8 scrap
    /// and 3 water fails its check, and nothing is spent.
    /// </summary>
    private void OnMouseDown()
    {
        if(!isOccupied && (this.LevelManager.GetComponent<LevelManager>().isPaused == false))
        {
            string selection = this.UIManager.GetComponent<UIManager>().GetSelection();

            if (selection == "scrap")
            {
                if (scrapAmount >= scrapScrapCost)
                {
                    // Marking the tile occupied means any later click on it stops at the first
                    // check.
                    isOccupied = true;

                    // Costs come off the ResourceManager's field directly; the local scrapAmount
                    // copy only catches up on the next Update.
                    resourceManager.GetComponent<ResourceManager>().scrap -= scrapScrapCost;

                    Instantiate(scrap, new Vector2(transform.position.x, transform.position.y + yOffset), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }

            if(selection == "water")
            {
                if (scrapAmount >= waterScrapCost)
                {
                    isOccupied = true;

                    resourceManager.GetComponent<ResourceManager>().scrap -= waterScrapCost;

                    Instantiate(water, new Vector2(transform.position.x, transform.position.y + yOffset), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }

            if (selection == "soap")
            {
                if (scrapAmount >= soapScrapCost)
                {
                    isOccupied = true;

                    resourceManager.GetComponent<ResourceManager>().scrap -= soapScrapCost;

                    Instantiate(soap, new Vector2(transform.position.x, transform.position.y + yOffset), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }

            if (selection == "machine")
            {
                if (scrapAmount >= machineScrapCost)
                {
                    isOccupied = true;

                    resourceManager.GetComponent<ResourceManager>().scrap -= machineScrapCost;

                    Instantiate(machine, new Vector2(transform.position.x, transform.position.y + yOffset), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }

            if (selection == "barrage")
            {
                if (scrapAmount >= barrageScrapCost && waterAmount >= barrageWaterCost)
                {
                    isOccupied = true;

                    resourceManager.GetComponent<ResourceManager>().scrap -= barrageScrapCost;
                    resourceManager.GetComponent<ResourceManager>().water -= barrageWaterCost;

                    Instantiate(barrage, new Vector2(transform.position.x, transform.position.y + yOffset), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }

            if (selection == "blast")
            {
                // Blast needs all three resources, and a shortfall in any one blocks the whole
                // placement.
                if (scrapAmount >= blastScrapCost && waterAmount >= blastWaterCost && soapAmount >= blastSoapCost)
                {
                    isOccupied = true;

                    resourceManager.GetComponent<ResourceManager>().scrap -= blastScrapCost;
                    resourceManager.GetComponent<ResourceManager>().water -= blastWaterCost;
                    resourceManager.GetComponent<ResourceManager>().soap -= blastSoapCost;

                    Instantiate(blast, new Vector2(transform.position.x, transform.position.y + yOffset), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }

            if (selection == "bath")
            {
                // Bath spends only water and soap, so scrap is not checked.
                if (waterAmount >= bathWaterCost && soapAmount >= bathSoapCost)
                {
                    isOccupied = true;

                    resourceManager.GetComponent<ResourceManager>().water -= bathWaterCost;
                    resourceManager.GetComponent<ResourceManager>().soap -= bathSoapCost;

                    Instantiate(bath, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
                    spriteRenderer.color = colorThree;
                    audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.MACHINEPLACE);
                }
            }
        }
    }
}
