// The start's scenes, built in code from src/'s classes the way a scene file holds them; art and sound
// are named blank placeholders.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The order of registration sets the build indices that scene-index loads use: Main is 0,
        // Game is 1 and Wheel is 2.
        Engine.AddScene("Main", Menu);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Wheel", Wheel);
    }

    static GameObject Make(string name, Vector3 position, GameObject parent = null, bool ui = false)
    {
        var go = new GameObject(name);
        if (ui)
        {
            // This runs before the position is set, because adding a RectTransform replaces the
            // object's transform with a new one at the origin.
            go.AddComponent<RectTransform>();
        }
        go.transform.position = position;
        // The parent setter keeps the world position, so the given position is always in world
        // coordinates. A child made at its parent's position ends up with a local position of
        // zero.
        go.transform.parent = parent?.transform;
        return go;
    }

    /// <summary>
    /// Sets fields by name, serialized private ones too, as a scene file does.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // A component of type T already on the object is reused, so a second Add only sets fields.
        // For example, Add<Image> on an object made by UI sets the sprite on that same Image.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // An unknown name makes GetField return null and SetValue throw. A value of the wrong
            // type also throws, such as an int boxed for a float field, which is why the calls
            // below use f suffixes and the LayerMask cast.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }

    static Image UI(string name, GameObject parent, Color color) => Add<Image>(Make(name, Vector3.zero, parent, true), "color", color);

    static Collider Box(GameObject go, float size, bool trigger = false) =>
        Add<Collider>(go, "size", Vector3.one * size, "isTrigger", trigger);

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Menu()
    {
        GameObject canvas = Make("Canvas", Vector3.zero, null, true);
        GameObject mainPanel = Make("MainPanel", Vector3.zero, canvas, true);
        GameObject creditPanel = Make("CreditPanel", Vector3.zero, canvas, true);
        // The panel is deactivated after its children are added. While it is inactive, those
        // children are left out of Engine.Active, so they neither run nor show, and "click Back"
        // finds nothing.
        creditPanel.SetActive(false);
        var team = new List<TeamMember>();
        for (int i = 1; i <= 3; i++)
        {
            team.Add(new TeamMember { timer = 1, image = UI("Member" + i, creditPanel, new Color(1, 1, 1, 0)), sprite = new Sprite { name = "member" + i } });
        }
        // indexGame 1 names Game, by the registration order in Register.
        Add<MainController>(Make("Menu", Vector3.zero),
            "gameButton", Add<Button>(Make("Play", Vector3.zero, mainPanel, true)),
            "creditButton", Add<Button>(Make("Credits", Vector3.zero, mainPanel, true)),
            "BackCreditButton", Add<Button>(Make("Back", Vector3.zero, creditPanel, true)),
            "indexGame", 1, "mainPanel", mainPanel, "creditPanel", creditPanel, "team", team);
    }

    static void Game()
    {
        GameObject canvas = Make("Canvas", Vector3.zero, null, true);
        Image fade = UI("FadePanel", canvas, new Color(0, 0, 0, 0));
        Image gameOver = UI("GameOverPanel", canvas, new Color(1, 1, 1, 0));
        Add<Text>(Make("GameOverText", Vector3.zero, gameOver.gameObject, true), "color", new Color(1, 1, 1, 0));
        gameOver.gameObject.SetActive(false);
        Image remember = UI("Remember", canvas, new Color(0, 0, 0, 0));
        var pictures = new List<Image>();
        for (int i = 1; i <= 3; i++)
        {
            pictures.Add(Add<Image>(UI("Picture" + i, remember.gameObject, new Color(1, 1, 1, 0)).gameObject, "sprite", new Sprite { name = "picture" + i }));
        }
        // The name string must match the field's spelling exactly, or the reflection lookup fails.
        UIRemember uiRemember = Add<UIRemember>(remember.gameObject, "m_RememeberImage", pictures);
        remember.gameObject.SetActive(false);

        GameObject rig = Make("CameraRig", new Vector3(0, 6, 0));
        GameObject camera = Make("Main Camera", rig.transform.position, rig);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        GameObject look = Make("Look", camera.transform.position, camera);

        // The player and the pillar between it and the camera are on the layers of the player's mask.
        GameObject player = Make("Player", new Vector3(0, 0, 6));
        player.tag = "Player";
        player.layer = 9;
        // The player's box is not a trigger, so the player gets OnTriggerEnter only from trigger
        // boxes, such as the radiance, items and finish points. Two solid boxes never trigger each
        // other.
        Box(player, 1);
        // The mask is 1<<8 | 1<<9 = 768, which passes the pillar's layer 8 and the player's layer
        // 9 in Physics.Raycast's bit test.
        Add<PlayerController>(player, "m_MoveSpeed", 250f, "m_rigidbody", Add<Rigidbody>(player),
            "m_Animator", Add<Animator>(player), "layer", (LayerMask)((1 << 8) | (1 << 9)), "GG", look.transform);
        GameObject pillar = Make("Pillar", new Vector3(0, 3, 3));
        pillar.layer = 8;
        Box(pillar, 1);
        Add<MeshRenderer>(pillar);

        GameObject music = Make("Soundtrack", Vector3.zero);
        Add<SoundtrackController>(music, "Clips", new List<AudioClip> { Clip("theme1"), Clip("theme2") },
            "sound", Add<AudioSource>(music), "WaitTime", 5f);

        GameObject radiance = Make("Radiance", Vector3.zero);
        // This is a size-2 trigger at the origin. With the player's size-1 box at z 6, the half
        // sizes add to 1.5, so the two do not overlap at the start.
        Box(radiance, 2, true);
        Add<RadianceController>(radiance, "m_Speed", 0.5f, "m_IsAttractingPlayer", true,
            "m_PointToAtract", Make("PullPoint", Vector3.zero, radiance).transform,
            "m_MinLimitDistanceToAttract", 1f, "m_MaxLimitDistanceToAttract", 4f, "m_Player", player.transform,
            "m_GameOverPanel", gameOver.gameObject, "sounds", new List<SoundtrackController> { music.GetComponent<SoundtrackController>() });

        // Prefab takes the object out of the scene's roots, so it is neither updated nor shown.
        // Components added afterwards still belong to the template that Instantiate copies.
        GameObject npc = Engine.Prefab(Make("NPC", Vector3.zero));
        npc.tag = "Finish";
        Box(npc, 1);
        Add<Rigidbody>(npc);
        GameObject item = Engine.Prefab(Make("RememberItem", Vector3.zero));
        Box(item, 1, true);
        Add<RememberItem>(item);
        GameObject finish = Engine.Prefab(Make("FinishPoint", Vector3.zero));
        Box(finish, 1, true);
        Add<FinishPoint>(finish);

        GameObject panel = Engine.Prefab(Make("FinalPanel", Vector3.zero, null, true));
        Add<Image>(panel, "color", new Color(0, 0, 0, 0));
        // Children made under a prefab are removed from the roots by the parent setter, so they
        // stay out of the scene as well.
        UI("FinalPicture", panel, new Color(1, 1, 1, 0));
        Add<Text>(Make("FinalText", Vector3.zero, panel, true), "color", new Color(1, 1, 1, 0));
        GameObject end = Engine.Prefab(Make("FinalPoint", Vector3.zero));
        Box(end, 1, true);
        Add<SpriteRenderer>(Make("Sign", Vector3.zero, end));
        // Instantiate remaps fields that point inside the copied object. A copy's soundGG
        // therefore points at its own AudioSource, while m_FadePanelPrefab still points at the
        // panel prefab.
        Add<FinishGame>(end, "m_FadePanelPrefab", panel, "soundGG", Add<AudioSource>(end, "clip", Clip("ending")));

        // Each level lies 20 units along x from the one before.
        var levels = new List<GameLevel>();
        var levels3D = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // x is 0, 20 and 40. For the second level, the NPC goes at (21,0,3), the player at
            // (20,0,6) and the finish point at (20,0,16).
            float x = 20 * i;
            GameObject scene = Make("Scene" + (i + 1), new Vector3(x, 0, 0));
            scene.SetActive(i == 0);
            GameObject wall = Make("Wall" + (i + 1), new Vector3(x, 1, 13), scene);
            Box(wall, 1);
            levels3D.Add(scene);
            levels.Add(Add<GameLevel>(scene, "m_NPCPrefab", npc, "m_NPCsPositions", new List<Vector3> { new Vector3(x + 1, 0, 3) },
                "m_RememberItemPrefab", item, "m_FinishPointPrefab", i < 2 ? finish : end, "m_Wall", wall,
                "m_PlayerPosition", new Vector3(x, 0, 6), "m_RadiancePosition", new Vector3(x, 0, 0),
                "m_RememberItemPosition", new Vector3(x, 0, 11), "m_FinishPointPosition", new Vector3(x, 0, 16)));
        }
        // The clip is set before Play, since Play marks the source as playing only when it has a
        // clip. Scene3 is inactive, so Screen shows it playing only once that level is active.
        Add<AudioSource>(levels3D[2], "clip", Clip("scene3")).Play();

        Add<LevelGenerator>(Make("LevelGenerator", Vector3.zero), "m_Levels", levels, "m_Levels3D", levels3D,
            "m_Radiance", radiance.GetComponent<RadianceController>(), "m_CameraController", rig,
            "m_FadePanel", fade.gameObject, "m_UIRemember", uiRemember);

        GameObject door = Make("Door", new Vector3(-4, 2, 6));
        Add<DoorController>(door, "Door", door.transform);
    }

    static void Wheel()
    {
        GameObject wheel = Make("Wheel", Vector3.zero);
        Add<ExampleWheelController>(wheel, "acceleration", 10f,
            "motionVectorRenderer", Add<MeshRenderer>(Make("Rotor", Vector3.zero, wheel)));
    }
}
