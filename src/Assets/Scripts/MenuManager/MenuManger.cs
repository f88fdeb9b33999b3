using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManger : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // handles behaviour for when the android back button is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // if at main menu && back button pressed, close app
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                // Build index 0 is treated as the main menu, so back there quits. Application.Quit
                // has no effect in the editor.
                ExitGame();
            }
            // if in menues and not on main menu && back button pressed, return to main menu
            else
            {
                // Back from any other scene always returns to scene 0.
                LoadScene(0);
            }
        }
    }
    
    public void LoadScene(int sceneIndex)
    {
        // The current scene keeps running until the async load completes.
        SceneManager.LoadSceneAsync(sceneIndex);
    }
    
    public void ExitGame()
    {
        Application.Quit();
    }
}
