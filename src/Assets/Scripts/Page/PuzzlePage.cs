using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Page turning is inherited unchanged from Page.
/// </summary>
public class PuzzlePage : Page {
    
    // whether user needs to complete puzzle to move on
    private bool canTurn;
    
    
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }
}
