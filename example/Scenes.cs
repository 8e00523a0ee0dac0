// The game's scenes, built as the engine would load them: only the objects that the scripts find,
// wire or instantiate, with blank placeholder sprites.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Where the menu's objects stand: each line is a parent, then its children.
    static readonly string[] MenuLayout =
    {
        "heroiclabs_panel register_panel guest_panel login_panel player_information_panel",
        "register_panel registration_player_name registration_player_nickname registration_player_email registration_player_password",
        "guest_panel guest_player_nickname",
        "login_panel login_player_email login_player_password",
        "player_information_panel player_information_name player_information_nickname player_information_email logout_button",
        "wait_screen saving_text loading_text checking_text",
        "error_message_panel error_message_text",
        "message_of_the_day message_of_the_day_text",
        "main_menu message_of_the_day_button vk_button twitter_button versus_button quit_button",
        "settings language_settings_value blood_settings_value audio_settings_value",
        "statistics level score wave deaths shots innocents kills achievements_button leaderboards_button",
        "achievements achievements_list achievementsStatusText achievements_1 achievements_back_button",
        "leaderboards lifetime_leaderboard monthly_leaderboard waves_leaderboard leaderboards_Hi_Scores_Names leaderboards_Hi_Scores_Scores leaderboards_Hi_Scores_Player_Pos leaderboards_Hi_Scores_Player_Name leaderboards_Hi_Scores_Player_Score leaderboards_Bottles_Names leaderboards_Bottles_Scores leaderboards_Bottles_Player_Pos leaderboards_Bottles_Player_Name leaderboards_Bottles_Player_Score leaderboards_Top_Waves_Names leaderboards_Top_Waves_Scores leaderboards_Top_Waves_Player_Pos leaderboards_Top_Waves_Player_Name leaderboards_Top_Waves_Player_Score",
    };

    /// <summary>
    /// These are set inactive right after the layout is parented. Children of a hidden panel are
    /// then inactive in the hierarchy too. Each name must already exist, because Named throws when
    /// nothing matches.
    /// </summary>
    const string MenuHidden = "heroiclabs_panel register_panel guest_panel login_panel player_information_panel wait_screen saving_text loading_text checking_text saving_loading_state error_message_panel message_of_the_day message_of_the_day_button device_connected device_not_connected mode_select settings statistics achievements leaderboards credits";

    // Registers the scenes with the engine and loads the first.
    public static void Load()
    {
        // These indices are the ones that SceneManager.LoadScene and LoadingScreen.LoadLevel take.
        // Versus and Bottles are built alike, without the bird.
        Engine.AddScene(0, "Loading", Loading);
        Engine.AddScene(1, "Menu", MenuScene);
        Engine.AddScene(2, "Survival", () => Shooter(true));
        Engine.AddScene(3, "Versus", () => Shooter(false));
        Engine.AddScene(4, "Bottles", () => Shooter(false));
        Engine.AddScene(5, "Ragdoll", Ragdoll);
        SceneManager.LoadScene(0);
    }

    static void Loading()
    {
        GameObject data = new GameObject("GameData");
        data.AddComponent<GameDataChilliConnect>();
        // GameData is added disabled, so nothing it does at start runs until another script
        // enables it.
        data.AddComponent<GameData>().enabled = false;
        Add<Translator>("Translator");
        Common();
    }

    static void MenuScene()
    {
        Menu menu = Add<Menu>("Menu");
        // Every public field of type GameObject, Text or InputField gets a fresh object named
        // after the field. A GameObject field holds the object itself, and the other fields hold
        // the added component. MenuLayout and MenuHidden therefore name these fields.
        foreach (var field in typeof(Menu).GetFields().Where(f => f.FieldType == typeof(GameObject) || f.FieldType == typeof(Text) || f.FieldType == typeof(InputField)))
        {
            GameObject made = new GameObject(field.Name);
            field.SetValue(menu, field.FieldType == typeof(GameObject) ? made : made.AddComponent(field.FieldType));
        }
        // The first name of each layout line becomes the parent of every other name on it. Named
        // also finds inactive objects, and the first match wins when names repeat.
        foreach (string[] line in MenuLayout.Select(l => l.Split(' ')))
            foreach (string child in line.Skip(1))
                Named(child).transform.parent = Named(line[0]).transform;
        foreach (string hidden in MenuHidden.Split(' '))
            Named(hidden).SetActive(false);
        // Authored texts that the translator knows.
        Add<Text>("player_button", menu.main_menu.transform).text = "登录";
        // logout_button is a GameObject field, so its Text is added here.
        menu.logout_button.AddComponent<Text>().text = "退出";
        menu.player_information_name.text = "NAME";
        menu.player_information_nickname.text = "NICKNAME";
        menu.player_information_email.text = "EMAIL";
        Add<AudioSource>("Click");
        Common();
    }

    // Survival (with the bird), Versus and Bottles.
    static void Shooter(bool bird)
    {
        Rules rules = Add<Rules>("Rules");
        rules.restartNotification = Make("restartNotification", rules.transform);
        // restartNotification starts hidden, while the Blocker under Rules stays active.
        rules.restartNotification.SetActive(false);
        rules.Blocker = Make("Blocker", rules.transform);
        rules.Fame = Add<Animator>("Fame", rules.transform).gameObject;
        rules.Shot = Add<AudioSource>("Shot", rules.transform);
        rules.Misfire = Add<AudioSource>("Misfire", rules.transform);
        Enemy enemy = Add<Enemy>("Enemy");
        // Enemy.Update counts this down by the frame time, so the enemy decides after one second
        // of frames.
        enemy.wait = 1f;
        Text early = Add<Text>("EARLY");
        early.text = "过早";
        // The disabled Text keeps Show from printing its words until a script enables it.
        early.enabled = false;

        Player player = Add<Player>("Player");
        player.Rules = rules;
        player.Enemy = enemy;
        player.FireRateReset = 0.5f;
        // The order matters: the Arm below takes Sprites[0], "Armed", as its starting sprite.
        player.Sprites = new[] { new Sprite { name = "Armed" }, new Sprite { name = "Unarmed" }, new Sprite { name = "Pistol" } };
        player.Body = Make("Body", player.transform);
        // Parts are placed in world space: head at height 2, torso at 1, legs at 0.
        Part("Head", player.Body.transform, 0, 2);
        Part("Torso", player.Body.transform, 0, 1);
        Part("Legs", player.Body.transform, 0, 0);
        player.Arm1 = Part("Arm1", player.Body.transform, 0.3f, 1.2f);
        player.Arm2 = Part("Arm2", player.Body.transform, 0.6f, 1.2f);
        player.Arm3 = Part("Arm3", player.Body.transform, 0.9f, 1.2f);
        player.Shoulder = Make("Shoulder", player.Body.transform);
        player.Shoulder.transform.position = new Vector3(0, 1.5f, 0);
        // The Arm, Muzzle, BulletSpawner and Chamber are created under Shoulder, so they start
        // inactive in the hierarchy until Shoulder is activated.
        player.Shoulder.SetActive(false);
        player.Arm = Part("Arm", player.Shoulder.transform, 0.5f, 1.5f);
        player.Arm.AddComponent<HingeJoint2D>();
        player.Arm.GetComponent<SpriteRenderer>().sprite = player.Sprites[0];
        player.Muzzle = Add<Animator>("Muzzle", player.Arm.transform).gameObject;
        player.BulletSpawner = Make("BulletSpawner", player.Arm.transform);
        player.Chamber = Make("Chamber", player.Arm.transform);
        player.PlayerAnimation = Add<Animator>("PlayerAnimation", player.transform).gameObject;

        // A null parent leaves the bullet at the scene root rather than under the player.
        player.Bullet = Part("Bullet", null, 0, 0);
        player.Bullet.tag = "P_Bullet";
        player.Bullet.AddComponent<Collider2D>();
        P_Bullet flight = player.Bullet.AddComponent<P_Bullet>();
        // P_Bullet.Start multiplies the direction of its z rotation by this speed. A bullet turned
        // 90 degrees gets velocity (0, 20), and one at 0 degrees gets (20, 0).
        flight.speed = 20f;
        // In Unity, a disabled component's Start does not run, so this object gets no velocity
        // itself.
        flight.enabled = false;
        Engine.KeepOutside(player.Bullet);
        player.Shell = Part("Shell", null, 0, 0);
        Engine.KeepOutside(player.Shell);

        if (bird)
        {
            // The bird exists only in Survival, at (5, 4), with its Chip sound.
            GameObject ptica = Part("PTICA", null, 5, 4);
            ptica.AddComponent<PticaDead>();
            ptica.AddComponent<Animator>();
            ptica.AddComponent<Collider2D>();
            Add<AudioSource>("Chip");
        }
        Common();
    }

    static void Ragdoll()
    {
        // The result canvas starts hidden, and both figures get it as canv.
        GameObject result = Make("ResultCanvas", null);
        result.SetActive(false);
        // The figure number suffixes every limb name. The Player's parts are Tors1 to LegR1 around
        // x = -3, and the AI Enemy's are Tors2 to LegR2 around x = 3.
        Figure("Player", "1", -3, false, result);
        Figure("Enemy", "2", 3, true, result);
        foreach (string sound in new[] { "GirlGasp", "Boo", "Cheer" })
            Add<AudioSource>(sound);
        Common();
    }

    // A figure's torso is named "Tors" and the number of the figure; its arms and legs hit.
    static void Figure(string name, string number, float x, bool ai, GameObject result)
    {
        RagdollFight figure = Add<RagdollFight>(name);
        figure.ai = ai;
        figure.allow_move = true;
        // Each hit by a limb with HitRagdoll takes one point, so three hits from the other figure
        // bring this to 0.
        figure.health = 3;
        figure.canv = result;
        foreach ((string part, float dx, float dy) in new[] { ("Tors", 0f, 0f), ("Head", 0f, 1.5f), ("ArmL", -1f, 0.5f), ("ArmR", 1f, 0.5f), ("LegL", -0.5f, -1.5f), ("LegR", 0.5f, -1.5f) })
        {
            GameObject limb = Make(part + number, figure.transform);
            // The offsets are added to the figure's x. For example, the Enemy's LegL2 stands at
            // (2.5, -1.5).
            limb.transform.position = new Vector3(x + dx, dy, 0);
            limb.AddComponent<Rigidbody2D>();
            limb.AddComponent<HingeJoint2D>();
            limb.AddComponent<Collider2D>();
            // Only the arms and legs strike. Tors and Head can be struck but never strike.
            if (part.StartsWith("Arm") || part.StartsWith("Leg"))
                limb.AddComponent<HitRagdoll>();
        }
    }

    // Every scene has its LoadingScreen and its camera.
    static void Common()
    {
        // Each scene builder calls this last, so these two objects are created after the scene's
        // own objects.
        Add<LoadingScreen>("LoadingScreen");
        // The tag lets Camera.main-style lookups by the MainCamera tag find it.
        Add<Camera>("Main Camera").tag = "MainCamera";
    }

    static GameObject Part(string name, Transform parent, float x, float y)
    {
        // Position is set after parenting, so x and y are world coordinates. The SpriteRenderer
        // gets no sprite here, and the Rigidbody2D is kinematic.
        GameObject part = Make(name, parent);
        part.transform.position = new Vector3(x, y, 0);
        part.AddComponent<SpriteRenderer>();
        part.AddComponent<Rigidbody2D>().isKinematic = true;
        return part;
    }

    /// <summary>
    /// Creates a new object holding only the one component T and returns that component.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    static GameObject Make(string name, Transform parent)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        return made;
    }

    /// <summary>
    /// This searches inactive objects as well. First throws InvalidOperationException when no
    /// object has the name.
    /// </summary>
    static GameObject Named(string name) => Resources.FindObjectsOfTypeAll<Transform>().First(t => t.name == name).gameObject;
}
