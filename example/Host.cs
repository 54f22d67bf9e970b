/*
 * Drives the game from text commands. Start releases any inputs that earlier commands left held,
 * registers Scene.Build as scene 0, loads it and runs one frame. Run takes one line at a time,
 * skips blanks and # lines, and echoes the rest. It then either steps frames for a valid wait or
 * hands the words to Execute, which finds an active UI object through Find and Named and invokes
 * it or feeds Input. Every echoed line except a valid wait is followed by exactly one
 * Engine.Frame, even after an error. Show prints the active objects through Describe, then the
 * ship, camera, game and zoom state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the stand-in engine: starts the game and runs typed commands, each
/// followed by one 0.02 s frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// Invariant culture, so commands parse and output prints with a dot as the decimal separator
    /// whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Axes and keys set by axis commands, kept only so Start can release them; a name may be added
    /// more than once, which the reset handles the same way.
    /// </summary>
    static readonly List<string> heldAxes = new List<string>();
    static readonly List<KeyCode> heldKeys = new List<KeyCode>();

    // The third-person zoom: scroll wheel, or Z held.
    public static CameraControl Zoom;

    public static void Start()
    {
        // A fresh launch: nothing held, time running.
        foreach (string axis in heldAxes)
        {
            Input.SetAxis(axis, 0);
        }
        foreach (KeyCode key in heldKeys)
        {
            Input.SetKey(key, false);
        }
        heldAxes.Clear();
        heldKeys.Clear();
        Time.timeScale = 1;
        Zoom = new CameraControl(CameraControl.TargetEnum.Distance, KeyCode.Z, CameraControl.MouseCodeEnum.ScrollWheel, 1f);
        // The builder must be registered before LoadScene(0) asks for scene 0.
        Engine.RegisterScene(0, Scene.Build);
        SceneManager.LoadScene(0);
        // One frame runs before any command is read.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # get no echo and no frame, so command scripts can
        // carry their own comments.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + line);
        // Splitting drops repeated spaces, so "slide  Music   0.5" has three words; the trimmed
        // line is non-empty here, so words[0] always exists.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // wait needs exactly one parsable number; any other form falls through to Execute, which
        // answers with its usage text.
        if (words[0] == "wait" && words.Length == 2 && Number(words[1], out float seconds))
        {
            // Frames are seconds / FrameTime, rounded: with a 0.02 s frame, "wait 0.5" runs 25
            // frames. A zero or negative count runs none, and no extra frame follows a wait.
            for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--)
            {
                Engine.Frame();
            }
            return;
        }
        // An error is printed, but the frame below still runs.
        string error = Execute(words);
        if (error != null)
        {
            Console.WriteLine("error: " + error);
        }
        Engine.Frame();
    }

    static string Execute(string[] w)
    {
        // Most commands take a NAME, which may hold spaces, and then a number.
        string name = string.Join(" ", w, 1, Math.Max(0, w.Length - 2));
        float value = 0;
        // Needs at least three words, so there is always a name of one or more words before the
        // final number.
        bool numbered = w.Length >= 3 && Number(w[w.Length - 1], out value);
        switch (w[0])
        {
            case "click":
                {
                    // click takes every word after it as the name, with no number.
                    Button button = Find<Button>(string.Join(" ", w, 1, w.Length - 1));
                    if (button == null)
                    {
                        return "no active button " + string.Join(" ", w, 1, w.Length - 1);
                    }
                    // A locked button is found but not pressed, and this is not reported as an
                    // error.
                    if (button.interactable)
                    {
                        button.onClick.Invoke();
                    }
                    return null;
                }
            case "slide":
                {
                    // The slider is looked up only when the line ends in a number, so a malformed
                    // line gets the usage text rather than a not-found message.
                    Slider slider = numbered ? Find<Slider>(name) : null;
                    if (slider == null)
                    {
                        return numbered ? "no active slider " + name : "usage: slide NAME VALUE";
                    }
                    slider.value = value;
                    return null;
                }
            case "drag":
                {
                    IDragHandler wheel = numbered ? Find<IDragHandler>(name) : null;
                    if (wheel == null)
                    {
                        return numbered ? "nothing to drag named " + name : "usage: drag NAME DX";
                    }
                    // Only a horizontal delta is sent; SteeringWheel adds it to its angle in
                    // degrees, so "drag Wheel 45" on the HUD wheel turns it 45 degrees.
                    PointerEventData drag = new PointerEventData { delta = new Vector2(value, 0) };
                    Engine.Run(() => wheel.OnDrag(drag), "OnDrag");
                    return null;
                }
            case "release":
                {
                    string target = string.Join(" ", w, 1, w.Length - 1);
                    IEndDragHandler wheel = Find<IEndDragHandler>(target);
                    if (wheel == null)
                    {
                        return "nothing to release named " + target;
                    }
                    // Once released, SteeringWheel springs back at 300 degrees a second, 6 a frame
                    // at 0.02 s, so from 45 degrees it is centred after 8 frames.
                    Engine.Run(() => wheel.OnEndDrag(new PointerEventData()), "OnEndDrag");
                    return null;
                }
            case "touch":
                return w.Length == 5 ? Touch(w) : "usage: touch FINGER PHASE X Y";
            case "axis":
                if (!numbered)
                {
                    return "usage: axis NAME VALUE";
                }
                // Enum.TryParse also accepts numeric strings, so names starting with a digit go to
                // SetAxis instead of becoming a KeyCode by number. For example, "axis Space 1"
                // presses Space and "axis Space 0" releases it.
                if (Enum.TryParse(name, out KeyCode key) && !char.IsDigit(name[0]))
                {
                    Input.SetKey(key, value != 0);
                    heldKeys.Add(key);
                }
                else
                {
                    Input.SetAxis(name, value);
                    heldAxes.Add(name);
                }
                return null;
            case "show":
                Show();
                return null;
            // Reached only when Run's own wait check failed, as with "wait" alone or "wait x".
            case "wait":
                return "usage: wait SECONDS";
            default:
                return "unknown command " + w[0] + " (click, slide, drag, release, touch, axis, wait, show)";
        }
    }

    static string Touch(string[] w)
    {
        // The phase is matched ignoring case, so "began" works; all four fields must parse or no
        // touch is added.
        if (!int.TryParse(w[1], out int finger) || !Enum.TryParse(w[2], true, out TouchPhase phase)
            || !Number(w[3], out float x) || !Number(w[4], out float y))
        {
            return "usage: touch FINGER Began|Moved|Stationary|Ended|Canceled X Y";
        }
        Input.AddTouch(new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y) });
        return null;
    }

    static bool Number(string s, out float value)
    {
        // NumberStyles.Float accepts a sign and an exponent such as 1e-2, but no thousands
        // separators.
        return float.TryParse(s, NumberStyles.Float, Inv, out value);
    }

    // The active object NAME (or PARENT/NAME) with a T; of several, the last, drawn on top.
    static T Find<T>(string name) where T : class
    {
        T found = null;
        foreach (GameObject go in Engine.Objects)
        {
            // Objects inactive in the hierarchy are skipped, so a name only matches on panels
            // currently shown.
            T part = go.activeInHierarchy && Named(go, name) ? go.GetComponent<T>() : null;
            if (part != null)
            {
                found = part;
            }
        }
        return found;
    }

    static bool Named(GameObject go, string name)
    {
        // A name without a slash matches the object name alone. "PanelLevels/Back" splits at the
        // first slash and also requires the direct parent to be named PanelLevels. That is how the
        // several Back buttons Scene builds are told apart.
        int slash = name.IndexOf('/');
        if (slash < 0)
        {
            return go.name == name;
        }
        Transform parent = go.transform.parent;
        return go.name == name.Substring(slash + 1) && parent != null && parent.name == name.Substring(0, slash);
    }

    static void Show()
    {
        foreach (GameObject go in Engine.Objects)
        {
            // Inactive objects, and objects with nothing to describe, print no line.
            string state = go.activeInHierarchy ? Describe(go) : "";
            if (state.Length > 0)
            {
                Console.WriteLine(go.name + ":" + state);
            }
        }
        GameManager gm = GameManager.instance;
        if (gm != null)
        {
            // Printed only while GameManager holds a player boat; the speed comes from that boat's
            // Rigidbody.
            if (gm.PlayerBoat != null)
            {
                Transform ship = gm.PlayerBoat.transform;
                Rigidbody body = gm.PlayerBoat.GetComponent<Rigidbody>();
                Console.WriteLine("ship " + ship.name + " at " + Where(ship.position) + " heading " + F(ship.eulerAngles.y, "0.0")
                    + " speed " + F(body.velocity.magnitude, "0.00"));
            }
            Camera view = gm.ActiveCamera;
            if (view != null)
            {
                // " off" marks an ActiveCamera whose object is inactive.
                Console.WriteLine("camera " + view.name + " at " + Where(view.transform.position) + (view.gameObject.activeInHierarchy ? "" : " off"));
            }
            Console.WriteLine("game Health " + F(gm.Health, "0") + " RepPoint " + gm.RepPoint + " Stars " + gm.Stars
                + " PlayerXP " + F(gm.PlayerXP, "0.#") + " timeScale " + F(Time.timeScale, "0.##"));
        }
        SteeringController deck = SteeringController.instance;
        // The deck line appears only while the first-person deck is active.
        if (deck != null && deck.Deck != null && deck.Deck.activeInHierarchy)
        {
            Console.WriteLine("deck gear " + deck.Speed + " levers " + deck.leftValue + " " + deck.rightValue);
        }
        // GameObject.Find returns only active objects, so these lines disappear while the traffic
        // ship or the menu boat is inactive.
        GameObject ai = GameObject.Find("AIShip");
        if (ai != null)
        {
            Console.WriteLine("ai AIShip at " + Where(ai.transform.position));
        }
        GameObject boat = GameObject.Find("MenuBoat");
        if (boat != null)
        {
            float roll = boat.transform.eulerAngles.z;
            // eulerAngles.z lies between 0 and 360, so a roll of 355 prints as -5.0, matching the
            // -5 to 5 range Scene gives the menu boat.
            Console.WriteLine("menu boat roll " + F(roll > 180 ? roll - 360 : roll, "0.0"));
        }
        Console.WriteLine("zoom " + F(Zoom.Value + 0f, "0.00"));
    }

    // One object's visible parts; a button's label child is folded into the button.
    static string Describe(GameObject go)
    {
        Transform parent = go.transform.parent;
        // Children of a button, such as its label, return empty so Show does not list them a
        // second time.
        if (parent != null && parent.GetComponent<Button>() != null)
        {
            return "";
        }
        string s = "";
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            // The label is read from child 0 only.
            Text label = go.transform.childCount > 0 ? go.transform.GetChild(0).GetComponent<Text>() : null;
            s += " button" + (label != null ? " \"" + label.text + "\"" : "") + (button.interactable ? "" : " locked");
        }
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            s += " text \"" + text.text + "\"" + (text.enabled ? "" : " hidden");
        }
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            s += " image " + (image.sprite != null ? image.sprite.name : "none") + " fill " + F(image.fillAmount, "0.00") + (image.enabled ? "" : " hidden");
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            s += " slider " + F(slider.value, "0.00") + " at " + Where(go.transform.localPosition);
        }
        SteeringWheel wheel = go.GetComponent<SteeringWheel>();
        if (wheel != null)
        {
            // GetClampedValue is angle / MaximumAngle, from -1 to 1: 45 degrees on a 90-degree
            // wheel prints 0.50.
            s += " wheel " + F(wheel.GetClampedValue(), "0.00") + " at " + Where(go.transform.localPosition);
        }
        return s;
    }

    static string Where(Vector3 v)
    {
        return "(" + F(v.x, "0.0") + ", " + F(v.y, "0.0") + ", " + F(v.z, "0.0") + ")";
    }

    static string F(float f, string format)
    {
        // Fixed formats round, so 2.46 with "0.0" prints 2.5.
        return f.ToString(format, Inv);
    }
}
