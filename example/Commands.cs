// The host's part of the engine: each typed line becomes the clicks, input and collisions that the
// engine would deliver, or runs frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// The first word picks the command, and the rest are its arguments. A missing word, a bad
    /// number or a failed parse throws inside the try below. The error is printed there, so one bad
    /// line does not stop the input loop.
    /// </summary>
    public static void Run(string line)
    {
        // Dropping empty entries keeps word positions fixed when words are split by several
        // spaces. A blank line gives no words and is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The rest of the line after n words, spaces included.
        string Rest(int n) => line.Trim().Split(' ', n + 1).ElementAtOrDefault(n) ?? "";
        // The invariant culture makes "1.5" parse the same on every machine locale.
        float Number(int n) => float.Parse(words[n], CultureInfo.InvariantCulture);
        GameObject target = null;
        // Only these five commands name an object as their second word. The assignment inside the
        // condition leaves target set for the switch. For every other command, target stays null.
        if ("send type set activate collide".Split(' ').Contains(words[0]) && (target = Find(words.ElementAtOrDefault(1))) == null)
        {
            Console.WriteLine("no object named " + words.ElementAtOrDefault(1));
            return;
        }
        try
        {
            switch (words[0])
            {
                case "frames":
                    // "frames 3" runs three frames. The loop stops early once the game has quit,
                    // and a count of zero or less runs none.
                    for (int i = int.Parse(words[1]); i > 0 && !Application.hasQuit; i--)
                        Engine.Frame();
                    break;
                case "send":
                    // The argument is everything after the method name. An integer is passed as an
                    // int, an empty rest as null, and anything else as the string. For example,
                    // "send LoadingScreen LoadLevel 2" passes int 2, which
                    // LoadingScreen.LoadLevel(int) accepts.
                    string argument = Rest(3);
                    target.SendMessage(words[2], int.TryParse(argument, out int number) ? number : argument == "" ? null : argument);
                    break;
                case "type":
                    // The new text is the whole rest of the line, spaces kept.
                    if (target.GetComponent<InputField>() == null)
                        Console.WriteLine(words[1] + " has no input field");
                    else
                        target.GetComponent<InputField>().text = Rest(2);
                    break;
                case "set":
                    // GetField(name) finds only public fields, and the first component holding one
                    // wins. The text is converted to the field's type. For example, "set Enemy
                    // wait 0.5" makes Enemy.wait 0.5f. A type that cannot be converted from a
                    // string throws, and the catch below reports it.
                    Component owner = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(words[2]) != null);
                    var field = owner?.GetType().GetField(words[2]);
                    if (field == null)
                        Console.WriteLine("no field " + words[2] + " on " + words[1]);
                    else
                        field.SetValue(owner, Convert.ChangeType(Rest(3), field.FieldType, CultureInfo.InvariantCulture));
                    break;
                case "activate":
                    // bool.Parse accepts "true" or "false" in any case. Any other word throws.
                    target.SetActive(bool.Parse(words[2]));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    break;
                case "press":
                    // A press marks the button both held and newly down. A release clears the held
                    // flag and marks it newly up.
                    Input.button = Input.buttonDown = true;
                    break;
                case "release":
                    Input.button = false;
                    Input.buttonUp = true;
                    break;
                case "touch":
                    Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(Number(1), Number(2)) });
                    break;
                case "platform":
                    // The name must spell a RuntimePlatform member exactly, because Enum.Parse
                    // without ignoreCase is case-sensitive.
                    Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
                    break;
                case "overui":
                    EventSystem.current.pointerOverUI = bool.Parse(words[1]);
                    break;
                case "key":
                    Input.keyDown = Enum.Parse<KeyCode>(words[1]);
                    break;
                case "collide":
                    // Each object gets OnCollisionEnter2D with the other's Collider2D, the target
                    // first. DontRequireReceiver lets objects without a handler pass silently. For
                    // example, "collide ArmL1 Head2" in Ragdoll has ArmL1's HitRagdoll take one
                    // health from the Enemy figure. Head2 has no HitRagdoll, so its message does
                    // nothing.
                    GameObject other = Find(words.ElementAtOrDefault(2));
                    if (other == null)
                    {
                        Console.WriteLine("no object named " + words.ElementAtOrDefault(2));
                        return;
                    }
                    target.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other.GetComponent<Collider2D>() }, SendMessageOptions.DontRequireReceiver);
                    other.SendMessage("OnCollisionEnter2D", new Collision2D { collider = target.GetComponent<Collider2D>() }, SendMessageOptions.DontRequireReceiver);
                    break;
                case "online":
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "offline":
                    Application.internetReachability = NetworkReachability.NotReachable;
                    break;
                case "language":
                    Application.systemLanguage = Enum.Parse<SystemLanguage>(words[1]);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // The whole line is echoed with the message, so the failing command is visible.
            Console.WriteLine("cannot run \"" + line + "\": " + e.Message);
        }
    }

    // The screen: the scene's name, then each active object, with its text where it has one.
    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Objects that are inactive themselves or through a parent are skipped. The order is the
        // one FindObjectsOfTypeAll returns.
        foreach (GameObject shown in Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).Where(o => o.activeInHierarchy))
        {
            Text text = shown.GetComponent<Text>();
            // An enabled Text wins. A disabled one falls back to an InputField's text, and with
            // neither only the name is printed. For example, the Shooter scene's EARLY, whose Text
            // is disabled, shows as just "EARLY".
            string content = text != null && text.enabled ? text.text : shown.GetComponent<InputField>()?.text;
            // Newlines become " | " so each object stays on one output line.
            Console.WriteLine(content == null ? shown.name : shown.name + ": " + content.Replace("\n", " | "));
        }
    }

    // Also an object that is inactive now.
    static GameObject Find(string name) =>
        GameObject.Find(name) ?? Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
}
