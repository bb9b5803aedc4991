// The scenes and prefabs, as the editor holds them: objects named and tagged as the scripts look
// them up, fields wired, buttons calling the methods they would call. Art and sound are blank.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using PlayFab.UI;

/// <summary>
/// Builds every scene in code from small helpers, so each builder passes the objects it creates
/// straight into the fields and button listeners of the scripts. Builders that run later look up
/// earlier objects by name, which is why the call order inside Arena and Hud matters.
/// </summary>
public static class Scenes
{
    /// <summary>The project's layers; BossZombie ignores FireballEnemy (12 and 14).</summary>
    static readonly (int, string)[] Layers =
    {
        (9, "Inimigos"), (10, "WeaponZombie"), (11, "ExplosionEnemy"), (12, "FireballEnemy"),
        (13, "WeaponGolem"), (14, "BossZombie"), (15, "FireballEnemyVerde"), (16, "FogoZombie")
    };

    /// <summary>Names the layers and registers the three scenes.</summary>
    public static void Setup()
    {
        // Layers are named before any scene is built, because Tagged resolves layer names through
        // NameToLayer.
        foreach (var (number, name) in Layers) Engine.NameLayer(number, name);
        // Each scene name is registered together with the builder that fills it.
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Gameplay", Gameplay);
        Engine.RegisterScene("Level1", Level1);
    }

    // ---- building blocks ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps the local values, so the localPosition set next is
        // relative to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // The object is switched off only after it has been parented and placed.
        if (!active) go.SetActive(false);
        return go;
    }

    static GameObject Tagged(GameObject go, string tag = null, string layer = null)
    {
        // A null tag or layer leaves that property as it is, as Weapon relies on when it passes no
        // tag.
        if (tag != null) go.tag = tag;
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>Adds a component and sets its fields as the inspector would.</summary>
    static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        // Each pair is a field name and a value, handed to Engine.Wire in the order given.
        foreach (var (field, value) in fields) Engine.Wire(c, field, value);
        return c;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Add<Text>(Obj(name, parent, active));
        label.text = text;
        return label;
    }

    static Image Img(string name, GameObject parent, bool active = true) => Add<Image>(Obj(name, parent, active));

    static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        var go = Obj(name, parent, active);
        // Every button is given an Image, the Button itself and a child label named name+"Text"
        // that shows the button's name; Screen hides that child because it does not list a
        // button's children.
        Add<Image>(go);
        var button = Add<Button>(go);
        // A null action leaves the button without a listener until one is added later, as happens
        // with "Magic Defense".
        if (onClick != null) button.onClick.AddListener(onClick);
        Label(name + "Text", go, name);
        return button;
    }

    static InputField Field(string name, GameObject parent) => Add<InputField>(Obj(name, parent));

    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false, float cy = 0)
    {
        var box = Add<BoxCollider>(go);
        box.size = new Vector3(sx, sy, sz);
        // Only the centre's y changes: a height of 6 with cy 3 spans y from 0 to 6 above the
        // object.
        box.center = new Vector3(0, cy, 0);
        box.isTrigger = trigger;
        return box;
    }

    static SphereCollider Sphere(GameObject go, float radius, bool trigger)
    {
        var sphere = Add<SphereCollider>(go);
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return sphere;
    }

    static Rigidbody Body(GameObject go, bool kinematic = false)
    {
        var body = Add<Rigidbody>(go);
        // Gravity is off for every body made here; kinematic is chosen by the caller.
        body.useGravity = false;
        body.isKinematic = kinematic;
        return body;
    }

    static Renderer Skin(GameObject go, string texture)
    {
        var skin = Add<Renderer>(go);
        // Each skin gets its own material with a "Standard" shader and a texture named after the
        // argument, which Describe shows as texture=NAME.
        skin.sharedMaterial = new Material(new Shader { name = "Standard" }) { mainTexture = new Texture(texture) };
        return skin;
    }

    /// <summary>
    /// Sprites("Heartbeat", 4) gives Heartbeat0 through Heartbeat3.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    static Animator Clips(GameObject go, params (string trigger, float length, AnimationEvent[] events)[] clips)
    {
        var animator = Add<Animator>(go);
        // Each tuple adds one clip: its trigger, its length in seconds and the events fired during
        // it.
        foreach (var (trigger, length, events) in clips) animator.AddClip(trigger, length, events);
        return animator;
    }

    /// <summary>
    /// Each pair is a time in seconds and the method the animation event calls at that time.
    /// </summary>
    static AnimationEvent[] At(params (float time, string method)[] events) =>
        events.Select(e => new AnimationEvent(e.time, e.method)).ToArray();

    /// <summary>
    /// A single shared empty array serves clips that fire no events.
    /// </summary>
    static readonly AnimationEvent[] None = new AnimationEvent[0];

    static GameObject Prefab(GameObject go) => Engine.MakePrefab(go);

    /// <summary>An effect that only shows where it was spawned.</summary>
    static GameObject Effect(string name) => Prefab(Obj(name));

    // ---- shared pieces ----

    static void Persistent()
    {
        // These objects belong only to the Menu scene, which builds them first.
        Add<Setup_PlayerPrefs>(Obj("Setup_PlayerPrefs"));
        Add<GameManager>(Obj("GameManager"));
        string[] music = { "StartMusic", "CombatMobs", "EndCombatMobs", "GameOver" };
        string[] sfx =
        {
            "ButtonPlay", "MenuClick", "MenuSelection", "PlayerDamage", "PlayerDamage1", "PlayerDamage2", "ZDeath",
            "ZDeath1", "ZDeath2", "ZDamage2", "ZDamage3", "ZDamage4", "ZDamage5", "ZGrunido", "ZGrunido1", "ZGrunido2",
            "GolemAtk", "GolemAtk2", "GolemSoco", "QuebraCristal", "Teleport", "CircleOfFire", "ExplosionRock",
            "HitMenina", "Speel", "Orbs", "AlarmFullBar", "AlarmEndPowerLife", "Heartbeat", "Portal"
        };
        // Music clips are 60 s long and loop, while effect clips last 0.5 s and do not loop.
        Add<AudioManager>(Obj("AudioManager"),
            ("music", music.Select(n => new Sound { name = n, clip = new AudioClip(n, 60f), loop = true }).ToArray()),
            ("sfx", sfx.Select(n => new Sound { name = n, clip = new AudioClip(n, 0.5f) }).ToArray()));
        var ads = Obj("Ads");
        Add<AdvertisementUnity>(ads);
        // Both ad components sit on one "Ads" object, and only the monetization one has testMode
        // set.
        Add<MonetizationUnity>(ads, ("testMode", true));
    }

    static GameObject Services(bool withLogin)
    {
        // The tag equals the name, so the object can be found by either.
        var go = Tagged(Obj("LoginPlayFab"), "LoginPlayFab");
        Add<PlayFabPlayerStats>(go);
        // Only the menu passes true; the fighting scenes get stats and saving without a LoginPlay.
        if (withLogin) Add<LoginPlay>(go);
        Add<PlayDataSave>(go);
        return go;
    }

    static void World()
    {
        // An 80 by 80 ground slab 1 unit thick, centred at -0.5 so that its top is at y 0.
        Box(Tagged(Obj("Ground"), "Solo"), 80, 1, 80, false, -0.5f);
        // The player's shots look for "Paredes", enemy fireballs for "Parede": each wall has both.
        foreach (var (name, x, z, sx, sz) in new[] { ("WallNorth", 0f, 30f, 60f, 1f), ("WallSouth", 0f, -30f, 60f, 1f), ("WallEast", 30f, 0f, 1f, 60f), ("WallWest", -30f, 0f, 1f, 60f) })
        {
            // The solid wall box carries "Paredes", and its trigger child "Face" the same size
            // carries "Parede", so both tags meet at every wall.
            var wall = Tagged(Obj(name, null, true, x, 0, z), "Paredes");
            Box(wall, sx, 6, sz, false, 3);
            Box(Tagged(Obj(name + "Face", wall), "Parede"), sx, 6, sz, true, 3);
        }
        Box(Tagged(Obj("Bush", null, true, -12, 0, 12), "Plantas"), 2, 2, 2, false, 1);
    }

    static void Orbs()
    {
        // Each orb is a 0.5 trigger sphere spinning at 90 with its own T component and vanish
        // effect, turned into a prefab.
        GameObject Orb<T>(string name) where T : Component, new()
        {
            var orb = Obj(name);
            Sphere(orb, 0.5f, true);
            Add<Rotate>(orb, ("speed", 90f));
            Add<T>(orb, ("particleSumir", Effect(name + "Vanish")));
            return Prefab(orb);
        }
        // SpawnPowers gets the three orb prefabs: energy, healing and diamond.
        Add<SpawnPowers>(Obj("SpawnPowers"), ("_powerOrbs", new[] { Orb<OrbeEnergia>("OrbeEnergia"), Orb<OrbeCura>("OrbeCura"), Orb<OrbeDiamond>("OrbeDiamond") }));
    }

    /// <summary>The HUD: bars, overlays, score texts, spell charges, shop, death and pause screens.</summary>
    static GameObject Hud()
    {
        var hud = Obj("HUD");
        Add<Canvas>(hud);
        Img("LifeBar", hud);
        Img("EnergyBar", hud);
        Label("MessageBarLife", hud);
        // The three heartbeat overlays and their animated version all start hidden.
        foreach (var n in new[] { "ScreenHeartbeat", "ScreenHeartbeat2", "ScreenHeartbeat3" }) Img(n, hud, false);
        var beat = Obj("AnimScreenHeartbeat", hud, false);
        Add<Image>(beat);
        Add<AnimScreenHeartbeat>(beat, ("_spriteScreenHeartbeat", Sprites("Heartbeat", 4)));
        Tagged(Img("Mira", hud).gameObject, "Mira");

        var death = Obj("DeathPanel", hud, false);
        Label("ScoreGameOver", death);
        Label("DiamondGameOver", death);
        Add<SetRankingUi>(Label("BestScore", death).gameObject);
        // The death panel carries the Animator that IsDeath plays, and it is itself the panel that
        // IsDeath receives.
        Add<IsDeath>(death, ("animMorte", Add<Animator>(death)), ("PanelMorte", death));

        var shop = Obj("Shop", hud, false);
        // The death panel's score text is found by path, so DeathPanel and ScoreGameOver must
        // already exist when this line runs.
        Add<SetScoreUi>(Label("TxtValuePontos", hud).gameObject, ("txtScoreGameOver", hud.transform.Find("DeathPanel").Find("ScoreGameOver").GetComponent<Text>()));
        Add<Setexp>(Img("EXP", hud).gameObject);
        Add<SetLevel>(Obj("LevelCount", hud), ("level_txt", Label("LevelText", hud)));
        // SetDiamondUI also writes to the shop's diamond label and to the death panel's
        // DiamondGameOver text, which is likewise found by path.
        Add<SetDiamondUI>(Label("DiamondValue", hud).gameObject,
            ("txtDiamondUpCHAr", Label("ShopDiamonds", shop)), ("txtDiamondGameOVer", death.transform.Find("DiamondGameOver").GetComponent<Text>()));
        Add<SetSkillPoint>(Label("SkillPointValue", hud).gameObject);
        // Created without a listener; Player later adds MagiaTeleport.TeleportOn to it.
        Btn("Magic Defense", hud, null);
        var especial = Img("EspecialBar", hud);
        Add<CarregarEspecial>(especial.gameObject, ("EspecialIMG", especial));
        var teleport = Img("TeleportBar", hud);
        Add<CarregarTeleport>(teleport.gameObject, ("TeleportIMG", teleport));
        // Starts hidden and opens the shop when clicked; in Gameplay, TriggerUpCharacter is given
        // this button.
        Btn("UpButton", hud, () => shop.SetActive(true), false);

        Add<UpgradeCharacter>(shop);
        // Each shop row wires five fields whose names the caller gives, because they differ from
        // script to script: bar image, cost label, info label, jewel image and five jewel sprites.
        T Row<T>(string name, string bar, string cost, string info, string jewels) where T : MonoBehaviour, new()
        {
            var row = Obj(name, shop);
            return Add<T>(row, (bar, Img(name + "Bar", row)), (cost, Label(name + "Cost", row)), (info, Label(name + "Info", row)),
                ("jewelImage", Img(name + "Jewel", row)), (jewels, Sprites(name + "Jewel", 5)));
        }
        // The row's component is returned so that its buy button below can call into it.
        var health = Row<HealthUpChar>("HealthUp", "barraHealth", "txtValueUpHealth", "txtInfoUpHealth", "healthJewel");
        Btn("BuyHealthButton", health.gameObject, health.BuyUpCharHealth);
        var energy = Row<EnergyUpChar>("EnergyUp", "barraEnergy", "txtvalueUpEnergy", "txtInfoUpEnergy", "energyJewel");
        Btn("BuyEnergyButton", energy.gameObject, energy.BuyUpCharHealth);
        var damage = Row<DamageUpChar>("DamageUp", "barraDamage", "txtvalueUpDamage", "txtInfoValueDamage", "damageJewel");
        Btn("BuyDamageButton", damage.gameObject, damage.BuyUpCharHealth);

        var tabs = Obj("MagicTabs", shop);
        var basic = Obj("BasicMagic", shop);
        var basicUp = Add<SetupBasicMagics>(basic, ("barraBasicMagic", Img("BasicBar", basic)), ("txtValueUpBasicMagic", Label("BasicCost", basic)), ("txtInfoUpBasicMagic", Label("BasicInfo", basic)));
        Btn("BuyFireballButton", basic, basicUp.BuyUpCharBasicMagic);
        var defense = Obj("DefenseMagic", shop);
        var defenseUp = Add<SetupDefenseMagics>(defense, ("barraUltimateMagic", Img("DefenseBar", defense)), ("txtValueUpUltimateMagic", Label("DefenseCost", defense)), ("txtInfoUpUltimateMagic", Label("DefenseInfo", defense)));
        Btn("BuyTeleportButton", defense, defenseUp.BuyUpCharUltimateMagic);
        var ultimate = Obj("UltimateMagic", shop);
        var ultimateUp = Add<setupUltimateMagics>(ultimate, ("barraUltimateMagic", Img("UltimateBar", ultimate)), ("txtValueUpUltimateMagic", Label("UltimateCost", ultimate)), ("txtInfoUpUltimateMagic", Label("UltimateInfo", ultimate)));
        Btn("BuyCircleButton", ultimate, ultimateUp.BuyUpCharUltimateMagic);
        // magias starts as null and the tab lambdas read it only when clicked; this lets the
        // buttons exist before UpgradeMagias, which needs them in buttonsSkill.
        UpgradeMagias magias = null;
        var tabButtons = new[] { Btn("BasicTab", tabs, () => magias.BasicOn()), Btn("DefenseTab", tabs, () => magias.DefenseOn()), Btn("UltimateTab", tabs, () => magias.UltimateOn()) };
        magias = Add<UpgradeMagias>(tabs, ("canvasSkills", new[] { basic, defense, ultimate }), ("buttonsSkill", tabButtons));
        Btn("ShopCloseButton", shop, () => shop.SetActive(false));

        var pause = Obj("PauseScreen", hud, false);
        // The pause screen holds a hint label that pauseControl receives as loginGO.
        Add<pauseControl>(pause, ("loginGO", Label("LoginHint", pause, "Log in from the menu to save online").gameObject));
        // Paused sits on the HUD root and toggles the pause screen it is given.
        Add<Paused>(hud, ("screenPause", pause));
        return hud;
    }

    /// <summary>The player with its camera and its three spells.</summary>
    static GameObject Player(GameObject hud, GameObject services)
    {
        // The player starts at y 1, tagged "Player".
        var player = Tagged(Obj("Player", null, true, 0, 1, 0), "Player");
        Add<CharacterController>(player);
        Box(player, 1, 2, 1);
        // The death clip fires MusicSFX halfway through its one second.
        var deathClip = Clips(player, ("Death", 1f, At((0.5f, "MusicSFX"))));
        var weapons = new[] { Obj("Weapon1", player, true, 0.3f, 0, 0.3f), Obj("Weapon2", player, true, -0.3f, 0, 0.3f) };
        Add<SetupWeapons>(player, ("weapons", weapons));
        // These look up direct children of the HUD by name, so Hud must run first; a missing name
        // gives null, and GetComponent then throws.
        Image HudImage(string name) => hud.transform.Find(name).GetComponent<Image>();
        GameObject HudObject(string name) => hud.transform.Find(name).gameObject;
        Add<PlayerControls>(player, ("animMorte", deathClip), ("_lifeBar", HudImage("LifeBar")), ("_lifePower", HudImage("EnergyBar")),
            ("_screenHeartbeat", HudObject("ScreenHeartbeat")), ("_screenHeartbeat2", HudObject("ScreenHeartbeat2")), ("_screenHeartbeat3", HudObject("ScreenHeartbeat3")),
            ("_animScreenHeartbeat", HudObject("AnimScreenHeartbeat")), ("_messageBarLifeTxt", HudObject("MessageBarLife").GetComponent<Text>()),
            ("setAnimDeath", HudObject("DeathPanel").GetComponent<IsDeath>()), ("SetupRanking", HudObject("DeathPanel").transform.Find("BestScore").GetComponent<SetRankingUi>()),
            ("stats", services.GetComponent<PlayFabPlayerStats>()));
        // The jump fall-off curve goes from 1 at time 0 down to 0 at 0.5.
        Add<PlayerMovement>(player, ("horizontalInputName", "Horizontal"), ("verticalInputName", "Vertical"), ("movementSpeed", 7f),
            ("jumpFallOff", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0))), ("jumpMultiplier", 10f), ("jumpKey", KeyCode.Space));

        // The camera is a child of the player at eye height 0.6, tagged "MainCamera" as Unity's
        // Camera.main lookup expects.
        var cam = Tagged(Obj("Main Camera", player, true, 0, 0.6f, 0), "MainCamera");
        var camera = Add<Camera>(cam);
        Add<PlayerLook>(cam, ("playerBody", player.transform));
        Add<CameraShake>(cam);
        // A point 0.6 ahead of the camera that the special spell and the fireball use as their
        // aim.
        var aim = Obj("Aim", cam, true, 0, 0, 0.6f);

        var circle = Obj("CircleOfFire");
        Sphere(circle, 3f, true);
        Add<Combustion>(circle);
        // The circle of fire exists only as a prefab, which SpecialRayCast spawns at the aim
        // point.
        Add<SpecialRayCast>(cam, ("spawnerEspecial", Prefab(circle)), ("position", aim), ("Cam", camera));

        // The player's shot is put on Unity's built-in "Ignore Raycast" layer.
        var shot = Tagged(Obj("PlayerFireball"), null, "Ignore Raycast");
        Sphere(shot, 0.2f, false);
        Body(shot);
        Add<PlasmaShot>(shot, ("Explosion", Effect("Explosion")), ("ExplosionMenor", Effect("ExplosionMenor")));
        var hand = Obj("FireballHand", cam);
        // The shooter clip plays its sound at 0.1 s and spawns the shot at 0.3 s.
        Clips(hand, ("Shooter", 0.5f, At((0.1f, "SoundSFX"), (0.3f, "SpawnShooter"))));
        // MagiaFireball receives the Rigidbody of the fireball prefab rather than the object
        // itself.
        Add<MagiaFireball>(hand, ("Fireball", Prefab(shot).GetComponent<Rigidbody>()), ("chargeshooter", Obj("FireballCharge", hand, false)),
            ("Spawn", Obj("FireballSpawn", hand, true, 0, 0, 1)), ("pos", aim.transform));

        var ball = Obj("TeleportBall");
        Body(ball);
        var teleport = Obj("TeleportHand", cam);
        Clips(teleport, ("Teleport", 0.6f, At((0.2f, "SpawnTel"), (0.5f, "StopEffect"))));
        var magic = Add<MagiaTeleport>(teleport, ("chargeshooter", Obj("TeleportCharge", teleport, false)), ("spawnTeleport", Prefab(ball)), ("spawnPoint", Obj("TeleportSpawn", teleport, true, 0, 0, 1)));
        // Links the HUD's "Magic Defense" button to the teleport spell.
        hud.transform.Find("Magic Defense").GetComponent<Button>().onClick.AddListener(magic.TeleportOn);

        var fire = Obj("CircleHand", cam);
        // The special clip spawns at 0.3 s and stops its effect at 0.7 s.
        Clips(fire, ("Especial", 0.8f, At((0.3f, "SpawnEspecial"), (0.7f, "StopEffect"))));
        Add<MagiaAreaDeFogo>(fire, ("chargeshooter", Obj("CircleCharge", fire, false)));
        return player;
    }

    /// <summary>An enemy prefab: body on Inimigos, health bar, grave, and an animator whose states
    /// follow "Distance".</summary>
    static GameObject Enemy(string name, int score, int exp, string walkState, float reach, string attackClip, params (string trigger, float length, AnimationEvent[] events)[] clips)
    {
        // Every enemy is tagged "Enemy" and placed on layer "Inimigos".
        var enemy = Tagged(Obj(name), "Enemy", "Inimigos");
        Box(enemy, 1, 2, 1, false, 1);
        // The body is kinematic, so physics does not push enemies around.
        Body(enemy, true);
        var skin = Skin(enemy, name);
        // Every enemy gets Hit, Die and a Walk clip that grunts at 0.5 s on top of its own clips;
        // zombies pass none of their own.
        var brain = Clips(enemy, clips.Concat(new[] { ("Hit", 0.3f, None), ("Die", 1f, None), ("Walk", 1.5f, At((0.5f, "Grunido"))) }).ToArray());
        var agent = Add<NavMeshAgent>(enemy);
        // The three state conditions use the animator's "Distance" value: Attack below the enemy's
        // reach, walking below 15, and Patrol always; the attack clip is null for both zombie
        // kinds.
        brain.AddState(new Attack(), a => a.GetFloat("Distance") < reach, attackClip);
        // "Running" selects the Running behaviour and any other value selects Fallow.
        brain.AddState(walkState == "Running" ? (StateMachineBehaviour)new Running() : new Fallow(), a => a.GetFloat("Distance") < 15f, "Walk");
        brain.AddState(new Patrol(), a => true);
        Add<EnemyAI>(enemy);
        // The two alternate textures are named after the enemy plus "A" and "B".
        Add<ChangeTexture>(enemy, ("mtZombie", skin), ("textureZombie", new[] { new Texture(name + "A"), new Texture(name + "B") }));
        // The enemy's health bar hangs 2.3 units up, above its head.
        var lifeCanvas = Obj("LifeCanvas", enemy, true, 0, 2.3f, 0);
        // The grave is built with its own Die clip and becomes a prefab that EnemyDamage spawns.
        var grave = Obj("Lapide");
        Clips(grave, ("Die", 1f, None));
        Add<lapideOFF>(grave);
        // The body stays down for timeLapide seconds, then the grave takes its place.
        Add<EnemyDamage>(enemy, ("_anim", brain), ("_colisor", enemy.GetComponent<BoxCollider>()), ("timeLapide", 6f),
            ("vida_BARRA", Img("LifeBarFill", lifeCanvas)), ("_canvasBarLife", lifeCanvas), ("Lapide", Prefab(grave)),
            ("orignal", skin.sharedMaterial.mainTexture), ("newChange", new Texture("Hit")), ("render", skin), ("score", score), ("exp", exp));
        return enemy;
    }

    static GameObject Weapon(GameObject owner, string name, string layer, string tag = null)
    {
        // The weapon is a 0.6 trigger cube 1 up and 0.8 in front of its owner.
        var weapon = Tagged(Obj(name, owner, true, 0, 1, 0.8f), tag, layer);
        Box(weapon, 0.6f, 0.6f, 0.6f, true);
        return weapon;
    }

    /// <summary>An enemy fireball: its EnemyAI carries the damage the player takes.</summary>
    static Rigidbody Fireball(string name, string layer, GameObject explosion)
    {
        // An enemy fireball is a 0.3 trigger sphere on the given layer, which is how the boss
        // layer can tell shaman and boss shots apart from the green ones.
        var ball = Tagged(Obj(name), null, layer);
        Sphere(ball, 0.3f, true);
        var body = Body(ball);
        // IsRangAttack marks this EnemyAI as a projectile carrying 15 damage and a force of 5.
        Add<EnemyAI>(ball, ("IsRangAttack", true), ("damage", 15f), ("force", 5f));
        Add<FireBallScript1>(ball, ("SpawnExplosion", explosion));
        // The Rigidbody is on the same object that becomes the prefab.
        Prefab(ball);
        return body;
    }

    static Transform[] EnemyPrefabs(out Transform[] fireHeads, out Transform[] elites)
    {
        // The plain zombie: score 10, exp 20, reach 2.5.
        var zombie = Enemy("Zombie", 10, 20, "Fallow", 2.5f, null);
        Engine.Wire(zombie.GetComponent<EnemyDamage>(), "isZombie", true);
        Weapon(zombie, "ZombieWeapon", "WeaponZombie");
        // The runner uses the Running behaviour and is flagged both as a zombie and as a runner.
        var runner = Enemy("ZombieCorredor", 15, 25, "Running", 2.5f, null);
        Engine.Wire(runner.GetComponent<EnemyDamage>(), "IsZombieCorredor", true);
        Engine.Wire(runner.GetComponent<EnemyDamage>(), "isZombie", true);
        Weapon(runner, "RunnerWeapon", "WeaponZombie");

        // The golem's attack clip activates at 0.1 s, plays two sounds and opens its fist collider
        // from 0.6 s to 1 s.
        var golem = Enemy("Golem", 40, 60, "Fallow", 3f, "GolemAttack",
            ("GolemAttack", 2f, At((0.1f, "Ativar"), (0.2f, "SoundFXAttack"), (0.6f, "CollOn"), (0.8f, "SoundFXAttack2"), (1f, "CollOff"))));
        // A golem bursts into particles; its grave is raised a second later.
        Engine.Wire(golem.GetComponent<EnemyDamage>(), "isGolem", true);
        Engine.Wire(golem.GetComponent<EnemyDamage>(), "particleMorte", Effect("ParticleMorte"));
        // Overrides the default 6 s, so the golem's grave appears after 1 s.
        Engine.Wire(golem.GetComponent<EnemyDamage>(), "timeLapide", 1f);
        Add<AtivarTrailsGolem>(golem, ("trail1", Obj("Trail1", golem, false)), ("trail2", Obj("Trail2", golem, false)));
        var fist = Weapon(golem, "GolemFist", "WeaponGolem").GetComponent<BoxCollider>();
        // The fist starts disabled and SetCollider receives it, which the CollOn and CollOff
        // events use.
        fist.enabled = false;
        Add<SetCollider>(golem, ("Col_Golem", fist));

        // A single explosion effect serves the shaman's fireball, the green shaman's fireball and
        // the fire head.
        var blast = Effect("FireballExplosion");
        var shaman = Enemy("Shaman", 20, 30, "Fallow", 12f, "Cast", ("Cast", 2f, At((1f, "SpawnShooter"))));
        Engine.Wire(shaman.GetComponent<EnemyDamage>(), "IsShaman", true);
        Add<FireBallEnemy>(shaman, ("Fireball", Fireball("ShamanFireball", "FireballEnemy", blast)), ("Spawn", Obj("ShamanHand", shaman, true, 0, 1.5f, 0.8f)));

        // The green shaman's cast also calls Spawn at 0.5 s and SpawnOFF at 1.5 s around the shot.
        var green = Enemy("ShamanVerde", 30, 40, "Fallow", 12f, "Cast", ("Cast", 2f, At((0.5f, "Spawn"), (1f, "SpawnShooter"), (1.5f, "SpawnOFF"))));
        Engine.Wire(green.GetComponent<EnemyDamage>(), "IsShaman", true);
        Add<FireBallEnemy>(green, ("Fireball", Fireball("GreenFireball", "FireballEnemyVerde", blast)), ("Spawn", Obj("GreenHand", green, true, 0, 1.5f, 0.8f)));
        // The fire trail starts hidden in front of the green shaman, with both its tag and its
        // layer set to "FogoZombie".
        var flames = Tagged(Obj("FireTrail", green, false, 0, 0, 1.5f), "FogoZombie", "FogoZombie");
        Box(flames, 2, 1, 2, true, 0.5f);
        Add<SpawnProjectiles>(green, ("Projetil", flames), ("LocalSpawn", flames));

        var head = Enemy("CabecaDeFogo", 25, 35, "Fallow", 2.5f, "Explode", ("Explode", 1.5f, At((0.2f, "AtivarArea"), (1f, "SpawnExplosion"))));
        Engine.Wire(head.GetComponent<EnemyDamage>(), "IsCabeca", true);
        // The explosion area starts hidden, and the blast sphere is disabled until the clip's
        // AtivarArea event.
        var area = Obj("AreaDeExplosao", head, false);
        var burst = Tagged(Obj("ExplosionArea", head, true, 0, 1, 0), null, "ExplosionEnemy");
        var burstSphere = Sphere(burst, 2.5f, true);
        burstSphere.enabled = false;
        Add<CabecaDeFogoExplosion>(head, ("Explosion", blast), ("AreaDeExplosao", area), ("collExplosion", burstSphere));
        Add<SpawnExplosion>(head, ("Explosion", blast), ("Carregar", Obj("Carregar", head, false)));

        // All six become prefabs only after every child and field is in place, so each prefab
        // carries its weapons and effects.
        foreach (var e in new[] { zombie, runner, golem, shaman, green, head }) Prefab(e);
        // The fire-head wave list holds the head prefab in both slots; the elite list holds golem
        // and green shaman; the returned list holds zombie, runner, golem and shaman.
        fireHeads = new[] { head.transform, head.transform };
        elites = new[] { golem.transform, green.transform };
        return new[] { zombie.transform, runner.transform, golem.transform, shaman.transform };
    }

    // ---- scenes ----

    static void Menu()
    {
        // Persistent objects are built first in the menu.
        Persistent();
        var rig = Obj("CameraRig");
        var cam = Tagged(Obj("Main Camera", rig), "MainCamera");
        Add<Camera>(cam);
        // The look script turns the rig, which here stands in for a player body.
        Add<PlayerLook>(cam, ("playerBody", rig.transform));
        // MenuStart opens the login window before LoginPlay may log in again at its Start.
        var start = Add<MenuStart>(Obj("MenuStart"));
        var services = Services(true);
        var login = services.GetComponent<LoginPlay>();
        var stats = services.GetComponent<PlayFabPlayerStats>();
        // Starts as null and is read by button lambdas only on click, after it is assigned below.
        MenuManager manager = null;

        var canvasGo = Obj("MenuCanvas");
        var canvas = Add<Canvas>(canvasGo);
        var top = Obj("TopBar", canvasGo);
        Add<SetRankingUi>(Label("RankingValue", top).gameObject);
        Add<SetDiamondUI>(Label("DiamondValue", top).gameObject);
        Add<SetSkillPoint>(Label("SkillPointValue", top).gameObject);
        var logo = Obj("Logo", canvasGo);
        Add<animash>(logo);

        // The login window and its inner panels start hidden; MenuStart or LoginPlay open them.
        var window = Obj("LoginWindow", canvasGo, false);
        var loginPanel = Obj("LoginPanel", window);
        var logEmail = Field("LogEmail", loginPanel);
        var logPassword = Field("LogPassword", loginPanel);
        // These buttons call LoginPlay directly, and the offline button calls MenuStart instead.
        Btn("LoginOrangeButton", loginPanel, login.Login);
        Btn("RegisterOpenButton", loginPanel, login.OpenRegisterPanel);
        Btn("RecoveryOpenButton", loginPanel, login.RecoveryPanelOpen);
        Btn("OfflineButton", loginPanel, start.ModoOFFLine);
        var register = Obj("RegisterPanel", window, false);
        var regUser = Field("RegUsername", register);
        var regEmail = Field("RegEmail", register);
        var regPassword = Field("RegPassword", register);
        Btn("RegisterButton", register, login.Register);
        Btn("RegisterCloseButton", register, login.ClosedRegisterPanel);
        var recovery = Obj("RecoveryPanel", window, false);
        var recoveryEmail = Field("RecoveryEmail", recovery);
        Btn("RecoveryButton", recovery, login.RecoveryPassword);
        Btn("RecoveryCloseButton", recovery, login.RecoveryPanelClosed);
        var nick = Obj("NickNamePanel", window, false);
        var displayName = Field("Displayname", nick);
        Btn("ConfirmDisplayNameButton", nick, login.SetGuestDisplayName);
        // Outside the login window, as LoginPlay's auto-login at Start animates it with the window shut.
        var bar = Obj("ProgressBar", canvasGo);
        var progress = Obj("Progress", bar, false);
        var progressView = Add<ProgressBarView>(bar, ("label", Label("ProgressLabel", bar)), ("bar", Img("ProgressFill", progress)));

        // The main menu is LoginPlay's game panel too: shown after a login, hidden by an unlink.
        var menuLog = Obj("MenuLog", canvasGo, false);
        // The "remember me" toggle lives on the main menu panel.
        Add<LoggedInWindowView>(menuLog, ("RememberMe", Add<Toggle>(Obj("RememberMe", menuLog))));
        var play = Btn("PlayButton", menuLog, start.StartScene);
        Btn("OptionsButton", menuLog, start.BTEnableOptions);
        Btn("ProfileButton", menuLog, start.BTEnableProfile);
        Btn("LeaderboardButton", menuLog, start.TriggerLeaderboard);
        Btn("BossButton", menuLog, () => manager.Carregar());
        var credits = Btn("CreditsMenuButton", menuLog, () => manager.CarregarCreditos());
        var quit = Btn("QuitButton", menuLog, start.QuitGame);

        var profile = Obj("Profile", canvasGo, false);
        var profileInfo = Obj("ProfileInfo", profile);
        var changeName = Field("ChangeUsername", profileInfo);
        var changePassword = Field("ChangePassword", profileInfo);
        Btn("ChangeNameButton", profileInfo, login.UpdateUserName);
        var changeInfo = Label("ChangeInfo", profileInfo);
        Btn("UnlinkButton", profileInfo, login.UnlinkAccount);
        var statsPanel = Obj("StatsPanel", profileInfo);
        Add<StatsPanel>(statsPanel, ("txtHealthValue", Label("HealthValue", statsPanel)), ("txtEnergyValue", Label("EnergyValue", statsPanel)),
            ("txtDamageValue", Label("DamageValue", statsPanel)), ("txtLevel", Label("LevelValue", statsPanel)), ("txtExpValue", Label("ExpValue", statsPanel)));
        var message = Obj("MessageInfo", profile);
        Label("MessageText", message, "Log in to see your profile");
        Add<ProfileControl>(profile, ("profileInfo", profileInfo), ("messageInfo", message));
        Btn("ProfileCloseButton", profile, start.BTDisableProfile);

        var leaderboard = Obj("Leaderboard", canvasGo, false);
        Btn("LeaderboardRefreshButton", leaderboard, stats.GetLeaderBoard);
        Btn("SaveDiamondButton", leaderboard, stats.AtivarSave);
        Btn("LoadDiamondButton", leaderboard, stats.ChamarSave);
        Btn("RankingButton", leaderboard, start.LoginRanking);
        Btn("LeaderboardCloseButton", leaderboard, start.TriggerLeaderboard);

        // The loading screen is a separate root canvas that starts inactive, so Screen lists it
        // only once it is shown.
        var loading = Obj("LoadingScreen", null, false);
        Add<Canvas>(loading);
        var loadingBar = Add<Slider>(Obj("LoadingBar", loading));

        var creditsPanel = Obj("Credits", canvasGo, false);
        var creditsReturn = Btn("CreditsReturnButton", creditsPanel, () => manager.FecharCreditos());
        // Adds an Animation to the button's own object for MenuManager to play.
        Animation Anim(Component c) => Add<Animation>(c.gameObject);
        // Assigning manager here is what the Boss, Credits and return lambdas created above rely
        // on.
        manager = Add<MenuManager>(Obj("MenuManager"), ("teladeload", loading), ("TelaDeCreditos", creditsPanel), ("logo", logo), ("carregamento", loadingBar),
            ("btNewGame", Anim(play)), ("btCredits", Anim(credits)), ("BtQuit", Anim(quit)), ("BtReturn", Anim(creditsReturn)), ("CreditsTela", Add<Animation>(creditsPanel)));

        var optionsCanvas = Obj("OptionsCanvas");
        Add<Canvas>(optionsCanvas);
        var options = Obj("Options", optionsCanvas, false);
        OptionsMenu optionsMenu = null;
        // Range hands each lambda its own i, so Quality3 calls SetQuality(3).
        var quality = Enumerable.Range(1, 4).Select(i => Btn("Quality" + i, options, () => optionsMenu.SetQuality(i))).ToArray();
        var sens = Add<Slider>(Obj("SensX", options));
        // Sensitivity runs from 0 to 10; the listener drops the new value and calls
        // SetSensitivityX without arguments.
        sens.maxValue = 10;
        sens.onValueChanged.AddListener(v => optionsMenu.SetSensitivityX());
        var optionsCredits = Obj("OptionsCredits", options, false);
        optionsMenu = Add<OptionsMenu>(options, ("panelCredits", optionsCredits), ("buttonsQuality", quality), ("SensX", sens), ("txtSensX", Label("SensXValue", options)));
        Btn("CreditsButton", options, optionsMenu.PanelCreditsOn);
        Btn("CreditsCloseButton", optionsCredits, optionsMenu.PanelCreditsOFF);
        Btn("OptionsCloseButton", options, start.BTDisableOptions);

        // MenuStart's fields are wired last, once every panel exists.
        foreach (var (field, value) in new (string, object)[] { ("options", options), ("menuInicial", canvas), ("leaderboardGO", leaderboard), ("MenuLog", menuLog),
            ("loginWindow", window), ("profile", profile), ("teladeload", loading), ("carregamento", loadingBar) }) Engine.Wire(start, field, value);
        Engine.Wire(login, "RecoveryEmail", recoveryEmail);
        // LoginPlay's fields are wired together once the profile labels have been created; the two
        // labels made inline here are created at this point.
        foreach (var (field, value) in new (string, object)[]
        {
            ("Displayname", displayName), ("NickNameGO", nick), ("userNameInfo", Label("UserName", profileInfo)), ("LevelInfo", Label("LevelInfo", profileInfo)),
            ("RegUsername", regUser), ("RegEmail", regEmail), ("RegPassword", regPassword), ("LogEmail", logEmail), ("LogPassword", logPassword),
            ("RegisterPanel", register), ("LoginPanel", loginPanel), ("LoginWindow", window), ("RecoveryPanel", recovery), ("GamePanel", menuLog),
            ("changeUsername", changeName), ("changePassword", changePassword), ("txtInfoChange", changeInfo), ("ProgressBar", progressView),
            ("progressGO", progress), ("saveData", services.GetComponent<PlayDataSave>()), ("statsPlay", stats)
        }) Engine.Wire(login, field, value);
    }

    /// <summary>What both fighting scenes hold: ground and walls, services, HUD, player, orbs
    /// and the enemy prefabs.</summary>
    static Transform[] Arena(out GameObject hud, out GameObject player, out Transform[] fireHeads, out Transform[] elites)
    {
        // The order matters: HUD before player, because Player looks up HUD children; services
        // before player, for stats; the enemy prefabs come last.
        World();
        var services = Services(false);
        hud = Hud();
        player = Player(hud, services);
        Orbs();
        return EnemyPrefabs(out fireHeads, out elites);
    }

    static void Gameplay()
    {
        // Gameplay uses the HUD and the three enemy lists; the player is not needed here.
        var zombies = Arena(out var hud, out _, out var heads, out var elites);

        var spawner = Obj("Spawner");
        Add<Spawning>(spawner);
        Add<Funcoes>(spawner);
        // Ten spawn points, at these (x, z) pairs, as children of Spawner.
        var points = new[] { (0, 13), (4, 13), (-4, 14), (8, 16), (-8, 16), (12, 20), (-12, 20), (0, 24), (16, 10), (-16, 10) }
            .Select((p, i) => Obj("SpawnPoint" + i, spawner, true, p.Item1, 0, p.Item2).transform).ToArray();
        // Three waves share the same points: the basic enemies, the fire heads and the elites; two
        // effects play at spawners.
        var mobs = Add<SpawnerMobs>(spawner, ("waves", new[]
        {
            new Wave { name = "Zombies", enemy = zombies, spawnPoints = points },
            new Wave { name = "CabecaDeFogo", enemy = heads, spawnPoints = points },
            new Wave { name = "Elite", enemy = elites, spawnPoints = points }
        }), ("particleSpawners", new[] { Effect("SpawnSmoke"), Effect("MageRising") }));
        Add<LevelManager>(Obj("LevelManager"), ("spawner", mobs));

        var spikes = new[] { Obj("Espinhos1", null, true, -1.5f, 0, 3), Obj("Espinhos2", null, true, 1.5f, 0, 3) };
        var spikeScripts = spikes.Select(s =>
        {
            Add<Animator>(s);
            Box(s, 3, 2, 1, true, 1);
            return Add<ActiveEspinhos>(s);
        }).ToArray();
        // The two spike traps are wired to each other, each pointing at the other.
        Engine.Wire(spikeScripts[0], "ativarOutroEspinho", spikeScripts[1]);
        Engine.Wire(spikeScripts[1], "ativarOutroEspinho", spikeScripts[0]);
        var safe = Obj("SafeArea", null, true, 0, 0, -2);
        // The safe area references its own object as refAreaSafe.
        Add<DistanceToSafeArea>(safe, ("refAreaSafe", safe), ("Spawner", spawner));

        var upgrade = Obj("UpgradeZone", null, true, -6, 0, 0);
        Box(upgrade, 3, 2, 3, true, 1);
        // The shop's UpButton is found by name under the HUD.
        Add<TriggerUpCharacter>(upgrade, ("buttonUp", hud.transform.Find("UpButton").gameObject));
        var exp = Obj("ExpZone", null, true, 6, 0, 0);
        Box(exp, 3, 2, 3, true, 1);
        Add<Up_Exp>(exp);
        // Plays "ZGrunido" as the ambient sound.
        Add<SFXStart>(Obj("AmbientSFX"), ("sfxName", "ZGrunido"));

        Training(hud);
        // The wheel sits at x 50, away from the arena, with a skin used as its motion-vector
        // renderer.
        var wheel = Obj("Wheel", null, true, 50, 1, 0);
        Body(wheel);
        Add<ExampleWheelController>(wheel, ("acceleration", 50f), ("motionVectorRenderer", Skin(wheel, "Wheel")));
    }

    /// <summary>The older player controller in its own training corner, with its own bars.</summary>
    static void Training(GameObject hud)
    {
        var ui = Obj("OldHud");
        Add<Canvas>(ui);
        var spell = Obj("OldSpell");
        Sphere(spell, 0.2f, false);
        Body(spell);
        Prefab(spell);
        // The old player stands at x 40 with its own HUD canvas and spell prefab.
        var old = Obj("OldPlayer", null, true, 40, 1, 0);
        Add<CharacterController>(old);
        // A CharacterController with a non-kinematic body added as well.
        Body(old, false);
        Clips(old, ("Spell", 0.4f, At((0.2f, "SpellAttack"))), ("Hit", 0.3f, None));
        Add<PlayerController>(old, ("_screenHeartbeat", new[] { Obj("OldHeartbeat1", ui), Obj("OldHeartbeat2", ui), Obj("OldHeartbeat3", ui) }),
            ("_animScreenHeartbeat", Obj("OldAnimHeartbeat", ui, false)), ("_spell", spell.GetComponent<Rigidbody>()),
            ("SpawnMagic", Obj("OldSpawnMagic", old, true, 0, 0, 1)), ("_lifeBar", Img("OldLifeBar", ui)), ("_lifePower", Img("OldPowerBar", ui)),
            ("_messageBarLifeTxt", Label("OldLifeMessage", ui)), ("_messageBarPowerTxt", Label("OldPowerMessage", ui)));
        // Orbs are tagged "OrbPower" and "OrbLife" rather than using the orb scripts above.
        Sphere(Tagged(Obj("PowerOrb", null, true, 40, 1, 6), "OrbPower"), 0.5f, true);
        Sphere(Tagged(Obj("LifeOrb", null, true, 40, 1, -6), "OrbLife"), 0.5f, true);
        var grunt = Obj("Grunt", null, true, 46, 0, 0);
        Add<Animator>(grunt);
        Add<EnemyAI>(grunt, ("damage", 15f), ("force", 5f));
        // With a null layer, Weapon sets only the tag "WeaponGrunt".
        Weapon(grunt, "GruntWeapon", null, "WeaponGrunt");
        var trap = Tagged(Obj("FireTrap", null, true, 34, 1, 0), "WaponBolaDeFogo");
        Sphere(trap, 0.5f, true);
        Add<FireBallDamage>(trap);
    }

    static void Level1()
    {
        // Level1 keeps only the basic enemy prefabs and the player; totems spawn zombies[0] and
        // zombies[1].
        var zombies = Arena(out _, out var player, out _, out _);
        var bossHud = Obj("BossHud");
        Add<Canvas>(bossHud);
        Add<HpBoss>(Img("HpBossBar", bossHud).gameObject);
        var portal = Effect("Portal");
        var death = Effect("BossDeath");
        var fireball = Fireball("BossFireball", "FireballEnemy", Effect("BossFireballExplosion"));
        // Two totems at x -4 and 4, 12 units ahead, on layer "BossZombie".
        foreach (var (name, x) in new[] { ("BossTotem1", -4f), ("BossTotem2", 4f) })
        {
            var totem = Tagged(Obj(name, null, true, x, 0, 12), "BossTotem", "BossZombie");
            Box(totem, 2, 3, 2, false, 1.5f);
            // Attack throws a fireball at 0.5 s; Hit and Spawn end with DamageOn; Spawn opens a
            // portal at 0.2 s and brings a zombie at 0.5 s.
            Clips(totem, ("Attack", 1f, At((0.5f, "AttackFireBall"))), ("Hit", 0.4f, At((0.39f, "DamageOn"))),
                ("Spawn", 1.5f, At((0.2f, "SpawnPortal"), (0.5f, "SpawnZombie"), (1.4f, "DamageOn"))));
            // Both totems share the portal, death and fireball prefabs, and target the player.
            var boss = Add<BossZombie>(totem, ("exp", 100), ("score", 500), ("zombies", new[] { zombies[0].gameObject, zombies[1].gameObject }),
                ("Portal", portal), ("Death", death), ("orignal", new Texture("Totem")), ("newChange", new Texture("Hit")), ("render", Skin(totem, "Totem")),
                ("_activeSpawnerZombie", true), ("spawnFireBall", fireball), ("fireScript", fireball.GetComponent<FireBallScript1>()),
                ("spawnPoint", Obj("FireballPoint", totem, true, 0, 2, -1.5f).transform), ("playerTarget", player));
            var guard = Obj("TotemGuard", null, true, x, 0, 10);
            // Each guard is a collider 2 units in front of its totem, linked to that totem's
            // BossZombie.
            Add<TransforPos>(guard, ("_coll", Box(guard, 2, 3, 1, false, 1.5f)), ("_totem", boss));
        }
        var wall = Obj("BossWall", null, true, 0, 0, -4);
        Add<Animator>(wall);
        // The boss wall behind the start is active from the beginning.
        Add<ActiveWallBoss>(wall, ("_coll", Box(wall, 12, 3, 1, false, 1.5f)), ("Active", true));
    }
}
