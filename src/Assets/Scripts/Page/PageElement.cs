using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PageElement : MonoBehaviour
{
    public bool isActive;
    public DOTweenAnimation myTweenInAnim;
    public bool hasOut;
    public bool hasFadeTarget;
    public List<SpriteRenderer> fadeTarget = new List<SpriteRenderer>();
    public bool runNextElement;

    // get this elements parent page reference
    private NarrativePage parentPage;
    private Vector3 panelPos;
    public float outVal;
    
    private void Awake()
    {
        parentPage = GetComponentInParent<NarrativePage>();
    }

    public void RunElement()
    {
        // Coroutine and tween start in the same frame, so isActive turns true once the tween-in
        // duration has elapsed.
        StartCoroutine(setElementActive());

        if (myTweenInAnim != null)
        {
            myTweenInAnim.DOPlay();
        }
    }

    public void EndElement()
    {
    }

    public void KillMe()
    {
        Destroy(this.gameObject);
    }

    //give time to for this element to wait id internal animations are still happening i.e. previous element wants to slide itself out
    IEnumerator setElementActive()
    {
            // if i have a tween in animation, i should wait until it's finished before i'm active
            if (myTweenInAnim != null)
            {
                yield return new WaitForSeconds(myTweenInAnim.duration);
                
            }
            // else don't wait i shouldn't be waiting for any preceding elements
            else
            {
                // Even a zero wait defers activation to a later frame, so isActive is never set
                // within the RunElement call.
                yield return new WaitForSeconds(0);
            }

        //declare element is active
        isActive = true;
        panelPos = transform.position;
        Debug.Log("element now active");
    }

    public void Out()
    {
        Debug.Log("Out called");
        // Needs a SpriteRenderer on this object. It fades to zero over 0.3 s but the object stays
        // active.
        gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.3f);
    }

    public void targetOut()
    {
        // An empty list fades nothing.
        for (int i = 0; i < fadeTarget.Count; i++)
        {
            fadeTarget[i].DOFade(0, 0.3f);
        }
    }
}
