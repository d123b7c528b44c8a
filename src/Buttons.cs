/*
 * UI button handlers that resume play, load a scene or quit the application. Every handler except
 * quitting also asks the referenced audio manager to play the button-press sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    [SerializeField] private GameObject levelManager;
    [SerializeField] private GameObject audioManager;


    public void Unpause()
    {

        levelManager.GetComponent<LevelManager>().GameIsPlaying();
        audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.BUTTONPRESS);
    }

    public void BeginGame()
    {
        // LoadScene takes effect later in the frame, so the sound request after it still runs.
        SceneManager.LoadScene("Level");
        audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.BUTTONPRESS);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        audioManager.GetComponent<AudioManager>().PlaySound(AudioManager.SoundType.BUTTONPRESS);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
