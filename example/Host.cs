/*
 * Runs a text console in place of the Unity player, its Inspector, its touch input and its
 * physics. Do splits a line into words and hands them to Command, which dispatches on the first
 * word. Each command sets input, fields or messages and then advances the engine with Engine.Frame
 * or Engine.Run, so its effects show on the next Show. A bad command raises HostError, which Do
 * prints before it goes on; an exception thrown by a game method that Click invokes is logged
 * instead. Start must run before the first Do, because it is what builds and loads the menu scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the game: starts in "menu" and carries out typed commands, one a
/// line. What the game reports (ads, sounds, scene loads, exceptions) is printed as it happens.
/// </summary>
public class Host
{
    /// <summary>
    /// Every line the host writes goes here, and Start also makes it Engine.output, so engine
    /// reports and command replies come out in one stream.
    /// </summary>
    readonly Action<string> print;

    public Host(Action<string> print)
    {
        this.print = print;
    }

    /// <summary>A fresh engine and an empty save, then the menu's first frame.</summary>
    public void Start()
    {
        // The reset has to come before Register, because Reset clears Engine.scenes and
        // Engine.resources; scenes registered first would be wiped.
        Engine.Reset();
        Engine.output = print;
        Scenes.Register();
        Engine.Load("menu");
        // Load builds the menu and wakes its active objects, but Start on its scripts only runs
        // inside a frame, so this first frame is needed before any command.
        Engine.Frame();
    }

    public void Do(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line gives no words and is
        // ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            Command(words[0], words.Skip(1).ToArray());
        }
        catch (HostError e)
        {
            print("error: " + e.Message);
        }
    }

    void Command(string name, string[] args)
    {
        switch (name)
        {
            case "click":
                // Need returns the whole array, so Click gets "Type.Method" followed by the
                // method's arguments.
                Click(Need(args, 1));
                break;
            case "set":
                Set(Need(args, 3));
                break;
            case "swipe":
                Swipe(Need(args, 1)[0]);
                break;
            case "tap":
                Tap(Find(Need(args, 1)[0]));
                break;
            case "key":
                // The press lasts this one frame only, since Engine.Frame ends by clearing input.
                Input.PressKey(Parse<KeyCode>(Need(args, 1)[0]));
                Engine.Frame();
                break;
            case "platform":
                // Need runs twice, once for each comparison, and any word other than "webgl" or
                // "android" raises HostError.
                Application.platform = Need(args, 1)[0] == "webgl" ? RuntimePlatform.WebGLPlayer : Need(args, 1)[0] == "android" ? RuntimePlatform.Android : throw new HostError("unknown platform " + args[0]);
                break;
            case "hit":
                Need(args, 1);
                // A single name makes the contact with the hero; a scene without a hero raises
                // HostError before any message is sent.
                Hit(Find(args[0]), args.Length > 1 ? Find(args[1]) : Hero().gameObject);
                Engine.Frame();
                break;
            case "spawn":
                Spawn(Need(args, 1)[0]);
                break;
            case "wait":
                // Engine.Run turns seconds into 0.02 s frames with Math.Round: "wait 1" runs 50
                // frames, "wait 0.03" rounds 1.5 to 2, and "wait 0.01" rounds 0.5 down to 0 and
                // runs none.
                Engine.Run(Number(Need(args, 1)[0]));
                break;
            case "show":
                Show();
                break;
            default:
                throw new HostError("unknown command " + name);
        }
    }

    /// <summary>
    /// Checks only the minimum count and returns the array itself, so extra words pass through and
    /// callers index from 0.
    /// </summary>
    static string[] Need(string[] args, int count)
    {
        if (args.Length < count)
        {
            throw new HostError("missing arguments");
        }
        return args;
    }

    // What a UI button or another script does inside a frame: calls the public method on the
    // component, then the frame runs on.
    void Click(string[] args)
    {
        string[] parts = args[0].Split('.');
        Component target = Active(parts[0]);
        // The method is matched on its name and on a parameter count equal to the number of extra
        // words; of several overloads with that count, the first returned by GetMethods wins.
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == parts.Last() && m.GetParameters().Length == args.Length - 1);
        // This check comes after Active, so "a.b.c" fails with "no a in the scene" when type a is
        // missing, rather than with the method message.
        if (parts.Length != 2 || method == null)
        {
            throw new HostError("no method " + args[0] + " with " + (args.Length - 1) + " arguments");
        }
        ParameterInfo[] parameters = method.GetParameters();
        // Each word is converted to its parameter's type; a Transform parameter is given as an
        // object name and resolved by Find.
        object[] values = parameters.Select((p, i) => Value(p.ParameterType, args[i + 1])).ToArray();
        try
        {
            // DoNotWrapExceptions makes the game's own exception reach the catch rather than a
            // TargetInvocationException; it is logged, and the frame below still runs.
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
        Engine.Frame();
    }

    // What the Inspector does: sets a field of a component on the named object.
    void Set(string[] args)
    {
        string[] parts = args[1].Split('.');
        // The component is matched by its simple type name, the first of that name on the object;
        // a missing one and a field name without exactly one dot give the same error.
        Component target = Find(args[0]).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]);
        FieldInfo field = target == null || parts.Length != 2 ? null : target.GetType().GetField(parts[1]);
        if (field == null)
        {
            throw new HostError("no field " + args[1] + " on " + args[0]);
        }
        // No frame runs after the value is set, so the change is only seen by the next command
        // that advances the engine.
        field.SetValue(target, Value(field.FieldType, args[2]));
    }

    // The active component of that type, else an inactive one, as a button calls its target
    // whatever the state of the target's object.
    static Component Active(string typeName)
    {
        // The type is looked up by name only in the game's assembly, the one holding
        // GameController.
        Type type = typeof(GameController).Assembly.GetType(typeName);
        // The conditional binds looser than ??, so a null type gives null at once; otherwise
        // FindObjectOfType is tried first, then every scene object, inactive ones included.
        Component found = type == null ? null : (Component)UnityEngine.Object.FindObjectOfType(type)
            ?? SceneObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);
        if (found == null)
        {
            throw new HostError("no " + typeName + " in the scene");
        }
        return found;
    }

    /// <summary>The loaded scene's objects, inactive ones too, from the engine's own list.</summary>
    static IEnumerable<GameObject> SceneObjects()
    {
        // The engine's list is read by reflection and copied, so objects added or removed during
        // the caller's loop do not disturb it. Prefabs made into assets are absent, because
        // MakeAsset takes them off this list.
        var objects = (List<GameObject>)typeof(Engine).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return objects.ToArray();
    }

    static object Value(Type type, string text)
    {
        try
        {
            if (type == typeof(Transform))
            {
                return Find(text).transform;
            }
            // The invariant culture makes '.' the decimal point whatever the machine's locale.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
        {
            throw new HostError("'" + text + "' is no " + type.Name);
        }
    }

    static float Number(string text)
    {
        return (float)Value(typeof(float), text);
    }

    static T Parse<T>(string text) where T : struct
    {
        // The parse is case-sensitive and also accepts a number, so a numeric key code parses even
        // when no named member has that value.
        return Enum.TryParse(text, out T value) ? value : throw new HostError("unknown " + typeof(T).Name + " " + text);
    }

    /// <summary>The active object of that name, one with a collider first.</summary>
    static GameObject Find(string name)
    {
        // Objects with a collider win over others of the same name; an object without one is only
        // reached through GameObject.Find.
        Collider2D collider = UnityEngine.Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.name == name);
        GameObject found = collider != null ? collider.gameObject : GameObject.Find(name);
        return found ?? throw new HostError("no active object " + name);
    }

    static PlayerController Hero()
    {
        if (PlayerController.pc == null)
        {
            throw new HostError("no hero in this scene");
        }
        return PlayerController.pc;
    }

    // A vertical swipe on the left half: touches on a device, the mouse on WebGL.
    static void Swipe(string direction)
    {
        if (direction != "up" && direction != "down")
        {
            throw new HostError("swipe up or down");
        }
        // The swipe starts at a quarter of the width and half the height, in the left half, and
        // ends 200 pixels up or down: on an 800 by 600 screen, from (200, 300) to (200, 500) for
        // "up".
        var from = new Vector2(Screen.width / 4f, Screen.height / 2f);
        Vector2 to = from + new Vector2(0, direction == "up" ? 200 : -200);
        bool webgl = Application.platform == RuntimePlatform.WebGLPlayer;
        if (webgl)
        {
            Input.Mouse(from, true);
        }
        else
        {
            Input.Touch(0, from, TouchPhase.Began);
        }
        // The press and the release fall on separate frames, so the game sees a start in one
        // Update and an end in the next.
        Engine.Frame();
        if (webgl)
        {
            Input.Mouse(to, false);
        }
        else
        {
            Input.Touch(0, to, TouchPhase.Ended);
        }
        Engine.Frame();
    }

    // Touches the screen where the object is, for one frame, and lifts the finger the next.
    static void Tap(GameObject target)
    {
        Vector2 point = Camera.main.WorldToScreenPoint(target.transform.position);
        // Finger 1 is used, while Swipe uses finger 0.
        Input.Touch(1, point, TouchPhase.Began);
        Engine.Frame();
        Input.Touch(1, point, TouchPhase.Ended);
        Engine.Frame();
    }

    // The physics engine's part: both sides hear of the contact.
    static void Hit(GameObject a, GameObject b)
    {
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        if (ca == null || cb == null)
        {
            throw new HostError((ca == null ? a.name : b.name) + " has no collider");
        }
        // If either collider is a trigger, both objects get trigger messages; only when neither is
        // one do they get collision messages. The messages go out at once, outside the frame loop.
        if (ca.isTrigger || cb.isTrigger)
        {
            a.SendMessage("OnTriggerEnter2D", cb);
            b.SendMessage("OnTriggerEnter2D", ca);
        }
        else
        {
            a.SendMessage("OnCollisionEnter2D", new Collision2D(cb));
            b.SendMessage("OnCollisionEnter2D", new Collision2D(ca));
        }
    }

    // As an enemy or boss script would: 10 units ahead of the hero on its lane.
    static void Spawn(string name)
    {
        GameObject prefab = Resources.Load<GameObject>(name) ?? throw new HostError("no prefab " + name);
        Vector3 hero = Hero().transform.position;
        // No frame runs here, so the copy's Start waits for the next command that advances the
        // engine.
        UnityEngine.Object.Instantiate(prefab).transform.position = new Vector2(hero.x + 10, hero.y);
    }

    void Show()
    {
        print("scene: " + Engine.sceneName);
        GameObject canvas = GameObject.Find("Canvas");
        // A panel is any object under the Canvas that carries neither a Text nor an Image, listed
        // by its path below the Canvas.
        print("panels: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => t.root.gameObject == canvas && t.gameObject != canvas && t.GetComponent<Text>() == null && t.GetComponent<Image>() == null)
            .Select(t => Path(t, canvas.transform))));
        foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            print(sprite.name + ": " + (sprite.sprite == null ? "-" : sprite.sprite.name));
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            print(text.name + ": " + text.text);
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            print(image.name + ": " + (image.sprite == null ? "-" : image.sprite.name) + " " + image.color + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // The play scene's controllers are there from their Start on.
        PlayerController pc = PlayerController.pc;
        GameController gc = GameController.gc;
        // The state lines need the play scene and all three controllers' static references to be
        // set.
        if (Engine.sceneName == "play" && pc != null && gc != null && ChangeGunController.cgc != null)
        {
            print("state: " + GameController.gs + ", map " + pc.currentMap + ", lane " + pc.indexPos + ", health " + pc.health + "/" + pc.totalHealth
                + ", gun " + ChangeGunController.cgc.currentGun + ", power-up " + pc.specialItem);
            print("ammo: shotgun " + pc.numberBulletShotGun + ", assault " + pc.numberBulletAssaultGun + ", poison " + pc.numberBulletPosionGun + ", ice " + pc.numberBulletIceGun
                + ", grenades " + pc.numberGrenade + ", poison beasts " + pc.timePoisionBeast + ", ice grenades " + pc.numberIceGrenade);
            // Whichever skeleton's object is active is described; when sa is switched off, fireSA
            // is read.
            Spine.Unity.SkeletonAnimation body = pc.sa.gameObject.activeSelf ? pc.sa : pc.fireSA;
            print("hero: " + At(pc.transform) + ", animation " + body.AnimationName + " at speed " + body.timeScale + ", sound " + (pc.au.mute ? "muted" : "on"));
            print("background: " + string.Join(", ", gc.bgs.Where(b => b.activeSelf).Select(b => b.name)));
            if (gc.warning.activeInHierarchy)
            {
                print("warning: " + At(gc.warning.transform));
            }
            foreach (Collider2D c in UnityEngine.Object.FindObjectsOfType<Collider2D>())
            {
                // Lists colliders within 30 world units of the hero, leaving out the hero itself
                // and anything under the Canvas.
                if (c.transform.root.gameObject != canvas && c.gameObject != pc.gameObject && Vector2.Distance(c.transform.position, pc.transform.position) <= 30)
                {
                    print("object: " + c.name + " " + At(c.transform));
                }
            }
        }
    }

    // The object's names from under the Canvas down, e.g. "ShopPanel/GunPanel".
    static string Path(Transform t, Transform canvas)
    {
        // The recursion ends at a direct child of the Canvas, so it must be given a transform
        // below the Canvas, as the panel filter ensures.
        return t.parent == canvas ? t.name : Path(t.parent, canvas) + "/" + t.name;
    }

    static string At(Transform t)
    {
        // One decimal in the invariant culture: a position of (3.14, -1.2) prints as "(3.1,
        // -1.2)".
        return "(" + t.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + t.position.y.ToString("0.0", CultureInfo.InvariantCulture) + ")";
    }
}
