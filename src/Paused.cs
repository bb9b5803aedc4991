/*
 * The P key toggles pause. It shows the pause screen and sets Time.timeScale to 0, or hides the
 * screen and sets it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class Paused : MonoBehaviour
{
    public GameObject screenPause;
    bool _isPaused;

    void Start()
    {
        screenPause.SetActive(false);
    }

    void Update()
    {
		if (CF2Input.GetKeyDown(KeyCode.P))
        {
            _isPaused = !_isPaused;

            if (_isPaused)
            {
                screenPause.SetActive(true);
                // A timeScale of 0 stops scaled time and physics steps, but Update still runs, so
                // the key can unpause.
                Time.timeScale = 0;
            }
            else
            {
                screenPause.SetActive(false);
                Time.timeScale = 1;
            }
        }
    }
}
