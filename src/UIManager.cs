/*
 * Tracks which of seven buildable items is selected and shows the choice on the HUD. Each frame,
 * CheckInput reads A/D or the arrow keys to step the selection one place around a ring, then reads
 * the number keys 1 to 7 to jump straight to an item. ChangeColor then paints the selected panel's
 * Image with selectedColor and every other panel with defaultColor. GetSelection turns the enum
 * value into the lowercase name that Tile's click handler compares, so the two sets of names must
 * stay in step. Each selection change plays the switch sound through the AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// The declared order is the ring order used for left/right stepping, and keys 1 to 7 follow
    /// the same order.
    /// </summary>
    public enum SelectedPanel {SCRAP, WATER, SOAP, MACHINE, BARRAGE, BLAST, BATH};
    /// <summary>
    /// Public, so it can be set in the Inspector or by other code; unless serialized otherwise it
    /// starts as SCRAP, the enum's first member.
    /// </summary>
    public SelectedPanel selectedPanel;

    [SerializeField] GameObject scrapPanel;
    [SerializeField] GameObject waterPanel;
    [SerializeField] GameObject soapPanel;
    [SerializeField] GameObject machinePanel;
    [SerializeField] GameObject barragePanel;
    [SerializeField] GameObject blastPanel;
    [SerializeField] GameObject bathPanel;
    [SerializeField] Color selectedColor;
    [SerializeField] Color defaultColor;

    /// <summary>
    /// Cached once in Start, so ChangeColor, which runs every frame, does not call GetComponent
    /// seven times per frame. A panel without an Image leaves its field null, and ChangeColor then
    /// fails on it.
    /// </summary>
    Image scrapImage, waterImage, soapImage, machineImage, barrageImage, blastImage, bathImage;

    [SerializeField] GameObject audioManager;


    /// <summary>
    /// Start runs before this object's first Update, so the Images are cached before ChangeColor
    /// first uses them.
    /// </summary>
    void Start()
    {
        GetImageComponents();
    }

    void GetImageComponents()
    {
        scrapImage = scrapPanel.GetComponent<Image>();
        waterImage = waterPanel.GetComponent<Image>();
        soapImage = soapPanel.GetComponent<Image>();
        machineImage = machinePanel.GetComponent<Image>();
        barrageImage = barragePanel.GetComponent<Image>();
        blastImage = blastPanel.GetComponent<Image>();
        bathImage = bathPanel.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Input is read before ChangeColor, so a change made this frame is painted in the same
        // frame.
        CheckInput();
        ChangeColor();
    }

    void CheckInput()
    {
        // "none" means no step; CheckCurrentSelection ignores any value other than "left" and
        // "right".
        string decision = "none";

        // The left keys are tested first, so the else branch sees a right key only when no left
        // key went down this frame.
        if (Input.GetKeyDown("a") || Input.GetKeyDown("left"))
        {
            decision = "left";
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        else if (Input.GetKeyDown("d") || Input.GetKeyDown("right"))
        {
            decision = "right";
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        // When a left key and a right key both go down in the same frame, the decision is reset to
        // "none" so they cancel out. The switch sound from the first branch has already played by
        // then.
        if (Input.GetKeyDown("a") || Input.GetKeyDown("left"))
        {
            if (Input.GetKeyDown("d") || Input.GetKeyDown("right"))
            {
                decision = "none";
            }
        }

        // Stepping is applied before the number keys, so a number pressed in the same frame as an
        // arrow overrides the step.
        CheckCurrentSelection(decision);

        CheckNumbers();
    }

    /// <summary>
    /// Each case moves one place along the ring SCRAP, WATER, SOAP, MACHINE, BARRAGE, BLAST, BATH,
    /// wrapping at both ends. For example, SCRAP with "left" goes to BATH, and BATH with "right"
    /// returns to SCRAP. A "none" decision leaves the value unchanged.
    /// </summary>
    void CheckCurrentSelection(string decision)
    {
        switch (selectedPanel)
        {
            case SelectedPanel.SCRAP:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.BATH;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.WATER;
                }
                break;
            case SelectedPanel.WATER:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.SCRAP;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.SOAP;
                }
                break;
            case SelectedPanel.SOAP:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.WATER;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.MACHINE;
                }
                break;
            case SelectedPanel.MACHINE:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.SOAP;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.BARRAGE;
                }
                break;
            case SelectedPanel.BARRAGE:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.MACHINE;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.BLAST;
                }
                break;
            case SelectedPanel.BLAST:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.BARRAGE;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.BATH;
                }
                break;
            case SelectedPanel.BATH:
                if (decision == "left")
                {
                    selectedPanel = SelectedPanel.BLAST;
                }
                if (decision == "right")
                {
                    selectedPanel = SelectedPanel.SCRAP;
                }
                break;
            // Reached only for a value outside the seven members, such as an integer cast to the
            // enum, and resets it to SCRAP.
            default:
                selectedPanel = SelectedPanel.SCRAP;
                break;
        }

    }

    /// <summary>
    /// Every case writes all seven Images, so no panel keeps the highlight from an earlier
    /// selection.
    /// </summary>
    void ChangeColor()
    {
        switch (selectedPanel)
        {
            case SelectedPanel.SCRAP:
                scrapImage.color = selectedColor;
                waterImage.color = defaultColor;
                soapImage.color = defaultColor;
                machineImage.color = defaultColor;
                barrageImage.color = defaultColor;
                blastImage.color = defaultColor;
                bathImage.color = defaultColor;
                break;
            case SelectedPanel.WATER:
                scrapImage.color = defaultColor;
                waterImage.color = selectedColor;
                soapImage.color = defaultColor;
                machineImage.color = defaultColor;
                barrageImage.color = defaultColor;
                blastImage.color = defaultColor;
                bathImage.color = defaultColor;
                break;
            case SelectedPanel.SOAP:
                scrapImage.color = defaultColor;
                waterImage.color = defaultColor;
                soapImage.color = selectedColor;
                machineImage.color = defaultColor;
                barrageImage.color = defaultColor;
                blastImage.color = defaultColor;
                bathImage.color = defaultColor;
                break;
            case SelectedPanel.MACHINE:
                scrapImage.color = defaultColor;
                waterImage.color = defaultColor;
                soapImage.color = defaultColor;
                machineImage.color = selectedColor;
                barrageImage.color = defaultColor;
                blastImage.color = defaultColor;
                bathImage.color = defaultColor;
                break;
            case SelectedPanel.BARRAGE:
                scrapImage.color = defaultColor;
                waterImage.color = defaultColor;
                soapImage.color = defaultColor;
                machineImage.color = defaultColor;
                barrageImage.color = selectedColor;
                blastImage.color = defaultColor;
                bathImage.color = defaultColor;
                break;
            case SelectedPanel.BLAST:
                scrapImage.color = defaultColor;
                waterImage.color = defaultColor;
                soapImage.color = defaultColor;
                machineImage.color = defaultColor;
                barrageImage.color = defaultColor;
                blastImage.color = selectedColor;
                bathImage.color = defaultColor;
                break;
            case SelectedPanel.BATH:
                scrapImage.color = defaultColor;
                waterImage.color = defaultColor;
                soapImage.color = defaultColor;
                machineImage.color = defaultColor;
                barrageImage.color = defaultColor;
                blastImage.color = defaultColor;
                bathImage.color = selectedColor;
                break;
            // An out-of-range value leaves the colours as they were.
            default:
                break;
        }
    }

    /// <summary>
    /// The returned names must match the strings Tile.OnMouseDown tests. "none" matches none of
    /// them, so a click with that selection places nothing.
    /// </summary>
    public string GetSelection()
    {
        string item;

        switch(selectedPanel)
        {
            case SelectedPanel.SCRAP:
                item = "scrap";
                break;
            case SelectedPanel.WATER:
                item = "water";
                break;
            case SelectedPanel.SOAP:
                item = "soap";
                break;
            case SelectedPanel.MACHINE:
                item = "machine";
                break;
            case SelectedPanel.BARRAGE:
                item = "barrage";
                break;
            case SelectedPanel.BLAST:
                item = "blast";
                break;
            case SelectedPanel.BATH:
                item = "bath";
                break;
            default:
                item = "none";
                break;
        }
        return item;
    }

    /// <summary>
    /// Each key is checked on its own, so if several number keys go down in one frame, every
    /// assignment and sound runs and the highest number pressed wins. For example, 2 and 5 together
    /// leave BARRAGE selected.
    /// </summary>
    void CheckNumbers()
    {
        if (Input.GetKeyDown("1"))
        {
            selectedPanel = SelectedPanel.SCRAP;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        if (Input.GetKeyDown("2"))
        {
            selectedPanel = SelectedPanel.WATER;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        if (Input.GetKeyDown("3"))
        {
            selectedPanel = SelectedPanel.SOAP;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        if (Input.GetKeyDown("4"))
        {
            selectedPanel = SelectedPanel.MACHINE;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        if (Input.GetKeyDown("5"))
        {
            selectedPanel = SelectedPanel.BARRAGE;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        if (Input.GetKeyDown("6"))
        {
            selectedPanel = SelectedPanel.BLAST;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }

        if (Input.GetKeyDown("7"))
        {
            selectedPanel = SelectedPanel.BATH;
            audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.SWITCHSELECTION);
        }
    }


}
