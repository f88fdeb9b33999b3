/*
 * Flips a GameObject between active and inactive with one call.
 */
using UnityEngine;

public class toggleElement : MonoBehaviour

{
    public void ToggleActive(GameObject target)
    {
        Debug.Log("toggle called");
        
        
        
        // Uses activeInHierarchy, so a target under an inactive parent counts as off.
        if (target.activeInHierarchy)
        {
            target.SetActive(false);
        }
        else
        {
            target.SetActive(true);
        }
    }
}
