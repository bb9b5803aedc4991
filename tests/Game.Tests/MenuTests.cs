/*
 * Drives the Menu scene through text commands and checks start-up defaults, offline and online
 * entry, register, login, recovery, nickname, unlink, cloud data, ads and the menu panels, then
 * their error paths. Saved values travel through ZPlayerPrefs keys and GameManager.VarSaves slots,
 * and online steps go through the PlayFab client API, whose user data and statistics the tests
 * read back. Register, LogIn and Online chain the usual account steps with fixed waits, and
 * Restart quits and boots again on the same saved prefs, so tests can check what survives a new
 * start. Ads are counted from the engine's log lines.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Menu scene: what it offers, then the rules and error paths behind it.</summary>
public class MenuTests : World
{
    static GameManager Gm => GameManager.instance;

    /// <summary>
    /// Finds the first live object with that name, so a name used twice resolves to whichever comes
    /// first.
    /// </summary>
    static GameObject Go(string name) => Engine.Live().First(g => g.name == name);

    /// <summary>
    /// activeInHierarchy also reads false when a parent panel is hidden, so this checks what is
    /// actually on screen.
    /// </summary>
    static bool Shown(string name) => Go(name).activeInHierarchy;

    static string Txt(string name) => Go(name).GetComponent<Text>().text;

    static string Field(string name) => Go(name).GetComponent<InputField>().text;

    static string Label => Txt("ProgressLabel");

    /// <summary>
    /// Counts only the image ad; the gameplay video ad logs a different line.
    /// </summary>
    static int Ads => Engine.Logs.Count(l => l == "Ad shown: Image");

    static void Register(string email, string user = "ann", string password = "secret1") =>
        Do("click RegisterOpenButton", "type RegUsername " + user, "type RegEmail " + email, "type RegPassword " + password, "click RegisterButton", "wait 1.1");

    static void LogIn(string email, string password = "secret1") =>
        Do("type LogEmail " + email, "type LogPassword " + password, "click LoginOrangeButton", "wait 1.1");

    /// <summary>Registered, logged in, nickname set: the main menu, online.</summary>
    static void Online(string nick = "Ann")
    {
        Register("ann@x.com");
        LogIn("ann@x.com");
        Do("type Displayname " + nick, "click ConfirmDisplayNameButton", "wait 0.6");
    }

    /// <summary>Quits (prefs saved) and starts the game again on the same saved data.</summary>
    static void Restart()
    {
        Application.Quit();
        Program.Boot();
    }

    // ---- what the scene offers ----

    [Fact]
    public void StartUpWritesDefaultsLoadsThemTicksClockPlaysMusicAndInitsAds()
    {
        Do("wait 2.5");
        // Defaults for slots 0-10: maximum health 100, maximum energy 100, damage 10, skill points
        // 0, diamonds 0, level 1, then 5, 3 and 2, experience 0 and threshold 100.
        Assert.Equal(new[] { 100, 100, 10, 0, 0, 1, 5, 3, 2, 0, 100 }, Gm.VarSaves.Take(11));
        Assert.Equal((2, 3), (Gm.VarSaves[15], Gm.VarSaves[21]));
        Assert.Equal(100, ZPlayerPrefs.GetInt("Max_Exp"));
        Assert.Equal(new[] { 9, 10, 11, 13, 12, 15, 16, 14 }, Gm.CountLayer);
        // 2.5 s of waiting counts 2 on the clock, so only whole seconds are counted.
        Assert.Equal(2, Gm.CountClock);
        Assert.True(AudioManager.instance.music.First(s => s.name == "StartMusic").source.isPlaying);
        Assert.Equal(2, Engine.Logs.Count(l => l.StartsWith("Ads initialized")));
    }

    [Fact]
    public void OfflineOpensMenuAndCountsStartsWithoutAdTheFirstTime()
    {
        Do("click OfflineButton");
        Assert.True(Shown("MenuLog"));
        Assert.False(Shown("LoginWindow"));
        // The first offline start sets the start counter to 1 and shows no ad.
        Assert.Equal(1, Gm.VarSaves[22]);
        Assert.Equal(1, ZPlayerPrefs.GetInt("video"));
        Assert.Equal(0, Ads);
    }

    [Fact]
    public void RegisterCreatesAccountAndReturnsToLoginWithFirstLoginZero()
    {
        // Set to 1 first so the test can see registering put it back to 0.
        Gm.VarSaves[25] = 1;
        Register("ann@x.com");
        Assert.True(Shown("LoginPanel"));
        Assert.False(Shown("RegisterPanel") || Shown("Progress"));
        Assert.Equal("Register successfully, log in to play!", Label);
        // The default 9 tells a missing key apart from a stored 0.
        Assert.Equal(0, ZPlayerPrefs.GetInt("FirstLogin", 9));
        Assert.Equal(0, Gm.VarSaves[25]);
    }

    [Fact]
    public void FirstLogInSavesCredentialsGoesOnlineAndAsksForNickname()
    {
        Register("ann@x.com");
        LogIn("ann@x.com");
        Assert.True(Gm.isOnline);
        // The credentials are kept in the "Login" and "Senha" keys for the automatic login on the
        // next start.
        Assert.Equal(("ann@x.com", "secret1"), (ZPlayerPrefs.GetString("Login"), ZPlayerPrefs.GetString("Senha")));
        Assert.True(Shown("NickNamePanel"));
        Assert.False(Shown("LoginPanel") || Shown("MenuLog"));
    }

    [Fact]
    public void NicknameIsSetAndSavedAndOpensMainMenu()
    {
        Online("Annie");
        Assert.True(Shown("MenuLog"));
        Assert.False(Shown("LoginWindow"));
        // Setting a nickname marks the account as saved and the first login as done.
        Assert.Equal((1, 1), (ZPlayerPrefs.GetInt("Save"), ZPlayerPrefs.GetInt("FirstLogin")));
        Assert.Equal("Annie", Gm.Nickname);
    }

    [Fact]
    public void SavedAccountLogsInAtStartAndFillsProfile()
    {
        Online();
        Restart();
        Do("wait 1.1");
        Assert.True(Gm.isOnline);
        Assert.True(Shown("MenuLog"));
        Assert.Equal("ann@x.com", Field("LogEmail"));
        // The saved password is also copied into the profile's change-password field.
        Assert.Equal("secret1", Field("ChangePassword"));
    }

    [Fact]
    public void RecoverySendsEmailAndReturnsToLogin()
    {
        Register("ann@x.com");
        Do("click RecoveryOpenButton");
        Assert.True(Shown("RecoveryPanel"));
        Do("type RecoveryEmail ann@x.com", "click RecoveryButton", "wait 1.1");
        Assert.Equal("Email successfully sent!", Label);
        Assert.True(Shown("LoginPanel"));
        Assert.False(Shown("RecoveryPanel"));
        Assert.True(Logged("recovery email sent to ann@x.com"));
    }

    [Fact]
    public void UnlinkGoesOfflineClearsSavedLoginAndShowsLoginWindow()
    {
        Online();
        Do("click ProfileButton");
        Assert.True(Shown("ProfileInfo"));
        Assert.False(Shown("MessageInfo"));
        Do("click UnlinkButton");
        Assert.False(Gm.isOnline);
        // The defaults 9 and "x" show that both keys still exist, holding 0 and "".
        Assert.Equal((0, ""), (ZPlayerPrefs.GetInt("Save", 9), ZPlayerPrefs.GetString("Login", "x")));
        Assert.Equal("", Field("LogEmail"));
        Assert.True(Shown("LoginPanel"));
        Assert.False(Shown("Profile"));
    }

    [Fact]
    public void CloudSaveWritesMissingKeysAndLoadsStoredOnes()
    {
        Register("ann@x.com");
        LogIn("ann@x.com");
        System.Collections.Generic.Dictionary<string, UserDataRecord> data = null;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => data = r.Data, null);
        // The first login writes 11 keys to the cloud, starting from the default values.
        Assert.Equal(11, data.Count);
        Assert.Equal("100", data["Max_Health"].Value);
        Find<PlayDataSave>("LoginPlayFab").SetUserData("Diamond", "42");
        // Boots again without quitting; the log-in must then load the stored 42 over the local
        // value.
        Program.Boot();
        LogIn("ann@x.com");
        Assert.Equal(42, Gm.VarSaves[4]);
        Assert.Equal(42, ZPlayerPrefs.GetInt("Diamond"));
    }

    [Fact]
    public void LogInSavesRankingStatisticAndLeaderboardListsIt()
    {
        Gm.VarSaves[19] = 250;
        Online();
        // Slot 19's best score is pushed to the server statistic at login.
        Assert.Equal(250, Stat("Ranking"));
        Assert.Equal(250, ZPlayerPrefs.GetInt("Ranking"));
        Do("click LeaderboardButton", "click LeaderboardRefreshButton");
        // The leaderboard logs each entry as score then name.
        Assert.True(Logged("250 Ann"));
    }

    [Fact]
    public void RememberMeToggleIsKeptAndShownAgain()
    {
        Online();
        var toggle = Go("RememberMe").GetComponent<Toggle>();
        Assert.False(toggle.isOn);
        Do("toggle RememberMe");
        // Toggling on reaches the auth service at once, and the choice is shown again after a
        // restart.
        Assert.True(PlayFabAuthService.Instance.RememberMe);
        Restart();
        Do("wait 1.1");
        Assert.True(Go("RememberMe").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void MenuPanelsOpenAndCloseAndQuit()
    {
        Do("click OfflineButton", "click OptionsButton");
        Assert.True(Shown("Options"));
        // Opening Options disables the menu canvas, and closing it enables it again.
        Assert.False(Go("MenuCanvas").GetComponent<Canvas>().enabled);
        Do("click OptionsCloseButton", "click ProfileButton");
        Assert.True(Go("MenuCanvas").GetComponent<Canvas>().enabled);
        Assert.True(Shown("MessageInfo"));
        Assert.False(Shown("ProfileInfo") || Shown("MenuLog"));
        Do("click ProfileCloseButton", "click LeaderboardButton");
        Assert.True(Shown("Leaderboard"));
        Assert.False(Shown("MenuLog"));
        Do("click LeaderboardCloseButton", "click CreditsMenuButton");
        Assert.True(Shown("MenuLog") && Shown("Credits"));
        Assert.False(Shown("Leaderboard") || Shown("Logo"));
        Do("click CreditsReturnButton", "wait 0.9");
        // 0.9 s after returning from the credits the logo is shown again while the credits are
        // still up; 0.2 s later they are gone.
        Assert.True(Shown("Logo") && Shown("Credits"));
        Do("wait 0.2", "click QuitButton", "event MenuManager QuitGame");
        Assert.False(Shown("Credits"));
        // Both the Quit button and the QuitGame event each call Application.Quit once.
        Assert.Equal(2, Engine.Logs.Count(l => l == "Application.Quit"));
    }

    [Fact]
    public void OptionsSetQualitySensitivityAndCredits()
    {
        Do("click OfflineButton", "click OptionsButton", "wait 0.1");
        // The saved default quality slot of 3 corresponds to level 2: the level is the button
        // number minus one.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Do("click Quality1");
        Assert.Equal((0, 1), (QualitySettings.GetQualityLevel(), Gm.VarSaves[21]));
        // Only the chosen button is yellow, the other three go white.
        Assert.Equal(new[] { Color.yellow, Color.white, Color.white, Color.white }, Enumerable.Range(1, 4).Select(i => Go("Quality" + i).GetComponent<Image>().color));
        Do("slide SensX 3.8");
        // 3.8 becomes 3 rather than 4, so the slider value is truncated, and it reaches the
        // camera's sensitivity directly.
        Assert.Equal(3, Gm.VarSaves[15]);
        Assert.Equal("3", Txt("SensXValue"));
        Assert.Equal(3f, (float)Engine.Read(Find<PlayerLook>("Main Camera"), "mouseSensitivity"));
        Do("click CreditsButton");
        Assert.True(Shown("OptionsCredits"));
        Do("click CreditsCloseButton");
        Assert.False(Shown("OptionsCredits"));
    }

    [Fact]
    public void PlayLoadsGameplayBehindLoadingScreenWithBannerHidden()
    {
        Do("click OfflineButton", "click PlayButton");
        Assert.True(Shown("LoadingScreen"));
        Assert.False(Shown("MenuLog"));
        Assert.True(Logged("Banner hidden"));
        Do("wait 1");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuTextsShowSavedValues()
    {
        foreach (var (key, value) in new[] { ("Max_Health", 120), ("Max_Energy", 90), ("Damage", 15), ("SkillPoint", 7), ("Diamond", 42),
            ("Levels", 3), ("Current_Exp", 30), ("Max_Exp", 200), ("Ranking", 1500) }) ZPlayerPrefs.SetInt(key, value);
        Restart();
        // The skill points are shown with two digits: 7 as "07".
        Assert.Equal(new[] { "1500", "42", "07" }, new[] { "RankingValue", "DiamondValue", "SkillPointValue" }.Select(Txt));
        Online();
        Do("click ProfileButton", "wait 0.1");
        // Experience is shown as current over threshold: 30/200.
        Assert.Equal(new[] { "120", "90", "15", "3", "30/200" }, new[] { "HealthValue", "EnergyValue", "DamageValue", "LevelValue", "ExpValue" }.Select(Txt));
    }

    // ---- rules and error paths ----

    [Fact]
    public void StoredValuesSurviveRestartAndEmptyLoginKeysStayUnwritten()
    {
        ZPlayerPrefs.SetInt("Max_Health", 150);
        Restart();
        Assert.Equal(150, Gm.VarSaves[0]);
        // A stored key wins over its default while untouched slots still get theirs.
        Assert.Equal(2, Gm.VarSaves[8]);
        Assert.False(ZPlayerPrefs.HasKey("Save") || ZPlayerPrefs.HasKey("Login"));
    }

    [Fact]
    public void DisplayAdOnlyFromSecondOfflineStartAndOncePerSession()
    {
        Do("click OfflineButton");
        Restart();
        Do("click OfflineButton");
        Assert.Equal(1, Ads);
        Do("click LeaderboardButton", "click RankingButton", "wait 1", "click OfflineButton");
        // Once shown, the ad does not show again in the same session even after another offline
        // start.
        Assert.Equal(1, Ads);
        // Every offline start adds one to the "video" count: 1, 2 and 3 here.
        Assert.Equal(3, ZPlayerPrefs.GetInt("video"));
    }

    [Fact]
    public void RegisterErrorsAreShown()
    {
        // Each call changes one field to fail a check: no "@", a 3-letter password, a 2-letter
        // username, then an email already in use.
        Register("ann.x.com");
        Assert.Equal("Invalid Email", Label);
        Register("ann@x.com", password: "abc");
        Assert.Equal("Invalid Password", Label);
        Register("ann@x.com", user: "an");
        Assert.Equal("Invalid Username", Label);
        Register("ann@x.com");
        Register("ann@x.com", user: "bob");
        Assert.Equal("Email Not Available, check your data", Label);
    }

    [Fact]
    public void LogInErrorsAreShownAndStayOffline()
    {
        Register("ann@x.com");
        LogIn("ann@x.com", "wrong12");
        Assert.Equal("Invalid Email or Password", Label);
        LogIn("bob@x.com");
        // An unknown email shows the service's error name rather than the invalid-credentials
        // message.
        Assert.Equal("AccountNotFound", Label);
        Assert.False(Gm.isOnline);
        Assert.True(Shown("LoginPanel"));
    }

    [Fact]
    public void LogInAfterNicknameOpensMainMenuWithAccountInfoAndOneAdPerSession()
    {
        Online();
        Do("click ProfileButton", "click UnlinkButton");
        LogIn("ann@x.com");
        Assert.True(Shown("MenuLog"));
        Assert.False(Shown("NickNamePanel"));
        Assert.Equal(1, Ads);
        Assert.Equal("Ann", Gm.Nickname);
        // The account ID read at login has 16 characters.
        Assert.Equal(16, Gm.ID.Length);
        Do("click ProfileButton", "click UnlinkButton");
        LogIn("ann@x.com");
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void RecoveryErrorsAreShown()
    {
        Register("ann@x.com");
        Do("click RecoveryOpenButton", "type RecoveryEmail ann.x.com", "click RecoveryButton");
        Assert.Equal("Invalid Email", Label);
        Do("type RecoveryEmail bob@x.com", "click RecoveryButton");
        Assert.Equal("AccountNotFound", Label);
        Do("click RecoveryCloseButton");
        Assert.True(Shown("LoginPanel"));
        Assert.Equal("", Label);
    }

    [Fact]
    public void ShortNicknameIsRefusedAndMessageClearedAfterTwoSeconds()
    {
        Online();
        Do("click ProfileButton", "type ChangeUsername Al", "click ChangeNameButton");
        // "Al" has two letters and is refused, and the old nickname stays.
        Assert.Equal("Invalid nickname!", Txt("ChangeInfo"));
        Assert.Equal("Ann", Gm.Nickname);
        Do("wait 2.1");
        // The message clears itself after about two seconds.
        Assert.Equal("", Txt("ChangeInfo"));
        Do("type ChangeUsername Bea", "click ChangeNameButton");
        Assert.Equal("Successfully modified nickname!", Txt("ChangeInfo"));
        Assert.Equal("Bea", Gm.Nickname);
        Do("wait 0.6", "click UnlinkButton");
        LogIn("ann@x.com");
        Do("click ProfileButton", "type ChangeUsername Cid", "click ChangeNameButton");
        Assert.Equal("Cid", Gm.Nickname); // logged in by hand: the typed name, not the nickname panel's
    }

    [Fact]
    public void DiamondSaveAddsTenAndLoadShowsIt()
    {
        Online();
        Do("click LeaderboardButton", "click SaveDiamondButton", "click SaveDiamondButton");
        // Each click adds 10 diamonds, both locally and in the server statistic.
        Assert.Equal(20, ZPlayerPrefs.GetInt("Diamond"));
        Assert.Equal(20, Stat("Diamond"));
        Do("click LoadDiamondButton");
        Assert.Equal("20", Txt("DiamondValue"));
    }

    [Fact]
    public void BossButtonShowsLoadingAfterHalfSecondAndLoadsLevel1()
    {
        Do("click OfflineButton", "click BossButton", "wait 0.4");
        Assert.False(Shown("LoadingScreen"));
        Do("wait 0.2");
        // The loading screen appears between 0.4 and 0.6 s after the click, in line with the
        // test's half-second delay.
        Assert.True(Shown("LoadingScreen"));
        Do("wait 1");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
