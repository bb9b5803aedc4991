/*
 * Plays the Gameplay scene through text commands and checks what it offers: stats, movement,
 * damage, spells, enemy AI, death, score, levels, wave spawning and the online save. Most tests
 * start the scene with EnterGameplay, whose (index, value) pairs seed GameManager.VarSaves slots
 * before the player reads them. Time is driven by "wait" commands and single Engine.Frame calls,
 * and state is read through the static shortcuts to the player, the GameManager and the player's
 * transform. Kill, Fireball, Die and WalkOutOfSpikes are reused steps. Many asserts expect exact
 * numbers, so changing a speed, cost, damage or timer in the game breaks the matching figures
 * worked out below.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Gameplay scene, played through the program's commands.</summary>
public class GameplayTests : World
{
    /// <summary>
    /// These resolve the current singletons on each access, so they stay valid after a test reloads
    /// the scene.
    /// </summary>
    static Player P => PlayerControls.instance.player;
    static GameManager Gm => GameManager.instance;
    static Transform Body => PlayerControls.instance.transform;

    /// <summary>Puts an enemy in the fireball spell's aim and waits until the spell has killed it.</summary>
    static EnemyDamage Kill(int wave, int index)
    {
        // The player stands at x 10 and the enemy is put 6 ahead in z, the same layout
        // FireballSpellShootsTheEnemyInTheAim uses, so the auto-aimed fireball hits it.
        Do("move Player 10 0 0");
        var enemy = Spawn(wave, index, 10, 6).GetComponent<EnemyDamage>();
        // Gives up after 100 frames rather than hanging; the extra 0.4 s lets the death handling
        // after isDead run before callers assert.
        for (int i = 0; i < 100 && !enemy.enemy.isDead; i++) Engine.Frame();
        Do("wait 0.4");
        return enemy;
    }

    /// <summary>A shaman's fireball (or the green shaman's) landing on the player.</summary>
    static GameObject Fireball(bool green = false)
    {
        // Wave 0 index 3 and wave 2 index 1 are shaman prefabs, and only their Fireball projectile
        // is used, spawned on the player so it hits on the next frame.
        var ball = Prefab(green ? 2 : 0, green ? 1 : 3).GetComponent<FireBallEnemy>().Fireball;
        var shot = Object.Instantiate(ball, Body.position, Quaternion.identity).gameObject;
        Engine.Frame();
        return shot;
    }

    static void Die()
    {
        // Capped at 100 fireballs; at 20 damage each this kills any player with up to 2000 health.
        for (int i = 0; i < 100 && !P.isDead; i++) Fireball();
    }

    /// <summary>Holds the walk key until the player leaves the spikes, then steps far behind the spawn points.</summary>
    static SpawnerMobs WalkOutOfSpikes()
    {
        var spawner = Find<SpawnerMobs>("Spawner");
        Do("hold Horizontal 1");
        // Waits up to 50 frames for the spawner to switch on, which happens once the player is off
        // the spikes.
        for (int i = 0; i < 50 && !spawner.enabled; i++) Engine.Frame();
        Do("hold Horizontal 0", "move Player 0 0 -20");
        return spawner;
    }

    static float Fill(string image) => Find<Image>(image).fillAmount;

    // ---- what the scene offers ----

    [Fact]
    public void PlayerStatsComeFromTheSavesAndShowOnTheBars()
    {
        // Slots 0, 1 and 2 hold maximum health, maximum energy and damage; the player starts with
        // current values equal to the maxima.
        EnterGameplay((0, 200), (1, 80), (2, 15));
        Assert.Equal((200f, 200f, 80f, 80f, 15), (P.maxHealth, P.health, P.maxEnergia, P.energia, P.damage));
        Fireball();
        // The fireball takes 20 of 200 health and T casts the teleport for 30 of 80 energy, hence
        // fills of 180/200 = 0.9 and 50/80.
        Do("key T", "wait 0.1");
        Assert.Equal(0.9f, Fill("LifeBar"), 3);
        Assert.Equal(50f / 80f, Fill("EnergyBar"), 3);
        Do("key Escape");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
    }

    [Fact]
    public void PlayerWalksJumpsAndLooksAround()
    {
        EnterGameplay();
        Do("hold Horizontal -1", "wait 0.5", "hold Horizontal 0", "hold Vertical 1", "wait 0.5", "hold Vertical 0");
        // Each 0.5 s hold moves 3.5 units, a walking speed of 7, the same speed the slowed-walk
        // check below returns to.
        Assert.Equal(-3.5f, Body.position.z, 2);
        Assert.Equal(-3.5f, Body.position.x, 2);
        Do("key Space", "wait 0.2");
        Assert.True(Body.position.y > 1.5f);
        Do("wait 1");
        // After a second the jump has ended and the player is back at height 1.
        Assert.Equal(1f, Body.position.y);
        Do("hold Mouse X 15", "hold Mouse Y 10", "wait 0.02", "hold Mouse X 0", "hold Mouse Y 0");
        // One 0.02 s step turns the body 30 degrees (sin 30 = 0.5) and pitches the camera 20
        // degrees (sin 20 ≈ 0.342), twice the held axis values.
        Assert.Equal(0.5f, Body.forward.x, 3);
        Assert.Equal(0.342f, Camera.main.transform.forward.y, 3);
    }

    [Fact]
    public void ZombieWeaponHurtsThePlayerOnceWithOverlayAndShake()
    {
        EnterGameplay();
        var cam = Camera.main.transform;
        var rest = cam.localPosition;
        Spawn(0, 0, 0, -1.3f);
        Do("wait 0.04");
        // 100 - 25 = 75; the second check after a full second shows the weapon does not hit again
        // while it stays inside.
        Assert.Equal(75f, P.health); // the zombie's 20 damage + 5 force, once while its weapon stays in
        Assert.True(PlayerControls.instance._screenHeartbeat.activeSelf);
        Assert.True(cam.GetComponent<CameraShake>().shouldShake);
        Do("wait 1");
        Assert.Equal(75f, P.health);
        // 75 of 100 health gives a fill of exactly 0.75.
        Assert.Equal(0.75f, Fill("LifeBar"));
        Assert.False(PlayerControls.instance._screenHeartbeat.activeSelf);
        Assert.False(cam.GetComponent<CameraShake>().shouldShake);
        // The camera must return to its exact starting local position when the shake stops.
        Assert.Equal(rest, cam.localPosition);
    }

    [Fact]
    public void DeathShowsThePanelSavesTheBestScoreAndEndsTheMusic()
    {
        // The saved best is 30 and the run scores 40, so the new best must be written to slot 19
        // and to the "Ranking" key.
        EnterGameplay((19, 30));
        Gm.score = 40;
        Do("move Player 10 0 0");
        Die();
        Spawn(0, 2, 10, 6);
        Assert.True(GameObject.Find("DeathPanel").activeSelf);
        Assert.True(Find<Animator>("DeathPanel").GetBool("Death"));
        Assert.False(Body.GetComponent<BoxCollider>().enabled);
        Assert.Equal((40, 40), (Gm.VarSaves[19], ZPlayerPrefs.GetInt("Ranking")));
        Do("wait 1");
        Assert.Equal("40", Find<Text>("BestScore").text);
        Assert.True(Playing("EndCombatMobs"));
        Do("wait 2");
        Assert.True(Playing("GameOver"));
        Assert.False(Playing("EndCombatMobs"));
        // A first death with no earlier deaths counted must not show the video ad.
        Assert.False(Logged("Ad shown: video"));
        var beat = (GameObject)Engine.Read(PlayerControls.instance, "_animScreenHeartbeat");
        beat.SetActive(true);
        var beats = Enumerable.Range(0, 20).Select(_ => Object.Instantiate(beat).GetComponent<Image>()).ToList();
        Engine.Frame();
        // Only one of the twenty copies has to show Heartbeat3 after a frame, so the sprite may
        // differ from copy to copy.
        Assert.Contains(beats, b => b.sprite.name == "Heartbeat3");
    }

    [Fact]
    public void FireballSpellShootsTheEnemyInTheAim()
    {
        EnterGameplay();
        Do("move Player 10 0 0");
        var zombie = Spawn(0, 0, 10, 6).GetComponent<EnemyDamage>();
        Do("wait 0.1");
        // The crosshair turns red about 0.1 s after an enemy enters the aim.
        Assert.Equal(Color.red, Find<Image>("Mira").color);
        Assert.True(Find<Animator>("FireballHand").IsPlaying("Shooter"));
        Do("wait 0.3");
        var shot = GameObject.Find("PlayerFireball(Clone)");
        // The enemy lies straight ahead in +z, so the shot must already be moving fast along z.
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 20f);
        Do("wait 0.2");
        Assert.True(zombie.enemy.isDead);
        // The fireball object is destroyed on impact, and Unity's overloaded bool test reads a
        // destroyed object as false.
        Assert.False(shot);
        Assert.NotNull(GameObject.Find("ExplosionMenor(Clone)"));
    }

    [Fact]
    public void CircleOfFireCostsFiftyEnergyBurnsEnemiesAndRecharges()
    {
        EnterGameplay();
        var golem = Spawn(0, 2, 2, 2.5f).GetComponent<EnemyDamage>();
        Do("key E", "wait 0.5");
        Assert.Equal(50f, P.energia);
        Assert.NotNull(GameObject.Find("CircleOfFire(Clone)"));
        // The golem starts with 50 health: 50 - 13 = 37, and 37/50 = 0.74 on its bar.
        Assert.Equal(37f, golem.enemy.health); // one hit of damage 10 + CirculoUp 3; then 0.3 s guard
        Assert.Equal(0.74f, golem.vida_BARRA.fillAmount, 3);
        Do("wait 1.2");
        Assert.True(golem.enemy.isDead);
        // A golem kill is worth 40 points.
        Assert.Equal(40, Gm.score);
        // About 1.7 s after the cast the special bar has only started to refill; 20 s later it is
        // full at 100.
        Assert.InRange(Fill("EspecialBar"), 0.01f, 0.1f);
        Do("wait 20");
        Assert.Equal(100f, MagiaAreaDeFogo.ValorEspecialCharge);
        Assert.Equal(1f, Fill("EspecialBar"));
    }

    [Fact]
    public void TeleportCostsThirtyEnergyLocksTheDefenseButtonAndThrowsTheBall()
    {
        EnterGameplay();
        Do("key T");
        // 100 - 30 = 70, taken at once on the key press.
        Assert.Equal(70f, P.energia);
        Assert.False(Find<Button>("Magic Defense").interactable);
        Assert.NotNull(GameObject.Find("TeleportCharge"));
        Do("wait 0.6");
        Assert.True(GameObject.Find("TeleportBall(Clone)").transform.position.z > 2f);
        Assert.Null(GameObject.Find("TeleportCharge"));
        // The charge must drop and refill (5 every 0.5 s), after which T casts again.
        Assert.True(Fill("TeleportBar") < 1f);
        Do("wait 11");
        Assert.Equal(1f, Fill("TeleportBar"));
        float energy = P.energia;
        Do("click Magic Defense");
        // The button casts the same teleport as the T key, at the same cost of 30.
        Assert.Equal(energy - 30f, P.energia, 3);
    }

    [Fact]
    public void EnemiesPatrolFollowOrAttackByDistanceAndStopOnceThePlayerDies()
    {
        EnterGameplay();
        var far = Spawn(0, 0, 0, -20).GetComponent<Animator>();
        var runner = Spawn(0, 1, -8, -6).GetComponent<Animator>();
        var near = Spawn(0, 0, 0, -4).GetComponent<Animator>();
        Do("wait 0.1");
        // The spawns stand 20, 10 (sqrt(8² + 6²)) and 4 units from the origin, giving the three
        // distance bands.
        Assert.Equal(("Patrol", "Running", "Fallow"), (far.CurrentState, runner.CurrentState, near.CurrentState));
        // The far enemy patrols toward a point within 14.2 of where it stands.
        Assert.InRange(Vector3.Distance(far.GetComponent<NavMeshAgent>().destination, far.transform.position), 0.1f, 14.2f);
        Assert.Equal(Body.position, near.GetComponent<NavMeshAgent>().destination);
        // The animator's "Distance" parameter follows the real distance to the player to one
        // decimal.
        Assert.Equal(Vector3.Distance(near.transform.position, Body.position), near.GetFloat("Distance"), 1);
        Do("wait 4");
        Assert.Equal("Attack", near.CurrentState);
        Die();
        Do("wait 0.1");
        // Reads a private field; after the player dies, each enemy AI must flag the game as
        // stopped.
        Assert.True((bool)Engine.Read(near.GetComponent<EnemyAI>(), "_stopGame"));
    }

    [Fact]
    public void KilledEnemyDropsItsBarAndColliderThenLeavesAGraveAndVanishes()
    {
        EnterGameplay();
        var skin = Spawn(0, 0, 0, -20).GetComponent<ChangeTexture>();
        Do("wait 0.1");
        Assert.Equal(skin.textureZombie[skin.idx], skin.mtZombie.material.mainTexture);
        var zombie = Kill(0, 0);
        // A zombie kill gives 10 score and 20 experience (slot 9).
        Assert.Equal((10, 20), (Gm.score, Gm.VarSaves[9]));
        Assert.False(zombie._colisor.enabled);
        Assert.Equal(0f, zombie.vida_BARRA.fillAmount);
        // On death the collider, health bar and life canvas are switched off at once; the grave,
        // the hidden renderer and the deactivation follow over about 12 s.
        Assert.False(zombie.transform.Find("LifeCanvas").gameObject.activeSelf);
        Do("wait 1");
        skin = zombie.GetComponent<ChangeTexture>();
        Assert.Equal(skin.textureZombie[skin.idx], zombie.render.material.mainTexture);
        Do("wait 5");
        Assert.InRange(Vector3.Distance(zombie.transform.position, GameObject.Find("Lapide(Clone)").transform.position), 0f, 0.5f);
        Assert.False(zombie.render.enabled);
        Do("wait 4");
        Assert.True(GameObject.Find("Lapide(Clone)").GetComponent<Animator>().IsPlaying("Die"));
        Do("wait 2");
        Assert.Null(GameObject.Find("Lapide(Clone)"));
        Assert.False(zombie.gameObject.activeSelf);
    }

    [Fact]
    public void KillShowsScoreAndExperienceOnTheHud()
    {
        EnterGameplay();
        Kill(0, 2);
        Assert.Equal("40", Find<Text>("TxtValuePontos").text);
        Assert.Equal("40", SetScoreUi.instance.txtScoreGameOver.text);
        // The golem's 60 experience against the default 100 threshold fills the bar to 0.6 without
        // a level-up.
        Assert.Equal(0.6f, Fill("EXP"), 3);
        Assert.Equal("1", Find<Text>("LevelText").text);
    }

    [Fact]
    public void LeavingTheSpikesStartsWavesEveryTwoSecondsUpToTheCap()
    {
        EnterGameplay();
        Assert.False(Find<SpawnerMobs>("Spawner").enabled);
        var spawner = WalkOutOfSpikes();
        Assert.True(Playing("CombatMobs"));
        Assert.All(Object.FindObjectsOfType<ActiveEspinhos>(), s => Assert.False(s.GetComponent<BoxCollider>().isTrigger));
        // No enemy appears in the first 1.9 s; the first one is there by 2.1 s.
        Do("wait 1.9");
        Assert.Empty(Object.FindObjectsOfType<EnemyDamage>());
        Do("wait 0.2");
        var first = Assert.Single(Object.FindObjectsOfType<EnemyDamage>()).transform.position;
        Assert.Contains(System.Math.Round(first.x), new[] { 0d, 4d });
        // Spawn points sit at z 13 and x 0 or 4.
        Assert.Equal(13f, first.z, 0);
        Do("wait 8.5");
        // After 10.6 s, five waves two seconds apart have reached the cap of 5 that applies below
        // 250 points.
        Assert.Equal(SpawnerMobs.StateSpawn.Maximo, spawner.state);
        Do("wait 2.5");
        // The count holds at the cap of 5 instead of growing.
        Assert.Equal(5, Object.FindObjectsOfType<EnemyDamage>().Length);
        Object.FindObjectsOfType<EnemyDamage>()[0].gameObject.SetActive(false);
        Do("wait 2.2");
        Assert.Equal(5, Object.FindObjectsOfType<EnemyDamage>().Length);
    }

    // ---- rules, branches and error paths ----

    [Fact]
    public void EnergyRegeneratesOnePointASecondUpToTheMaximumAndStatsClamp()
    {
        EnterGameplay();
        Do("key T", "wait 1.4");
        // 100 - 30 = 70, and no energy has come back within the first 1.4 s after the cast.
        Assert.Equal(70f, P.energia, 3);
        Do("wait 10");
        // About ten seconds later roughly ten points have returned, one per second.
        Assert.InRange(P.energia, 79.5f, 80.5f);
        P.energia = 99.95f;
        Do("wait 0.3");
        // Regeneration stops at the maximum of 100 instead of passing it.
        Assert.Equal(100f, P.energia);
        P.energia = 50f;
        Do("wait 1");
        Assert.Equal(50f, P.energia);
        P.health = 150f;
        P.energia = 130f;
        Do("wait 0.02");
        // Values set above the maxima are brought back to 100 within one 0.02 s step.
        Assert.Equal((100f, 100f), (P.health, P.energia));
    }

    [Fact]
    public void DamageAndEffectsDependOnTheLayerThatHits()
    {
        // The player gets 10000 health so that no hit below kills them.
        EnterGameplay((0, 10000));
        float before = P.health;
        float Lost()
        {
            float lost = before - P.health;
            before = P.health;
            return lost;
        }
        Spawn(2, 0, 0, -1.3f); // golem: its fist hurts only once the attack clip switches it on (0.6 s)
        Do("wait 0.5");
        Assert.Equal(0f, Lost());
        // The golem is moved away once it has hit, so it cannot hit again during the later checks.
        Do("wait 0.3", "move Golem(Clone) 30 0 30");
        Assert.Equal(25f, Lost());
        Spawn(1, 0, 0, -2); // fire head: explodes 1 s into its clip
        Do("wait 1.3");
        Assert.Equal(25f, Lost());
        // The shaman fireball disables itself on impact and takes 20.
        Assert.False(Fireball().activeSelf);
        Assert.Equal(20f, Lost());
        Fireball(green: true);
        Assert.Equal(20f, Lost());
        Do("hold Horizontal -1", "wait 1", "hold Horizontal 0");
        Assert.Equal(-3f, Body.position.z, 1); // slowed from 7 to 3 for 3 s
        Do("wait 2.5", "hold Horizontal -1", "wait 1", "hold Horizontal 0");
        // 3 units in the slowed second, then 7 in a second at full speed: -3 - 7 = -10.
        Assert.Equal(-10f, Body.position.z, 1);
        Assert.False(PlayerControls.instance._screenHeartbeat2.activeSelf);
        Spawn(2, 1, 0, Body.position.z - 1.5f); // green shaman: its fire trail burns 25 every physics step
        Do("wait 0.7");
        // Discards whatever the shaman did while approaching so only the next 0.2 s is measured.
        Lost();
        Do("wait 0.2");
        // 250 / 25 = 10 physics steps in 0.2 s, a fixed step of 0.02 s.
        Assert.Equal(250f, Lost());
    }

    [Fact]
    public void SpellsNeedEnoughEnergyAndAFullCharge()
    {
        EnterGameplay();
        P.energia = 49f;
        Do("key E", "wait 1");
        // 49 energy is one short of the circle's cost, so nothing is cast.
        Assert.Null(GameObject.Find("CircleOfFire(Clone)"));
        P.energia = 50f;
        Do("key E");
        // The circle's 50 is not taken on the key press itself but within the following second.
        Assert.Equal(50f, P.energia);
        Do("wait 1");
        Assert.Equal(0f, P.energia);
        P.energia = 100f;
        Do("key E", "wait 1");
        // With energy to spare a second circle is still refused until the special charge is full
        // again.
        Assert.Single(Engine.Live(), g => g.name == "CircleOfFire(Clone)");
        Assert.Equal(100f, P.energia);
        P.energia = 29f;
        Do("key T");
        // A teleport refused for lack of energy leaves the Magic Defense button clickable.
        Assert.True(Find<Button>("Magic Defense").interactable);
        P.energia = 30f;
        Do("key T");
        Assert.Equal(0f, P.energia);
        P.energia = 100f;
        Do("wait 2", "key T");
        // Two seconds are too few to refill the teleport charge, so the second T costs nothing.
        Assert.Equal(100f, P.energia);
    }

    [Fact]
    public void BestScoreNeedsAHigherScoreAndTheAdComesEveryThirdDeathOrAfter300Seconds()
    {
        EnterGameplay((19, 50), (23, 1));
        Gm.score = 50;
        Die();
        // The "Ranking" key reads 0 because a score equal to the saved best writes nothing.
        Assert.Equal((50, 0), (Gm.VarSaves[19], ZPlayerPrefs.GetInt("Ranking"))); // equal is not higher
        Assert.False(Logged("Ad shown: video"));
        // Slot 23 counts deaths since the last ad: it goes from 1 to 2 here, and the third death
        // shows the ad and resets it.
        Assert.Equal(2, Gm.VarSaves[23]);
        void DieAgain()
        {
            SceneManager.LoadScene("Gameplay");
            Do("wait 0.1");
            Die();
        }
        DieAgain();
        Assert.True(Logged("Ad shown: video"));
        Assert.Equal((0, 0), (Gm.VarSaves[23], ZPlayerPrefs.GetInt("videoG")));
        Engine.Logs.Clear();
        // More than 300 seconds on the clock shows the ad as well, and resets both the clock and
        // the death count.
        Gm.CountClock = 301;
        DieAgain();
        Assert.True(Logged("Ad shown: video"));
        Assert.Equal((0, 0), (Gm.CountClock, Gm.VarSaves[23]));
    }

    [Fact]
    public void DeadEnemiesDropEnergyThreeTimesInTenAndHealthOrDiamondOnceInTen()
    {
        EnterGameplay();
        for (int i = 0; i < 30; i++) Spawn(0, 2, 2, 2.5f);
        Do("key E", "wait 2");
        // All 30 golems die in the circle: 30 × 40 = 1200 points.
        Assert.Equal(30 * 40, Gm.score);
        // Half of the deaths drop an orb, 1.5 above the enemy: none in 30 has odds of 1e-9.
        Assert.Contains(Engine.Live(), g => g.name.StartsWith("Orbe") && g.transform.position.y == 1.5f);
        int Count(string orb) => Engine.Live().Count(g => g.name == orb + "(Clone)");
        int[] before = { Count("OrbeEnergia"), Count("OrbeCura"), Count("OrbeDiamond") };
        for (int i = 0; i < 300; i++) Find<SpawnPowers>("SpawnPowers").SpawnPickup(Vector3.zero);
        // 300 draws at 3 in 10 expect 90 with a spread near 7.9, and at 1 in 10 expect 30 with a
        // spread near 5.2; each range is about three spreads wide on either side.
        Assert.InRange(Count("OrbeEnergia") - before[0], 66, 114);
        Assert.InRange(Count("OrbeCura") - before[1], 15, 45);
        Assert.InRange(Count("OrbeDiamond") - before[2], 15, 45);
    }

    [Fact]
    public void LevelRisesWhenExpReachesTheThresholdWhichThenDoubles()
    {
        EnterGameplay((9, 90));
        Kill(0, 2); // golem: 90 + 60 exp passes 100; the 50 left over is dropped
        // 90 + 60 = 150 passes 100: level 2 in slot 5, one skill point in slot 3, experience back
        // to 0 and the threshold doubled to 200.
        Assert.Equal((2, 1, 0, 200), (Gm.VarSaves[5], Gm.VarSaves[3], Gm.VarSaves[9], Gm.VarSaves[10]));
        Assert.Equal("2", Find<Text>("LevelText").text);
        Assert.Equal(2, ZPlayerPrefs.GetInt("Levels"));
        Gm.VarSaves[9] = 120;
        Kill(0, 0);
        // 120 + 20 = 140 stays below 200, so the level is unchanged.
        Assert.Equal((2, 140), (Gm.VarSaves[5], Gm.VarSaves[9]));
        Gm.VarSaves[9] = 180;
        Kill(0, 0);
        // 180 + 20 = 200 equals the threshold, which is enough: level 3, experience 0, threshold
        // 400.
        Assert.Equal((3, 0, 400), (Gm.VarSaves[5], Gm.VarSaves[9], Gm.VarSaves[10]));
    }

    [Fact]
    public void SpawnCapFollowsTheScoreBands()
    {
        EnterGameplay();
        var spawner = WalkOutOfSpikes();
        int Spawned() => Engine.Live().Count(g => g.name == "MageRising(Clone)");
        // Band edges: below 250 the cap is 5, from 250 it is 7, then 9, 12, 15 and 17 at 700,
        // 1300, 1750 and 2350.
        foreach (var (score, cap) in new[] { (249, 5), (250, 7), (700, 9), (1300, 12), (1750, 15), (2350, 17) })
        {
            Gm.score = score;
            int before = Spawned();
            // Waits up to 150 frames for the next spawn so the spawner has acted on the new score
            // before its private cap is read.
            for (int i = 0; i < 150 && Spawned() == before; i++) Engine.Frame();
            Assert.Equal(cap, (int)Engine.Read(spawner, "maxSpawnCount"));
        }
    }

    [Fact]
    public void OnlineKillAndDeathAreSavedOnTheServer()
    {
        // Registers, logs in, sets a nickname and starts a game, so the run below is online.
        Do("click RegisterOpenButton", "type RegUsername tester", "type RegEmail t@e.com", "type RegPassword secret1", "click RegisterButton",
            "wait 3", "type LogEmail t@e.com", "type LogPassword secret1", "click LoginOrangeButton", "wait 3",
            "type Displayname Tester", "click ConfirmDisplayNameButton", "wait 1", "click PlayButton", "wait 1");
        Kill(0, 0);
        Die();
        string exp = null;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => exp = r.Data["Current_Exp"].Value, null);
        // The zombie's 20 experience and 10 points reach the server as user data and the "Ranking"
        // statistic.
        Assert.Equal(("20", 10), (exp, Stat("Ranking")));
        SceneManager.LoadScene("Gameplay");
        Do("wait 0.1");
        // The new run dies at 0 points, below the best of 10.
        Die(); // a lower score keeps the best, here and on the server
        Assert.Equal((10, 10, 10), (Stat("Ranking"), Gm.VarSaves[19], ZPlayerPrefs.GetInt("Ranking")));
    }
}
