using UnityEngine;


public class PanelBackground : MonoBehaviour
{
    private Vector3 panelPos;
    // Start is called before the first frame update
    
    void Start()
    {
        
        panelPos = transform.position;
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Tilt shifts x from the start position. For example, acceleration.x of 0.5 moves the
        // panel 0.1 units left.
        transform.position = new Vector3(panelPos.x - (Input.acceleration.x / 5), panelPos.y, panelPos.z);
    }
}
