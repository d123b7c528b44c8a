/*
 * Shows the price label for one machine, chosen by selectedPanel in the Inspector. The string is
 * rebuilt every frame from the cost fields of the Tile component on the referenced tile object.
 * Each label puts the machine name first, then one cost per line.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPrices : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        DisplayText();
    }

    private void DisplayText()
    {
        var text = "";

        // The default branch is reached only when selectedPanel holds a value outside the seven
        // named ones.
        switch (selectedPanel)
        {
            case SelectedPanel.SCRAP:
                // Example: with scrapScrapCost 10, the label reads "Scrap Machine" on one line and
                // "10 scrap" on the next.
                text = $"Scrap Machine\n{tile.GetComponent<Tile>().scrapScrapCost} scrap";
                break;
            case SelectedPanel.WATER:
                text = $"Water Extractor\n{tile.GetComponent<Tile>().waterScrapCost} scrap";
                break;
            case SelectedPanel.SOAP:
                text = $"Soap Machine\n{tile.GetComponent<Tile>().soapScrapCost} scrap";
                break;
            case SelectedPanel.MACHINE:
                text = $"Bubble Machine\n{tile.GetComponent<Tile>().machineScrapCost} scrap";
                break;
            case SelectedPanel.BARRAGE:
                text = $"Bubble Barrage\n{tile.GetComponent<Tile>().barrageScrapCost} scrap\n{tile.GetComponent<Tile>().barrageWaterCost} water";
                break;
            case SelectedPanel.BLAST:
                // Bubble Blast is the only machine that lists all three resources. Bubble Bath
                // below lists water and soap but no scrap.
                text = $"Bubble Blast\n{tile.GetComponent<Tile>().blastScrapCost} scrap\n{tile.GetComponent<Tile>().blastWaterCost} water\n{tile.GetComponent<Tile>().blastSoapCost} soap";
                break;
            case SelectedPanel.BATH:
                text = $"Bubble Bath\n{tile.GetComponent<Tile>().bathWaterCost} water\n{tile.GetComponent<Tile>().bathSoapCost} soap";
                break;
            default:
                text = "none";
                break;
        }

        displayedText.text = text; //puts the text in
    }


        /// <summary>
        /// The tile object must carry a Tile component, because every case reads its costs through
        /// GetComponent on each frame.
        /// </summary>
        [SerializeField] private GameObject tile;
        [SerializeField] private Text displayedText;


    public enum SelectedPanel
    {
        SCRAP,
        WATER,
        SOAP,
        MACHINE,
        BARRAGE,
        BLAST,
        BATH
    }

    [SerializeField] private SelectedPanel selectedPanel;


}
