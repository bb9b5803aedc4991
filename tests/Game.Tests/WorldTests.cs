/*
 * Drives the game through its own commands and checks the results in scene objects, saved slots,
 * ZPlayerPrefs keys, UI texts and the engine log. Each test inherits a freshly booted Menu scene
 * from World and either enters offline play or loads the boss level before acting. The small
 * static helpers below keep the tests short by reading the current player, the VarSaves array, UI
 * texts and child activity, and by placing prefabs. Time only moves through "wait" commands or
 * Engine.Frame, so every timing assertion counts from the last such call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

/// <summary>Orbs, enemy attacks, upgrades, pause, sound, ads, weapons, the older
/// controller, the boss level and the two library pieces.</summary>
public class WorldTests : World
{
    /// <summary>
    /// Opens the boss level from the offline menu; the 3.5 second wait lets the boss bar fill,
    /// which the boss tests expect before they act.
    /// </summary>
    static void Boss() => Do("click OfflineButton", "click BossButton", "wait 3.5");

    static Player Hero => PlayerControls.instance.player;

    /// <summary>
    /// The same array EnterGameplay writes to; slot 3 acts as skill points and slot 4 as diamonds
    /// in the shop tests below.
    /// </summary>
    static int[] Saves => GameManager.instance.VarSaves;

    static string Text(string name) => Find<Text>(name).text;

    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Reports whether a named direct child is active itself, whatever its parents' state; a child
    /// that does not exist fails through a null reference rather than returning false.
    /// </summary>
    static bool Child(GameObject go, string name) => go.transform.Find(name).gameObject.activeSelf;

    /// <summary>
    /// Places a copy of a prefab at an exact point; the tests pick the height so that pickups and
    /// projectiles touch or miss the player as intended.
    /// </summary>
    static GameObject At(GameObject prefab, float x, float y, float z) =>
        Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);

    /// <summary>Orb 0 energy, 1 health, 2 diamond, as SpawnPowers drops them.</summary>
    static GameObject Orb(int i, float x, float z) =>
        At(((GameObject[])Engine.Read(Object.FindObjectOfType<SpawnPowers>(), "_powerOrbs"))[i], x, 1, z);

    /// <summary>
    /// The prefab taken from the camera's SpecialRayCast is the circle of fire that the boss tests
    /// use to damage the totems; it is placed 1.5 units up.
    /// </summary>
    static GameObject Circle(float x, float z) => At(Find<SpecialRayCast>("Main Camera").spawnerEspecial, x, 1.5f, z);

    [Fact]
    public void HurtPlayerWalkingIntoSpinningHealthOrbIsHealed()
    {
        EnterGameplay();
        Hero.health = 50;
        var orb = Orb(1, 0, -8);
        Do("wait 0.5");
        // After 0.5 seconds the orb has turned 45 degrees, so it spins at 90 degrees per second.
        Assert.Equal(45f, orb.transform.rotation.eulerAngles.y, 1);
        Do("move Player 0 0 -8", "wait 0.1");
        // The health orb adds 20 here: 50 + 20 = 70.
        Assert.Equal(70f, Hero.health);
        Assert.False(orb.activeSelf);
        Assert.True(Shown("OrbeCuraVanish(Clone)"));
    }

    [Fact]
    public void OrbsAreTakenOnlyWhenNeededDiamondsAlwaysAndVanishAfter15Seconds()
    {
        EnterGameplay();
        Do("move Player 0 0 -8");
        // The player is already standing where all four orbs appear, so only pickup rules decide
        // what is taken; the far orb is never touched and serves only to time the 15 second
        // vanish.
        GameObject cure = Orb(1, 0, -8), energy = Orb(0, 0, -8), gem = Orb(2, 0, -8), far = Orb(0, 8, -8);
        Do("wait 0.1");
        // At full health and energy the cure and energy orbs stay, while the diamond is always
        // taken and adds one to slot 4.
        Assert.True(cure.activeSelf && energy.activeSelf);
        Assert.False(gem.activeSelf);
        Assert.Equal(1, Saves[4]);
        Assert.Equal("1", Text("DiamondValue"));
        // Stepping away and back is needed so the orbs register a fresh touch after health and
        // energy are lowered.
        Do("move Player 0 0 -12", "wait 0.1");
        Hero.health = 50;
        Hero.energia = 40;
        Do("move Player 0 0 -8", "wait 0.1");
        Assert.Equal(70f, Hero.health);
        Assert.Equal(60f, Hero.energia);
        Assert.False(cure.activeSelf || energy.activeSelf);
        // The orbs appeared about 0.3 seconds earlier, so after this wait the far orb is just
        // under 15 seconds old and still active, and 0.2 seconds later it is past 15 and gone.
        Do("wait 14.6");
        Assert.True(far.activeSelf);
        Do("wait 0.2");
        Assert.False(far.activeSelf);
        Assert.True(Shown("OrbeEnergiaVanish(Clone)"));
        // Only one cure vanish effect may exist, so the collected cure orb must not leave a second
        // one.
        Assert.Single(Engine.Live(), g => g.name == "OrbeCuraVanish(Clone)");
    }

    [Fact]
    public void ShamanFireballFliesAtThePlayerAndExplodesOnHim()
    {
        EnterGameplay();
        Do("move Player 10 0 -10");
        Spawn(0, 3, 10, -13);
        Do("wait 1.5");
        // The fireball thrown by the shaman three units away lands within 1.5 seconds and takes 20
        // health.
        Assert.Equal(80f, Hero.health);
        Assert.Single(Engine.Live(), g => g.name == "FireballExplosion(Clone)");
        Assert.False(Shown("ShamanFireball(Clone)"));
    }

    [Fact]
    public void EnemyFireballExplodesOnGroundAndWalls()
    {
        EnterGameplay();
        var prefab = Prefab(0, 3).GetComponent<FireBallEnemy>().Fireball.gameObject;
        // One fireball starts 0.2 units above the ground and one at the far wall, so both explode
        // without any player nearby.
        GameObject low = At(prefab, -10, 0.2f, -10), wall = At(prefab, 0, 1.5f, 29.4f);
        Do("wait 0.1");
        Assert.False(low.activeSelf);
        Assert.False(wall.activeSelf);
        Assert.Equal(2, Engine.Live().Count(g => g.name == "FireballExplosion(Clone)"));
    }

    [Fact]
    public void FireHeadFusesWithinFourUnitsAndItsBlastHurtsOnlyUpClose()
    {
        EnterGameplay();
        Do("move Player 10 0 -10");
        // The player stands at (10, -10): the fuse head is 3.9 units away, inside the four unit
        // range, the close head is 2 units away and the idle head 6 units away, beyond it.
        GameObject fuse = Spawn(1, 0, 10, -13.9f), close = Spawn(1, 0, 12, -10), idle = Spawn(1, 0, 4, -10);
        Do("wait 0.3");
        Assert.True(Child(fuse, "Carregar") && Child(close, "AreaDeExplosao"));
        Do("wait 1");
        // Only the close head's blast has landed after 1.3 seconds, costing 25 health.
        Assert.Equal(75f, Hero.health);
        Assert.False(close.activeSelf);
        Assert.True(fuse.activeSelf);
        Do("wait 0.8");
        Assert.False(fuse.activeSelf);
        // The fuse head's blast goes off 3.9 units from the player and leaves health at 75, so the
        // blast hurts only up close.
        Assert.Equal(75f, Hero.health);
        // The explosion is placed at the head's x and z on the ground.
        Assert.Contains(Engine.Live(), g => g.name == "FireballExplosion(Clone)" && g.transform.position == new Vector3(10, 0, fuse.transform.position.z));
        Assert.True(idle.activeSelf && !Child(idle, "Carregar"));
    }

    [Fact]
    public void GolemFistHurtsOnceBetweenCollOnAndCollOffAndGreenShamanShowsFireWhileCasting()
    {
        EnterGameplay();
        Do("move Player 10 0 -10");
        // The golem stands 1.5 units from the player so its fist can reach him; the green shaman
        // is only watched for its cast effect.
        GameObject golem = Spawn(2, 0, 10, -11.5f), green = Spawn(2, 1, 16, -10);
        var fist = golem.GetComponentInChildren<SetCollider>().Col_Golem;
        Do("wait 0.45");
        Assert.True(Child(golem, "Trail1") && Child(golem, "Trail2"));
        Assert.False(fist.enabled || Child(green, "FireTrail"));
        Do("wait 0.25");
        // At 0.7 seconds the fist collider is on and has hit once, taking 25 health.
        Assert.True(fist.enabled && Child(green, "FireTrail"));
        Assert.Equal(75f, Hero.health);
        Do("wait 0.5");
        Assert.False(fist.enabled);
        // The fist stayed on for part of the next 0.5 seconds yet health is unchanged, so it hurts
        // once per swing.
        Assert.Equal(75f, Hero.health);
        Do("wait 0.5");
        Assert.False(Child(green, "FireTrail"));
        Do("wait 1");
        Assert.False(Child(golem, "Trail1"));
    }

    [Fact]
    public void ShopFromTheUpgradeZoneBuysAFireballLevelAndSwitchesTabs()
    {
        // Slot 3 starts at 1, exactly the cost of the first fireball level.
        EnterGameplay((3, 1));
        Do("move Player -6 0 0", "wait 0.1", "click UpButton", "wait 0.1");
        Assert.Equal("FireBall (5)", Text("BasicInfo"));
        Assert.Equal("1", Text("BasicCost"));
        Do("click BuyFireballButton");
        Assert.Equal(1, Saves[16]);
        Assert.Equal(10, ZPlayerPrefs.GetInt("FireballUp"));
        Assert.Equal("FireBall (10)", Text("BasicInfo"));
        Assert.Equal("2", Text("BasicCost"));
        // The bar shows one of five levels: 1 / 5 = 0.2.
        Assert.Equal(0.2f, Find<Image>("BasicBar").fillAmount, 3);
        Do("click DefenseTab");
        Assert.True(Shown("DefenseMagic") && !Shown("BasicMagic"));
        Assert.Equal(Color.yellow, Find<Image>("DefenseTab").color);
        // Leaving the upgrade zone hides the shop button again.
        Do("move Player 0 0 -8", "wait 0.1");
        Assert.False(Shown("UpButton"));
    }

    [Fact]
    public void MagicUpgradesClimbFiveLevelsToMaxAndRefuseASixth()
    {
        EnterGameplay((3, 10));
        Do("move Player -6 0 0", "wait 0.1", "click UpButton", "wait 0.1");
        // Buying the first level of each of the three magics costs 1 apiece, so 10 - 3 = 7 points
        // remain, shown with two digits.
        Do("click BuyFireballButton", "click DefenseTab", "wait 0.1", "click BuyTeleportButton", "click UltimateTab", "wait 0.1", "click BuyCircleButton");
        Assert.Equal(("07", 7), (Text("SkillPointValue"), ZPlayerPrefs.GetInt("SkillPoint")));
        Saves[3] = 1;
        // With one point left the second fireball level, costing 2, is refused and nothing
        // changes.
        Do("click BasicTab", "click BuyFireballButton");
        Assert.Equal((1, "2", 1), (Saves[16], Text("BasicCost"), Saves[3]));
        Saves[3] = 100;
        // Each pair is the cost shown after a purchase and the new fireball value; levels two to
        // five cost 2, 3, 5 and 7, so the climb spends 17 points.
        foreach (var (cost, value) in new[] { ("3", 15), ("5", 20), ("7", 25), ("MAX", 30) })
        {
            Do("click BuyFireballButton");
            Assert.Equal(cost, Text("BasicCost"));
            Assert.Equal($"FireBall ({value})", Text("BasicInfo"));
        }
        Do("click BuyFireballButton", "click DefenseTab");
        // The sixth click is refused at level 5, so 100 - 17 = 83 points remain and slot 6 holds
        // the value 30.
        Assert.Equal((5, 30, 83), (Saves[16], Saves[6], Saves[3]));
        for (int i = 0; i < 5; i++) Do("click BuyTeleportButton");
        Do("click UltimateTab");
        for (int i = 0; i < 5; i++) Do("click BuyCircleButton");
        // Teleport and circle each climb from level 1 to 5 for another 17 points, with their fifth
        // click refused: 83 - 34 = 49.
        Assert.Equal((5, 10, 5, 25, 49), (Saves[18], Saves[8], Saves[17], Saves[7], Saves[3]));
        Assert.Equal("MAX", Text("UltimateCost"));
        Assert.Equal("Circle Of Fire (25)", Text("UltimateInfo"));
    }

    [Fact]
    public void BoughtHealthEnergyAndDamageLevelsAreKept()
    {
        EnterGameplay((4, 1999));
        Do("move Player -6 0 0", "wait 0.1", "click UpButton", "wait 0.1");
        // The diamond orb dropped under the player adds one, so the shop starts with 1999 + 1 =
        // 2000 diamonds.
        Orb(2, -6, 0);
        Do("wait 0.1");
        Do("click BuyHealthButton", "click BuyEnergyButton", "click BuyDamageButton");
        Assert.Equal((1, 1, 1), (ZPlayerPrefs.GetInt("UpHealth"), ZPlayerPrefs.GetInt("UpEnergy"), ZPlayerPrefs.GetInt("UpDamage")));
        Assert.Equal((140, 150, 15), (ZPlayerPrefs.GetInt("Max_Health"), ZPlayerPrefs.GetInt("Max_Energy"), ZPlayerPrefs.GetInt("Damage")));
        Assert.Equal((140, 150, 15), (Saves[0], Saves[1], Saves[2]));
        // The three first purchases spend 1100 of the 2000 diamonds, leaving 900.
        Assert.Equal((900, "900"), (ZPlayerPrefs.GetInt("Diamond"), Text("ShopDiamonds")));
        Do("click BuyDamageButton");
        // The second damage level costs 1100, more than the 900 held, so the purchase is refused
        // and the diamonds stay.
        Assert.Equal((1, "1100", 900), (ZPlayerPrefs.GetInt("UpDamage"), Text("DamageUpCost"), ZPlayerPrefs.GetInt("Diamond")));
        Saves[4] = 20000;
        for (int i = 0; i < 5; i++) Do("click BuyDamageButton");
        // Levels two to five spend 20000 - 8000 = 12000 diamonds and raise damage from 15 to 50;
        // the fifth click is refused at level 5.
        Assert.Equal((5, 50, 8000), (ZPlayerPrefs.GetInt("UpDamage"), ZPlayerPrefs.GetInt("Damage"), ZPlayerPrefs.GetInt("Diamond")));
    }

    [Fact]
    public void ExpZoneAddsFiftyOneOnEachEntryWhileBelowTheMax()
    {
        EnterGameplay();
        foreach (int exp in new[] { 51, 102, 102 })
        {
            // Moving out to (6, 0, 0) and back into the zone counts as one new entry each round.
            Do("move Player 6 0 0", "wait 0.1", "move Player 0 0 -8", "wait 0.1");
            // The third entry leaves the value at 102, because it is no longer below the max.
            Assert.Equal(exp, ZPlayerPrefs.GetInt("Current_Exp"));
        }
    }

    [Fact]
    public void PKeyPausesWithTheLoginHintAndFreezesTimeUntilPressedAgain()
    {
        EnterGameplay();
        int clock = GameManager.instance.CountClock;
        // The pause lasts three seconds of waiting, yet the clock must not advance while time
        // scale is zero.
        Do("key P", "wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PauseScreen") && Shown("LoginHint"));
        Assert.Equal(clock, GameManager.instance.CountClock);
        Do("key P", "wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("PauseScreen"));
        // After unpausing, the same three seconds add exactly three to the clock.
        Assert.Equal(clock + 3, GameManager.instance.CountClock);
    }

    [Fact]
    public void DisableClockStopsTheRunningClock()
    {
        EnterGameplay();
        Do("event GameManager DisableClock");
        int clock = GameManager.instance.CountClock;
        Do("wait 3");
        Assert.Equal(clock, GameManager.instance.CountClock);
    }

    [Fact]
    public void MusicCarriesIntoGameplayWhereTheAmbientSoundPlays()
    {
        Assert.True(Playing("StartMusic"));
        Do("click OfflineButton", "click PlayButton", "wait 0.4");
        Assert.True(AudioManager.instance != null);
        // The ambient grunt starts with gameplay while the menu music keeps playing across the
        // scene change.
        Assert.True(Playing("ZGrunido") && Playing("StartMusic"));
        Do("wait 0.5");
        Assert.False(Playing("ZGrunido"));
        // Raising StarSFX on the ambient object restarts the grunt after it has stopped.
        Do("event AmbientSFX StarSFX");
        Assert.True(Playing("ZGrunido"));
    }

    [Fact]
    public void ManagersStayUniqueWhenTheMenuReloadsAndUnknownSoundsWarn()
    {
        var audio = AudioManager.instance;
        // Going to the leaderboard and back reloads the menu, which would duplicate the managers
        // if each load created new ones.
        Do("click OfflineButton", "click LeaderboardButton", "click RankingButton", "wait 1");
        Assert.True(Shown("LoginWindow"));
        Assert.Same(audio, Object.FindObjectsOfType<AudioManager>().Single());
        Assert.Single(Object.FindObjectsOfType<AdvertisementUnity>());
        Assert.Single(Object.FindObjectsOfType<MonetizationUnity>());
        Assert.True(Playing("StartMusic"));
        audio.StopMusic("StartMusic");
        // Playing a sound that does not exist logs a warning instead of throwing.
        audio.PlaySFX("Nope");
        Assert.False(Playing("StartMusic"));
        Assert.True(Logged("Sound: Nope not found!"));
    }

    [Fact]
    public void AdsStartInitializedAndTheBannerHidesWhenPlayLoads()
    {
        Assert.True(Advertisement.isInitialized);
        // The exact count of two matching log lines is checked, so an extra or missing
        // initialization since boot fails the test.
        Assert.Equal(2, Engine.Logs.Count(l => l == "Ads initialized: YOUR_GAME_ID (test mode)"));
        Do("event Ads ShowBanner");
        Assert.True(Advertisement.Banner.showing);
        Assert.True(Logged("Banner shown: banner"));
        Do("click OfflineButton", "click PlayButton");
        Assert.False(Advertisement.Banner.showing);
    }

    [Fact]
    public void MonetizationShowsEachPlacementAndTheRewardedOneAfterItsDelay()
    {
        // The rewarded video asks for a 0.5 second delay; after 0.4 seconds only the other two
        // placements have shown.
        Do("event Ads ShowAdVideo", "event Ads ShowAdDisplay", "event Ads ShowRewardedVideo 0.5", "wait 0.4");
        Assert.True(Logged("Ad shown: video") && Logged("Ad shown: Image"));
        Assert.False(Logged("Ad shown: rewardedVideo"));
        Do("wait 0.2");
        Assert.True(Logged("Ad shown: rewardedVideo"));
    }

    [Fact]
    public void WeaponsSaveShowsOnlyTheChosenWeapon()
    {
        // The weapon choice is saved before play starts, so the player spawns with weapon 2 and
        // without weapon 1.
        ZPlayerPrefs.SetInt("Weapons", 2);
        EnterGameplay();
        Assert.False(Shown("Weapon1"));
        Assert.True(Shown("Weapon2"));
    }

    [Fact]
    public void OldControllerWalksCastsTakesPowerOrbAndIsHitByGruntWeapon()
    {
        EnterGameplay();
        var old = Find<PlayerController>("OldPlayer");
        Vector3 start = old.transform.position;
        Do("hold Vertical 1", "wait 0.5", "hold Vertical 0");
        // Half a second of full vertical input moves the old controller about 1.7 to 1.76 units,
        // roughly 3.5 units per second.
        Assert.InRange((old.transform.position - start).magnitude, 1.7f, 1.76f);
        Do("mouse 0", "wait 0.3");
        // One cast costs 1 power: 100 - 1 = 99.
        Assert.Equal(99f, (float)Engine.Read(old, "_power"));
        Assert.True(Shown("OldSpell(Clone)"));
        Do("move OldPlayer 40 0 5.5", "wait 0.1");
        // The power orb refills power back to 100 and disappears.
        Assert.Equal(100f, (float)Engine.Read(old, "_power"));
        Assert.False(Shown("PowerOrb"));
        Do("move OldPlayer 46 0 0.5", "wait 0.1");
        Assert.Equal(80f, old.player.health);
        // The grunt weapon takes 20 health, and the life bar shows 80 / 100 = 0.8.
        Assert.Equal(0.8f, Find<Image>("OldLifeBar").fillAmount, 3);
    }

    [Fact]
    public void OldControllerKeepsOrbsAtFullIgnoresHitsFor1Point5SecondsAndAlertsOnLowLife()
    {
        EnterGameplay();
        var old = Find<PlayerController>("OldPlayer");
        // At full health the life orb stays in place and the message reads "Full".
        Do("move OldPlayer 40 0 -5.5", "wait 0.1");
        Assert.True(Shown("LifeOrb"));
        Assert.Equal("Full", Text("OldLifeMessage"));
        // Stepping off to (34, 0, 0) right after the first hit must not bring a second loss within
        // the 1.5 second window.
        Do("move OldPlayer 46 0 0.5", "wait 0.1", "move OldPlayer 34 0 0", "wait 0.1");
        Assert.Equal(80f, old.player.health);
        // Each round waits 1.5 seconds before the next contact, so the hit counts; every round
        // takes 25 health, 80 to 55 and then to 30.
        Do("wait 1.5", "move OldPlayer 40 0 0", "wait 0.1", "move OldPlayer 34 0 0", "wait 0.1");
        Assert.Equal(55f, old.player.health);
        Assert.True(Logged("KnockBack"));
        Do("wait 1.5", "move OldPlayer 40 0 0", "wait 0.1", "move OldPlayer 34 0 0", "wait 0.1");
        Assert.Equal(30f, old.player.health);
        // At 30 health the message changes to "Ending", and a second later the heartbeat animation
        // shows.
        Assert.Equal("Ending", Text("OldLifeMessage"));
        Do("wait 1");
        Assert.True(Shown("OldAnimHeartbeat"));
        Do("move OldPlayer 40 0 -5.5", "wait 0.1");
        // With health low the life orb is now taken, adding 20: 30 + 20 = 50.
        Assert.Equal(50f, old.player.health);
        Assert.False(Shown("LifeOrb"));
    }

    [Fact]
    public void BossLevelFillsTheBarThenTheCircleOfFireHitsTheTotemFacingThePlayer()
    {
        Boss();
        Assert.True(Logged("Bar Full"));
        Assert.True(Find<Image>("HpBossBar").fillAmount > 0.99f);
        var boss = Find<BossZombie>("BossTotem2");
        // The totem's forward vector must match the direction (-4, 1, -12) within 0.01, so it
        // faces the player.
        Assert.True((new Vector3(-4, 1, -12).normalized - boss.transform.forward).magnitude < 0.01f);
        Assert.True(Find<BoxCollider>("BossWall").enabled && Find<Animator>("BossWall").GetBool("Ativar"));
        // Pressing E while standing at (4, 1, 4) casts the circle of fire at the second totem.
        Do("move Player 4 1 4", "key E", "wait 0.4");
        Assert.Equal(112f, boss.enemy.health);
        Assert.Equal(236f, HpBoss.Hp);
        // The boss bar shows 236 / 250 = 0.944.
        Assert.Equal(0.944f, Find<Image>("HpBossBar").fillAmount, 3);
        Assert.Equal("Hit", boss.render.material.mainTexture.name);
        // While hit, the totem shows the Hit texture and turns its own collider off, while the
        // TransforPos linked to it turns its collider on.
        Assert.False(boss.GetComponent<BoxCollider>().enabled);
        Assert.True(Object.FindObjectsOfType<TransforPos>().Single(t => t._totem == boss)._coll.enabled);
    }

    [Fact]
    public void BossTakesOneHitPerDamageOnAndSpawnsZombiesOnlyAt150OrLess()
    {
        Boss();
        BossZombie strong = Find<BossZombie>("BossTotem1"), weak = Find<BossZombie>("BossTotem2");
        strong.enemy.health = 200;
        // Each circle is placed at one totem, so both totems are hit at once.
        GameObject a = Circle(-4, 12), b = Circle(4, 12);
        Do("wait 0.1");
        // Each circle hit takes 13: 200 - 13 = 187 for the strong totem, 112 for the weak one.
        Assert.Equal((187f, 112f), (strong.enemy.health, weak.enemy.health));
        Do("wait 0.25");
        // No second hit arrives within the next 0.25 seconds; by 0.55 seconds a new damage window
        // has taken another 13, leaving 99.
        Assert.Equal(112f, weak.enemy.health);
        Do("wait 0.2");
        Assert.Equal(99f, weak.enemy.health);
        Object.Destroy(a);
        Object.Destroy(b);
        Do("wait 10");
        // After ten seconds the weak totem, now at 99 and so at or below 150, has opened one
        // portal and brought zombies.
        Assert.Single(Engine.Live(), g => g.name == "Portal(Clone)");
        Assert.Contains(Engine.Live(), g => g.name.StartsWith("Zombie") && g.name.EndsWith("(Clone)"));
        // One attack chain: the first hit cancels the first attack that Start set up.
        var attacks = new System.Collections.Generic.List<float>();
        // Steps frame by frame until 45 seconds of game time, recording each moment the weak
        // totem's Attack animation starts.
        for (bool was = false; Time.time < 45; Engine.Frame())
        {
            bool now = weak.GetComponent<Animator>().IsPlaying("Attack");
            if (now && !was) attacks.Add(Time.time);
            was = now;
        }
        // Every two consecutive attack starts must be at least five seconds apart.
        Assert.All(attacks.Zip(attacks.Skip(1)), p => Assert.True(p.Second - p.First >= 5));
    }

    [Fact]
    public void KilledBossRewardsScoreAndExperience()
    {
        Boss();
        var boss = Find<BossZombie>("BossTotem2");
        // With 10 health left, one circle hit of 13 kills the totem.
        boss.enemy.health = 10;
        Circle(4, 12);
        Do("wait 0.1");
        // The destroyed component compares equal to null through Unity's object equality.
        Assert.True(boss == null);
        Assert.True(Shown("BossDeath(Clone)"));
        // The kill adds 500 points and raises the level to 2.
        Assert.Equal("500", Text("TxtValuePontos"));
        Assert.Equal("2", Text("LevelText"));
    }

    [Fact]
    public void WheelArrowKeysSpinItAndSetTheClampedMotionAmount()
    {
        EnterGameplay();
        var material = Find<Renderer>("Wheel").material;
        Do("hold UpArrow 1", "wait 0.2");
        // After 0.2 seconds of up arrow the amount is 0.1, so it grows by 0.5 per second.
        Assert.Equal(0.1f, material.GetFloat("_MotionAmount"), 3);
        Do("wait 1");
        // After 1.2 seconds it would reach 0.6, but it is clamped at 0.25.
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));
        Do("hold UpArrow 0", "hold DownArrow 1", "wait 2");
        // Two seconds of down arrow take it down to the lower clamp of -0.25.
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
    }

    [Fact]
    public void MaterialFactoryMakesOneNamedMaterialPerShaderUntilDisposed()
    {
        // The shader has to be registered as known before the factory can find it.
        Shader.known.Add("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        factory.Dispose();
        // Disposing destroys the cached material, so the next Get builds a new one.
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void MaterialFactoryRefusesAnUnknownShader()
    {
        var error = Assert.Throws<System.ArgumentException>(() => new MaterialFactory().Get("Hidden/Missing"));
        // An unknown shader name fails with an ArgumentException carrying the name.
        Assert.Equal("Shader not found (Hidden/Missing)", error.Message);
    }

    [Fact]
    public void QuitButtonEndsTheCommandFileWithOneQuit()
    {
        string file = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllLines(file, new[] { "click OfflineButton", "click QuitButton", "click PlayButton" });
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        // Console output is redirected to capture the echoed commands, and the finally block
        // restores it and deletes the command file even if Main throws.
        try { Program.Main(new[] { file }); }
        finally { System.Console.SetOut(console); System.IO.File.Delete(file); }
        Assert.Single(Engine.Logs, "Application.Quit");
        // The command after QuitButton is never echoed, so running stops at the quit.
        Assert.DoesNotContain("> click PlayButton", output.ToString());
    }

    [Fact]
    public void ShowTellsWhichSoundsPlayTheMaterialValuesAndTheCursor()
    {
        EnterGameplay();
        // Escape is pressed after the wheel spins for a second, so the cursor state and the
        // clamped 0.25 motion amount both show in the descriptions.
        Do("hold UpArrow 1", "wait 1", "key Escape");
        string sounds = Program.Describe("AudioManager");
        Assert.Contains("AudioSource: clip=StartMusic, playing", sounds);
        Assert.Contains("AudioSource: clip=GameOver, silent", sounds);
        Assert.Contains("Renderer: texture=Wheel, _MotionAmount=0.25", Program.Describe("Wheel"));
        Assert.Contains("cursor shown, lock confined", Program.Screen());
    }
}
