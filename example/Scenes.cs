/*
 * Builds the two scenes that Engine loads, creating their objects and components and setting the
 * fields the scripts read. Register hands Engine one builder method per scene. Engine holds back
 * Awake and OnEnable until a builder returns, so fields set after AddComponent are in place before
 * any script runs. Each builder creates objects through Object, Objects and Add, sets the fields
 * that must share objects by hand, and then calls Wire to fill the public fields still null with
 * placeholders. Order matters: Wire keeps any field already set, and a field copied from another
 * component is only non-null after that component has been wired.
 */
using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using RockVR.Video;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using UnityStandardAssets.Utility;

/// <summary>
/// What Unity's scene files hold: the objects of "Menu" and "GamePlay1", with the components of
/// src/ wired as the inspector wires them. Each object is named after the field that points at it.
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registration order sets Application.loadedLevel, so Menu is index 0 and GamePlay1 index 1.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("GamePlay1", GamePlay1);
    }

    static void Menu()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        menu.gameObject.AddComponent<AudioSource>();
        menu.btnClickSound = new[] { new AudioClip { name = "btnClickSound1" }, new AudioClip { name = "btnClickSound2" } };
        // Created inactive, so after the load it gets neither Awake nor OnEnable until something
        // activates it.
        LevelSelectionController levels = Add<LevelSelectionController>("levelSelection", false);
        menu.levelSelection = levels.gameObject;
        // Fifteen buttons, levels1 to levels15, all made non-interactable below.
        levels.levels = Enumerable.Range(1, 15).Select(i => Add<Button>("levels" + i)).ToArray();
        Array.ForEach(levels.levels, button => button.interactable = false);
        levels.lockimgelist = Objects("lockimgelist", true);
        // Each field named in the list gets an inactive object of its own; every other null field
        // gets an active one.
        Wire(menu, "WeponMenu settingsMenu cridetMenu helpPanel bonusPanel errorPanel missionRewardPannel exitDailog pricePannel upGradeBackBtn");
        // Copied after Wire, because WeponMenu is still null before it; mainlevel and WeponMenu
        // are then one object.
        levels.mainlevel = menu.WeponMenu;
        Wire(levels, "loadingScreen");
        Add<FacebookController>("FacebookController");
    }

    static void GamePlay1()
    {
        // The Player tag lets FindGameObjectWithTag find the truck, and its Collider lets
        // Engine.Trigger accept it as the object that enters.
        GameObject truck = Object("Player");
        truck.tag = "Player";
        truck.AddComponent<Collider>();
        Rigidbody body = truck.AddComponent<Rigidbody>();
        GameObject gameOn = Object("gameOn");
        GameObject fire = Object("fire");
        fire.AddComponent<ParticleSystem>().Play();
        ParticleSystemDestroyer destroyer = fire.AddComponent<ParticleSystemDestroyer>();
        destroyer.stopTime = 10;
        ParticleSystemMultiplier multiplier = fire.AddComponent<ParticleSystemMultiplier>();

        Timer timer = Add<Timer>("timer");
        Wire(timer);
        levelHandler level = Add<levelHandler>("levelHandler");
        level.Player = truck;
        level.GameOn = gameOn;
        level.timer = timer;
        level.playerPosition = Objects("playerPosition", true).Select(o => o.transform).ToArray();
        // Level i stops its fire after 40 + 10·i seconds: level 1 after 50 and level 15 after 190.
        level.stopfireTime = Enumerable.Range(1, 15).Select(i => 40f + 10 * i).ToArray();
        for (int i = 1; i <= 15; i++)
        {
            // Start positions are spaced 100 apart on x, from 100 for level 1 to 1500 for level
            // 15.
            level.playerPosition[i - 1].position = new Vector3(100 * i, 0, 0);
            // Sets the fields ObjectsShowInLevel1 to ObjectsShowInLevel15 by name, each to a
            // one-element array holding an inactive object.
            typeof(levelHandler).GetField("ObjectsShowInLevel" + i).SetValue(level, new[] { Object("ObjectsShowInLevel" + i, false) });
        }
        // Wired last, so Player, GameOn, timer, the positions and the level arrays set above are
        // kept.
        Wire(level);

        GamePlay play = Add<GamePlay>("GamePlay");
        play.gameOn = gameOn;
        play.Particals = destroyer;
        play.audiosurce = play.gameObject.AddComponent<AudioSource>();
        play.audioclips = new[] { new AudioClip { name = "successClip" }, new AudioClip { name = "gameOverClip" } };
        Wire(play, "gameSucces gamePause");
        // Needs the Slider that Wire just created; value and maximum both become the largest
        // stopfireTime, 190.
        play.fireBar.value = play.fireBar.maxValue = level.stopfireTime.Max();
        Add<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript");

        Wire(Add<CallHelpLine>("CallHelpLine"));
        OfficerHelpLine officer = Add<OfficerHelpLine>("OfficerHelpLine");
        officer.CallerText = Add<Text>("OfficerText");
        officer.TxtPanel = Object("OfficerPanel");
        CamerManager cameras = Add<CamerManager>("CamerManager");
        cameras.level_cam = Objects("level_cam", false);
        Wire(cameras, "firBurgade_Cam");

        StopPoint stop = Add<StopPoint>("StopPoint");
        stop.gameObject.AddComponent<Collider>();
        stop.car = body;
        stop.Particals = destroyer;
        stop.SystemMultiplier = multiplier;
        Wire(stop, "waterspray");
        Destroyobject remover = Add<Destroyobject>("Destroyobject");
        remover.gameObject.AddComponent<Collider>();
        Wire(remover);
        // The tag and the Collider let this object be found by tag and act as the entering object
        // in Engine.Trigger.
        GameObject person = Object("wordan");
        person.tag = "wordan";
        person.AddComponent<Collider>();

        CharacterManager fireman = Add<CharacterManager>("FireMen");
        fireman.tag = "FireMen";
        fireman.Anim = fireman.gameObject.AddComponent<Animator>();
        fireman.patrolBehavior = fireman.gameObject.AddComponent<PatrolBehavior>();
        // Disabled during the load, so after it the component gets Awake but no OnEnable.
        fireman.patrolBehavior.enabled = false;
        PointController points = Add<PointController>("PointController", false);
        // Two points, genPoints1 and genPoints2, each given a disabled GeneratePoints below.
        points.genPoints = Objects("genPoints", true, 2);
        Array.ForEach(points.genPoints, p => p.AddComponent<GeneratePoints>().enabled = false);
        GenRescueTeam rescue = Add<GenRescueTeam>("GenRescueTeam");
        Wire(rescue, "rescueController");
        // DoorAnim is the Animator that Wire created just before, so this line must follow Wire.
        rescue.DoorAnim.enabled = false;

        CameraManagemnet management = Add<CameraManagemnet>("CameraManagemnet");
        management.StopCollider = stop.gameObject;
        management.wordan = new[] { person };
        management.p_rig = body;
        management.Points = points.genPoints;
        management.GameOn = gameOn;
        // One GeneratePoints per point, in the same order as Points.
        management.generatePoints = points.genPoints.Select(p => p.GetComponent<GeneratePoints>()).ToArray();
        Wire(management);

        VideoCaptureCtrl capture = Add<VideoCaptureCtrl>("VideoCaptureCtrl");
        capture.VideoCaptures = new[] { Add<VideoCapture>("VideoCapture") };
        capture.AudioCapture = Add<AudioCapture>("AudioCapture");
    }

    /// <summary>
    /// The constructor adds the object to Engine's object list; during a load, deactivating it only
    /// clears the flag.
    /// </summary>
    static GameObject Object(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>name1 to name15 (or count of them).</summary>
    static GameObject[] Objects(string name, bool active, int count = 15)
    {
        // For example, Objects("genPoints", true, 2) gives genPoints1 and genPoints2.
        return Enumerable.Range(1, count).Select(i => Object(name + i, active)).ToArray();
    }

    static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        return Object(name, active).AddComponent<T>();
    }

    /// <summary>
    /// Fills each public field left unset as Unity does: an array empty, a GUIStyle new, and a field
    /// of an engine type an object of its own, named after the field, inactive where inactive names it.
    /// </summary>
    static void Wire(Component component, string inactive = "")
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            Type type = field.FieldType;
            // Only null fields are filled. A value-type field boxes to a non-null value, so it is
            // always skipped.
            if (field.GetValue(component) != null)
            {
                continue;
            }
            if (type.IsArray)
            {
                field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (type == typeof(GUIStyle))
            {
                field.SetValue(component, new GUIStyle());
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // With the default "" the split yields only an empty name, which matches no field,
                // so every object stays active.
                GameObject obj = Object(field.Name, !inactive.Split(' ').Contains(field.Name));
                // A GameObject field gets the object itself. A Transform field gets the object's
                // own transform rather than a second one. Any other component type is added
                // through the generic AddComponent, which fails for a type without a public
                // parameterless constructor.
                field.SetValue(component, type == typeof(GameObject) ? obj : type == typeof(Transform) ? obj.transform
                    : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(obj, null));
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // Other engine assets, such as an AudioClip, become a bare instance named after
                // the field.
                UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
                placeholder.name = field.Name;
                field.SetValue(component, placeholder);
            }
        }
    }
}
