using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [SerializeField] private EventSystem eventSystem;
    [SerializeField] private GameObject audioManager;
    [SerializeField] private GameObject pauseScreen;
    public bool isPaused;


    //timer
    private float timer;
    [SerializeField] private Text inGameTimer;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1; //a level always starts playing, also after leaving a paused one
        pauseScreen.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        CheckInput();
        UpdateTimer();
    }

    private void CheckInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles between paused and playing.
            if(isPaused == true)
            {
                GameIsPlaying();
            }
            else
            {
                GameIsPaused();
            }
        }
    }

    /// <summary>
    /// Public so the pause screen's button can resume the game.
    /// </summary>
    public void GameIsPlaying()
    {
        Time.timeScale = 1;
        isPaused = false;
        pauseScreen.SetActive(false);

        Debug.Log("play");
        return;
    }

    private void GameIsPaused()
    {
        // A timeScale of 0 freezes every deltaTime-driven timer and movement. Update still runs,
        // so Escape can unpause.
        Time.timeScale = 0;
        isPaused = true;
        pauseScreen.SetActive(true);

        Debug.Log("pause");
        return;
    }

    #region Timer

    private void UpdateTimer()
    {
        // Scaled deltaTime is already 0 while paused, so this check is a second guard.
        if(isPaused == false)
        {
            timer += Time.deltaTime;
        }

       

        // 12.3456 becomes 12.35. ToString drops trailing zeros, so 12.5 shows as "12.5".
        float rounded = Mathf.Round(timer * 100f) / 100f; //rounds timer to 2 decimal places

        inGameTimer.text = rounded.ToString();
    }
    #endregion
}
