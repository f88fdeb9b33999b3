using System; using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NarrativePage : Page
{

    public List<GameObject> pageElements = new List<GameObject>();
    public int elementIndex;

    private int elementIndexMax;

    private bool firstPass = true;

    //gameobject for current element
    GameObject CurrentElement;

    //bool for stoping at last element
    bool allDisplayed = false;

    //Boolean to wake up first element
    public bool runElementOnStart;

    // swipe handling
    private Vector2 touchorigin; // touch origin is same as swipe begin pos, moving for coding standards
    private Vector2 swipeBeginPos;
    float swipeDistance = 250f; // how far user needs to swipe to register as a swipe


    // Use this for initialization
    void Start () {
        
        elementIndex = 0;
        // The count is captured once here, so elements added to pageElements after Start are never
        // reached.
        elementIndexMax = pageElements.Count;
    }
	
	// Update is called once per frame
	void Update ()
	{
		// if we haven't already displayed our first element, do it
	    if (firstPass)
	    {
	        // if page is empty, just switch to all displayed so the user can swipe off
            if (pageElements.Count == 0)
            {
                allDisplayed = true;
            }
	        // display first element
            else if (runElementOnStart)
            {
                // AdvanceElement reads pageElements[0], so this relies on the empty check above.
                AdvanceElement();
                Debug.Log("Called run advance on start");
            }
            // make sure we dont re-enter
            firstPass = false;
	    }
	    
		//checks for screen taps
		if (Input.touchCount > 0)
		{
		    // Only the first touch is tracked; extra fingers are ignored.
		    Touch userInput = Input.touches[0]; // current touch
		    
		    // if beginning of touch
		    if (userInput.phase == TouchPhase.Began)
		    {
		        // set beginning of swipe position
		        swipeBeginPos = userInput.position;
		        print(swipeBeginPos);
		    }
		    // if end of touch
		    else if (userInput.phase == TouchPhase.Ended)
		    {
		        
		        // Swipe length is the straight-line distance in pixels. A mostly vertical drag of
		        // 300 px still counts, and its x direction alone picks left or right.
		        Vector2 swipeEndPos = userInput.position; // get end pos of swipe
		        print(swipeEndPos);
                
                // if screen has been swiped far enough, turn current page
                if (Mathf.Abs(Vector2.Distance(swipeBeginPos, swipeEndPos)) > swipeDistance)
		        {
		            // if user has swiped left && page is displayed && there is a next page
		            if (swipeBeginPos.x > swipeEndPos.x)
		            {
		                
                        // if thats the case, and we have a next page, turn to it
                        if (allDisplayed && nextPage != null) 
                        {
                            // Going forward needs every element shown, while going back below
                            // needs only a previous page.
                            TurnPage(nextPage);
                        }
                        
		                
		            }
		            // if user swipes right
		            else
		            {
		                // if there is a previous page, turn to it
                        if (previousPage != null)
                        {
                            TurnPage(previousPage);
                        }
		            }
		            
		        }
                // if the swipe isnt far enough apart, it probably means user tapped, so advance elements
                else
                {
                    // if we havent turned all page elements, user can advance
                    if (!allDisplayed)
                    {
                        // if we're on the first page element, just advance
                        if (elementIndex == 0)
                        {
                            AdvanceElement();
                        }
                        // if not, we only advance if the previous page element finished it's non-user forced animation
                        else if (pageElements[elementIndex - 1].GetComponent<PageElement>().isActive)
                        {
                            // A tap is ignored until the previous element's coroutine has set
                            // isActive, i.e. after its tween-in duration has passed.
                            AdvanceElement();
                        }
                    }
                }
		        
		    }
		}
	}

    /// <summary>
    /// Precondition: elementIndex &lt; pageElements.Count, and every entry carries a PageElement.
    /// </summary>
    public void AdvanceElement()
    {
        //make sure fade targets get forced out after a set time
        if (pageElements[elementIndex].GetComponent<PageElement>().hasFadeTarget)
        {
            // Fade targets of the element about to run are faded before it starts.
            pageElements[elementIndex].GetComponent<PageElement>().targetOut();
        }
        
        // Forced page element out, for how ever this could be used with tweens if no user input is intended
        // might need to return to point about making sure element that allows user input doesnt do a forced transition out
        if (elementIndex != 0)
        {
            if (pageElements[elementIndex - 1].GetComponent<PageElement>().hasOut)
            {
                // The previous element fades out before the next one runs.
                pageElements[elementIndex - 1].GetComponent<PageElement>().Out();
            }

        }
        //enable it to measure for previous element and advance
        pageElements[elementIndex].GetComponent<PageElement>().RunElement();
        // The index is incremented before recursing so the chained call runs the following
        // element.
        elementIndex++;
        
        // Elements flagged runNextElement chain into the next in the same frame. With 3 elements
        // where only element 0 chains, one call runs 0 and 1 and leaves the index at 2.
        if (elementIndex < elementIndexMax && pageElements[elementIndex - 1].GetComponent<PageElement>().runNextElement)
        {
            AdvanceElement();
        }

        // Equality is enough because the index grows by one per call and the bound check stops it
        // at the max.
        if (elementIndex == elementIndexMax)
        {
            allDisplayed = true;
        }
    }
    

    //function for ending the page, maybe move this to the book
    private void EndPage()
    {
    }
}
