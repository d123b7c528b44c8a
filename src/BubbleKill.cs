/*
 * Returns to the MainMenu scene when anything collides with this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BubbleKill : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        SceneManager.LoadScene("MainMenu");
    }
}
