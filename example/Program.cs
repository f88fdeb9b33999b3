// The start: a console host doing Unity's part. It makes the scenes' objects from the scripts (sprites are blank
// placeholders), hands typed commands to the engine as the phone's input and the menu's buttons, prints the screen.
using System;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Reassigned by each scene's builder, to the main menu's in scene 0 and the back button's in
    /// scene 1, so "load" and "exit" always reach the loaded scene's MenuManger.
    /// </summary>
    static MenuManger menu;
    /// <summary>
    /// These four fields and lastElement are set only by MakeComic; Run's guards and Show read
    /// them, and they stay null until scene 1 is first built.
    /// </summary>
    static toggleElement toggle;
    static GameObject toggleTarget, spiral;
    static PageElement lastElement;
    static Rigidbody body;

    static void Main()
    {
        Start();
        Show();
        string line;
        // The loop ends when Application.Quit sets Engine.quitting or input runs out. Each command
        // is followed by a printout of the screen.
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Show();
        }
    }

    public static void Start()
    {
        // Makes float.TryParse read "0.5" with a dot, and makes printed numbers use dots, whatever
        // the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.RegisterScene(0, () => menu = new GameObject("MainMenu").AddComponent<MenuManger>());
        Engine.RegisterScene(1, MakeComic);
        // LoadSceneAsync only records the index. The frame played next clears the objects and runs
        // scene 0's builder at its end, so the first Show already sees the menu.
        SceneManager.LoadSceneAsync(0);
        Engine.Play(1);
    }

    static void MakeComic()
    {
        new GameObject("Book").AddComponent<Book>();
        menu = new GameObject("BackButton").AddComponent<MenuManger>();
        Sprite("Background", null, 0, 0).gameObject.AddComponent<PanelBackground>();
        NarrativePage page1 = new GameObject("Page1").AddComponent<NarrativePage>(), page2 = new GameObject("Page2").AddComponent<NarrativePage>();
        PuzzlePage puzzle = new GameObject("PuzzlePage").AddComponent<PuzzlePage>();
        (page1.nextPage, page2.previousPage, page2.nextPage, puzzle.previousPage) = (page2, page1, puzzle, page2);
        // Only Page1 starts active, so ShownPage finds it first.
        page2.gameObject.SetActive(false);
        puzzle.gameObject.SetActive(false);
        page1.runElementOnStart = true;
        // Panel1 starts at (-3, 1) and its animation moves its localPosition to (0, 1) over 0.5 s.
        // At 0.25 s it is at x = -3 + 3 × 0.5 = -1.5.
        PageElement panel1 = Element(page1, "Panel1", -3, 1);
        panel1.myTweenInAnim = panel1.gameObject.AddComponent<DOTweenAnimation>();
        panel1.myTweenInAnim.duration = 0.5f;
        panel1.myTweenInAnim.endPosition = new Vector3(0, 1, 0);
        panel1.hasOut = true;
        Element(page1, "Panel2", 0, 0).runNextElement = true;
        lastElement = Element(page1, "Panel3", 0, -1);
        lastElement.hasFadeTarget = true;
        // FadeTarget is a child of Page1 but not one of its elements, so it moves and hides with
        // the page without being revealed in turn.
        lastElement.fadeTarget.Add(Sprite("FadeTarget", page1.transform, 2, -1));
        toggle = new GameObject("ToggleButton").AddComponent<toggleElement>();
        // The target is a hidden root object, so "toggle" alone decides whether it is drawn.
        toggleTarget = Sprite("ToggleTarget", null, 3, 3).gameObject;
        toggleTarget.SetActive(false);
        TargetGiz giz = new GameObject("TargetGiz").AddComponent<TargetGiz>();
        (giz.transform.localPosition, giz.gizColour, giz.gizDiameter) = (new Vector3(1, 2, 0), new Color(1, 0, 0, 1), 0.5f);
        spiral = new GameObject("Spiral");
        body = new GameObject("Body").AddComponent<Rigidbody>();
    }

    static PageElement Element(NarrativePage page, string name, float x, float y)
    {
        // Each element is a sprite under its page. The order of Element calls is the order of
        // pageElements: Panel1, then Panel2, then Panel3.
        GameObject element = Sprite(name, page.transform, x, y).gameObject;
        page.pageElements.Add(element);
        return element.AddComponent<PageElement>();
    }

    static SpriteRenderer Sprite(string name, Transform parent, float x, float y)
    {
        GameObject sprite = new GameObject(name);
        (sprite.transform.parent, sprite.transform.localPosition) = (parent, new Vector3(x, y, 0));
        return sprite.AddComponent<SpriteRenderer>();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float n = 0;
        // A two-word line whose second word parses as a number becomes "word N", with the number
        // in n. For example, "tilt 0.5" matches "tilt N" with n = 0.5. "load x" keeps its text and
        // falls to the help line, and so does "tap 3".
        switch (words.Length == 2 && float.TryParse(words[1], out n) ? words[0] + " N" : string.Join(" ", words))
        {
            case "tap": Touch(0); return;
            case "swipe left": Touch(-400); return;
            case "swipe right": Touch(400); return;
            case "back": Engine.keys.Add(KeyCode.Escape); Engine.Play(2); return; // down for one frame, then up
            // The tilt is kept until it is set again. It is not cleared after a frame like touches
            // and keys are.
            case "tilt N": Engine.acceleration = new Vector3(n, 0, 0); break;
            case "load N": menu.LoadScene((int)n); break;
            case "exit": menu.ExitGame(); return;
            case "toggle" when toggle != null: toggle.ToggleActive(toggleTarget); break;
            case "kill" when lastElement != null: lastElement.KillMe(); break;
            case "spiral" when spiral != null: spiral.transform.DOSpiral(2, depth: 1); body.DOSpiral(2, new Vector3(0, 1, 0), frequency: 0.125f); break;
            // The gizmo pass only prints and plays no frame.
            case "gizmos": Engine.DrawGizmos(); return;
            // The seconds are rounded to whole frames of 1/60 s. "wait 0.02" is 1 frame, and "wait
            // 1" is 60 frames.
            case "wait N": Engine.PlaySeconds(n); return;
            default: Console.WriteLine("commands: tap, swipe left, swipe right, back, tilt X, load N, exit, toggle, kill, spiral, gizmos, wait S"); return;
        }
        // Commands that break out of the switch play one frame, so their effect (a tween's first
        // step, a requested scene load) appears in the next printout.
        Engine.Play(1);
    }

    // a touch that begins, and ends dx pixels to the side a frame later
    public static void Touch(float dx)
    {
        // Both phases share the same y, so dx is the only horizontal distance between start and
        // end.
        Engine.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 800) });
        Engine.Play(1);
        Engine.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(500 + dx, 800) });
        Engine.Play(1);
    }

    /// <summary>
    /// GetComponent&lt;Page&gt; matches any component assignable to Page. The result is the first
    /// active such object in creation order, or null when no page is active, as in scene 0.
    /// </summary>
    public static Page ShownPage() => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Page>()).FirstOrDefault(p => p != null);

    static void Show()
    {
        Console.WriteLine($"[scene {SceneManager.GetActiveScene().buildIndex}, page: {ShownPage()?.gameObject.name ?? "none"}]");
        // Lists active sprites, rigidbodies and the spiral object with their world positions.
        // Alpha is printed only when the object has a SpriteRenderer.
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy && (o.GetComponent<SpriteRenderer>() != null || o.GetComponent<Rigidbody>() != null || o == spiral)))
        {
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            Console.WriteLine($"  {o.name} at {o.transform.position}" + (sprite == null ? "" : $", alpha {sprite.color.a:F2}"));
        }
    }
}
