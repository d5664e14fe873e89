// The host's part, which the Unity editor and player play for the real game: it builds the two
// scenes from the real scripts, runs the frames of the engine stand-in and delivers the clicks and
// animation events typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Each scene's scripts, in the order the engine starts them.
    /// </summary>
    private static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
    {
        ["Start"] = new[]
        {
            typeof(StartAnim), typeof(StartButton), typeof(BgAnimation), typeof(XianwengAnimation),
            typeof(People2Animation), typeof(People1Animation), typeof(FontAnimation),
        },
        ["SampleScene"] = new[]
        {
            typeof(AttackSystem), typeof(CountdownTimer), typeof(DynamicMaskExample), typeof(InspectLightAnim),
            typeof(Pause), typeof(FailSceneSystem), typeof(WinSkip), typeof(Shooting), typeof(ComboAnim),
            typeof(ShootClose),
        },
    };

    /// <summary>
    /// Objects that the scenes hold hidden until a script shows them.
    /// </summary>
    private static readonly string[] Hidden = { "TapToStart", "Popo", "Fail", "Win", "PausePan", "ShootingGo" };

    public static List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
    public static Dictionary<string, Object> Objects = new Dictionary<string, Object>();

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Boots the engine on the title scene.
    /// </summary>
    public static void Start()
    {
        Engine.Boot(Build, "Start");
    }

    /// <summary>
    /// Makes the scene's scripts and fills their inspector fields, as a scene file does: an engine
    /// object named after its field, shared by fields of that name, or the scene's script of the
    /// field's type.
    /// </summary>
    private static List<MonoBehaviour> Build(string scene)
    {
        Scripts = Scenes[scene].Select(type => (MonoBehaviour)Activator.CreateInstance(type)).ToList();
        Objects = new Dictionary<string, Object>();
        foreach (MonoBehaviour script in Scripts)
        {
            script.name = script.GetType().Name;
            foreach (FieldInfo field in script.GetType().GetFields().Where(f => typeof(Object).IsAssignableFrom(f.FieldType)))
            {
                Object value = Scripts.FirstOrDefault(field.FieldType.IsInstanceOfType);
                if (value == null && !Objects.TryGetValue(field.Name, out value))
                {
                    value = (Object)Activator.CreateInstance(field.FieldType);
                    value.name = field.Name;
                    if (value is GameObject gameObject)
                    {
                        gameObject.activeSelf = !Hidden.Contains(field.Name);
                    }
                    Objects[field.Name] = value;
                }
                field.SetValue(script, value);
            }
        }
        return Scripts;
    }

    /// <summary>
    /// Runs one command: click NAME, event SCRIPT.METHOD, wait SECONDS or show NAME.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string command = words.FirstOrDefault();
        string name = words.Length > 1 ? words[1] : "";
        string[] parts = name.Split('.');
        MonoBehaviour script = Scripts.FirstOrDefault(s => s.name == parts[0]);
        MethodInfo method = parts.Length == 2 ? script?.GetType().GetMethod(parts[1], Type.EmptyTypes) : null;
        Objects.TryGetValue(name, out Object value);
        if (command == null)
        {
            return;
        }
        else if (command == "click" && value is IPointerClickHandler button)
        {
            button.OnPointerClick();
        }
        else if (command == "event" && method != null)
        {
            method.Invoke(script, null);
        }
        else if (command == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            for (int frame = 0; frame < Math.Round(seconds * 50); frame++)
            {
                Engine.Frame(0.02f);
            }
        }
        else if (command == "show" && value != null)
        {
            Console.WriteLine(value);
        }
        else if (command == "show" && script != null && parts.Length == 1)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Console.WriteLine(script.name + "." + field.Name + " = " + (field.GetValue(script) ?? "null"));
            }
        }
        else
        {
            Console.WriteLine("unknown: " + line.Trim());
        }
        Engine.LoadPending();
    }
}
