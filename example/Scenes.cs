/*
 * Registers the menu builder at index 9 and one shared level builder at 10 to 13; each builder
 * makes objects, which enter the Host scene as they are constructed, and wires their script fields
 * by hand. The level places the player, a camera carrying GameController, four enemies built
 * through Enemy<T>, a mini tank, a helicopter and a spawner. Bullet, flame and zombie body objects
 * go through Host.Prefab, so they never run and serve only as originals to copy. Because one Level
 * method serves every index from 10, those levels differ only in Application.loadedLevel and its
 * name.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes, built in code as Unity's scene files would build them. Textures, clips and styles are
/// blank placeholders named for what they show.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Entry i is registered as level index 10 + i, so Zombie_Level3 is level 12.
    /// </summary>
    public static readonly string[] LevelNames = { "Zombie_Level1", "Zombie_Level2", "Zombie_Level3", "Zombie_Level4" };

    public static void Register()
    {
        Host.Register(9, "MainMenu", MainMenu);
        for (int i = 0; i < LevelNames.Length; i++)
            Host.Register(10 + i, LevelNames[i], Level);
    }

    static GameObject Obj(string name, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Texture2D Tex(string name) => new Texture2D { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    /// <summary>
    /// Each name becomes one GUIStyle in customStyles in argument order, so a name's place in the
    /// list is its array index, and repeated names such as unused still fill a slot.
    /// </summary>
    static GUISkin Skin(params string[] names) =>
        new GUISkin { customStyles = names.Select(n => new GUIStyle { name = n }).ToArray() };

    static void MainMenu()
    {
        var camera = Obj("Camera", 0, 1, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<AudioSource>();
        var menu = camera.AddComponent<GUIMainMenu1>();
        menu.mySkin = Skin("unused", "play", "share", "help", "more_games", "music_on", "music_off", "sound_on",
            "sound_off", "quit_yes", "quit_no", "credits", "unused", "more_game_1", "more_game_2", "unused",
            "more_game_3", "unused", "more_game_4", "unused", "more_close");
        menu.Exit = Tex("Exit");
        menu.Credit = Tex("Credit");
        menu.helpText = Tex("helpText");
        menu.more_bg = Tex("more_bg");
        menu.btn_click = Clip("btn_click");
        menu.musicOff = Obj("musicOff", 0, 0, 0);

        // Nothing is parented here, so the fans are separate objects placed by hand: the top fan
        // one unit above the body, the back fan five units further along Z.
        var heli = Obj("Helicopter", 30, 20, 30).AddComponent<HeliMenuWingSpin>();
        heli.topfan = Obj("TopFan", 30, 21, 30);
        heli.backFan = Obj("BackFan", 30, 20, 35);
        heli.target = Obj("HeliTarget", 0, 0, 20).transform;
        heli.verticalDistance = 12;
        heli.maxMovementSpeed = 10;
    }

    /// <summary>
    /// The player stands at the origin with the camera at its eye; the zombies and the soldier start beyond
    /// attack range, the patrolling zombie beyond its ZombiActivation.
    /// </summary>
    static void Level()
    {
        var player = Obj("Player", 0, 1, 0);
        player.tag = "Player1";
        player.AddComponent<Collider>().radius = 1;

        var camera = Obj("Camera", 0, 2.2f, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Collider>();
        camera.AddComponent<AudioSource>();
        var game = camera.AddComponent<GameController>();
        game.guiSkin = Skin("label", "pause_button", "resume", "restart", "menu", "next");
        game.clockBG = Tex("clockBG");
        game.clockFG = Tex("clockFG");
        game.texBG = Tex("texBG");
        game.pause = Tex("pause");
        game.gameOver = Tex("gameOver");
        game.Level_Complete = Tex("Level_Complete");
        game.Blood = Tex("Blood");
        game.Disable_Control = Obj("Disable_Control", 0, 0, 0);

        // Each yaw turns the enemy's forward (+Z) toward the player at the origin: Zombie1 at z
        // -12 with yaw 0 faces +Z, Zombie2 at z 12 with 180 faces -Z, and the diagonal ones with
        // 45 and 225 face along (1, 0, 1) and (-1, 0, -1).
        Enemy<StaticEnemyAI>("Zombie1", 0, -12, 0, player).player = player.transform;
        Enemy<StaticEnemyAI2>("Zombie2", 0, 12, 180, player);
        var patrolled = Enemy<StaticEnemyAI>("PatrolZombie", -14, -14, 45, player);
        patrolled.player = player.transform;
        // Disabled, so Host.Frame neither starts nor updates it until something sets enabled
        // again; CodeActivation is handed both it and the patrol component.
        patrolled.enabled = false;
        var activation = patrolled.gameObject.AddComponent<CodeActivation>();
        activation.patrolScript = patrolled.gameObject.AddComponent<PatrolBehavior>();
        activation.AIscript = patrolled;
        activation.enemy = patrolled.transform;
        activation.player = player.transform;
        var soldier = Enemy<StaticSandbagEnemyAI>("Soldier", 14, 14, 225, player);
        soldier.walkAnim = new AnimationClip { name = "walk" };
        soldier.flame = Host.Prefab(new GameObject("Flame"));
        soldier.flamePos = soldier.transform;

        var tank = Obj("MiniTank", -30, 1, 0).AddComponent<MiniTankAI>();
        tank.transform.rotation = Quaternion.Euler(270, 270, 0);
        // As a prefab the bullet gets no frames itself; a copy keeps the Rigidbody, which
        // Host.Frame moves by its velocity each frame.
        var bullet = Host.Prefab(new GameObject("Bullet"));
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>().radius = 0.1f;
        tank.bullet = bullet.transform;
        tank.bulletPosition = tank.transform;
        tank.playerForDist = player.transform;
        tank.attackDist = 40;
        tank.SPlayerRotation = game;

        var heli = Obj("Helicopter", 40, 30, 40);
        var ai = heli.AddComponent<HeliAI2>();
        ai.target = player.transform;
        ai.verticalDistance = 20;
        ai.maxMovementSpeed = 10;
        heli.AddComponent<HeliMainWing>().topfan = Obj("TopFan", 40, 31, 40);
        heli.AddComponent<HeliBackWingSpin>().backFan = Obj("BackFan", 40, 30, 45);

        var spawner = Obj("Spawner", 20, 1, -20).AddComponent<Instantiate>();
        spawner.transform.rotation = Quaternion.Euler(0, 90, 0);
        var body = Host.Prefab(new GameObject("ZombieBody"));
        // zombieNew is the prefab's Rigidbody, so Instantiate on it gives back the copy's
        // Rigidbody rather than its GameObject.
        spawner.zombieNew = body.AddComponent<Rigidbody>();
        spawner.PointofInt = spawner.transform;
    }

    /// <summary>An enemy tagged "Enemy" with Health, Rigidbody, Animation, Collider and AudioSource, its model itself.</summary>
    static T Enemy<T>(string name, float x, float z, float yaw, GameObject player) where T : Component
    {
        var enemy = Obj(name, x, 1, z);
        enemy.tag = "Enemy";
        enemy.transform.rotation = Quaternion.Euler(0, yaw, 0);
        enemy.AddComponent<Health>();
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<Collider>();
        enemy.AddComponent<AudioSource>();
        // dynamic lets this one helper set same-named fields on different AI types; a type lacking
        // any of these members fails at run time with a binder exception on that assignment.
        dynamic ai = enemy.AddComponent<T>();
        ai.runAnim = new AnimationClip { name = "run" };
        ai.idleAnim = new AnimationClip { name = "idle" };
        ai.attackAnim = new AnimationClip { name = "attack" };
        ai.zombieAttack1 = Clip("zombieAttack1");
        ai.zombieAttack2 = Clip("zombieAttack2");
        ai.playerHit1 = Clip("playerHit1");
        ai.model = ai.enemyForDist = enemy.transform;
        ai.playerForDist = player.transform;
        return (T)ai;
    }
}
