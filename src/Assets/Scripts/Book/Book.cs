/*
 * Watches the Escape key, which Android maps to the back button, and logs a message.
 */
using System; using UnityEngine; using System.Collections;
using UnityEngine.UI;

public class Book : MonoBehaviour {

    private Page currentPage;

    void Start ()
    {
        
    }


    private void Update()
    {
        // exiting the application - android
        if (Input.GetKey(KeyCode.Escape))
        {
            // Repeats each frame the key stays held.
            print("close application");
        }
    }
}
