using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the scenes that Scenes builds, turns typed commands into held keys,
/// button clicks and inspector values, and tells what the player would see.
/// </summary>
public class Host
{
    const string Usage = "Commands: KEYS FRAMES (e.g. D 60, D,Space 1, - 30), click OBJECT METHOD, set OBJECT FIELD VALUE";

    public Host()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Frame();
    }

    /// <summary>
    /// Runs one command and returns what the player sees after it. A click or a set happens in a
    /// frame with every key up.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            KeyCode[] keys = new KeyCode[0];
            if (words[0] != "-")
            {
                try
                {
                    keys = words[0].Split(',').Select(Enum.Parse<KeyCode>).ToArray();
                }
                catch (ArgumentException)
                {
                    return "Keys are KeyCode names joined by commas: " + string.Join(", ", Enum.GetNames<KeyCode>());
                }
            }
            Input.Hold(keys);
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Frame();
            }
            return View();
        }
        if (words.Length < 3 || words[0] != "click" && words[0] != "set")
        {
            return Usage;
        }
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            return "No active object named " + words[1];
        }
        string failure = words[0] == "click" ? Click(target, words[2]) : Set(target, words[2], string.Join(" ", words.Skip(3)));
        if (failure != null)
        {
            return failure;
        }
        Input.Hold(new KeyCode[0]);
        Frame();
        return View();
    }

    /// <summary>
    /// A scene loaded at the end of the frame is started in one more frame with every key up, as
    /// the player first sees it then.
    /// </summary>
    static void Frame()
    {
        Engine.Frame();
        if (Time.timeSinceLevelLoad == 0f)
        {
            Input.Hold(new KeyCode[0]);
            Engine.Frame();
        }
    }

    static string Click(GameObject target, string methodName)
    {
        foreach (Component component in target.GetComponents<Component>())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, Type.EmptyTypes);
            if (method != null)
            {
                try
                {
                    method.Invoke(component, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine("Exception in " + methodName + ": " + e.InnerException.Message);
                }
                return null;
            }
        }
        return target.name + " has no method " + methodName;
    }

    static string Set(GameObject target, string memberName, string value)
    {
        foreach (Component component in target.GetComponents<Component>())
        {
            FieldInfo field = component.GetType().GetField(memberName);
            PropertyInfo property = component.GetType().GetProperty(memberName);
            Type type = field?.FieldType ?? (property != null && property.CanWrite ? property.PropertyType : null);
            if (type != null)
            {
                object converted;
                try
                {
                    converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException)
                {
                    return memberName + " takes a " + type.Name;
                }
                field?.SetValue(component, converted);
                property?.SetValue(component, converted);
                return null;
            }
        }
        return target.name + " has no field " + memberName;
    }

    /// <summary>
    /// The scene, the player, every shown text and slider, and the Canvas animator's true bools.
    /// </summary>
    public string View()
    {
        StringBuilder view = new StringBuilder("Scene: " + SceneManager.activeSceneName + "\n");
        PlayerMovement player = GameObject.Find("Player")?.GetComponent<PlayerMovement>();
        if (player != null)
        {
            string form = player.isDead ? "dead" : player.GraveStone.activeInHierarchy ? "gravestone" : player.Wings.activeInHierarchy ? "wings" : "body";
            view.AppendLine("Player: x " + Number(player.transform.position.x) + ", y " + Number(player.transform.position.y)
                + ", health " + Number(player.Health) + ", " + form);
        }
        foreach (Component shown in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            if (shown is Text text)
            {
                view.AppendLine("  " + shown.name + ": " + text.text);
            }
            if (shown is Slider slider)
            {
                view.AppendLine("  " + shown.name + ": " + Number(slider.value));
            }
        }
        Animator canvas = GameObject.Find("Canvas")?.GetComponent<Animator>();
        if (canvas != null && canvas.TrueBools().Any())
        {
            view.AppendLine("Canvas: " + string.Join(", ", canvas.TrueBools()));
        }
        return view.ToString().TrimEnd();
    }

    static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
