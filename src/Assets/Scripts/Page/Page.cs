using UnityEngine;
using UnityEngine.UI;

public class Page : MonoBehaviour {

    //enum for transition type
    public enum transitionType {fade, slideHor, slideVert}

    public Page previousPage;
    public Page nextPage;
    public transitionType TurnStyle;
    public Image backDrop;
    public Book thisBook;

    public CanvasGroup fadePanel;
    public float fadeDuration;

    /// <summary>
    /// Deactivating this page stops its Update, so from here only the target page handles input.
    /// </summary>
    public virtual void TurnPage(Page targetPage)
    {
        //turn off this page object
        gameObject.SetActive(false);
        //turn on next page object
        targetPage.gameObject.SetActive(true);

        Debug.Log("I just turned the page");

    }
}
