/*
 * Drives the PlayFab account screens: registration, email login, password recovery, display-name
 * setup and unlinking. Each sends a PlayFabClientAPI request; its success callback plays a
 * ProgressBar animation before switching panels, and its error callback writes a message to the
 * ProgressBar label. State is shared through GameManager.instance. VarSaves[20] set to 1 makes
 * Start log in again with the stored login and senha. VarSaves[25] decides whether a finished
 * login opens the game panel or the nickname panel. Both flags are persisted through ZPlayerPrefs
 * under "Save" and "FirstLogin", and after login PlayDataSave and PlayFabPlayerStats pull saved
 * values back into VarSaves.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;




public class LoginPlay : MonoBehaviour
{
    public InputField RecoveryEmail;
    [Space] public InputField Displayname;
    public GameObject NickNameGO;


    [Space]
    public Text userNameInfo;
    public Text LevelInfo;


    [Space] public InputField RegUsername;//input register
    public InputField RegEmail;
    public InputField RegPassword;



    [Space] public InputField LogEmail;
    public InputField LogPassword;


    [Space] public GameObject RegisterPanel;
    public GameObject LoginPanel;
    public GameObject LoginWindow;
    public GameObject RecoveryPanel;
    public GameObject GamePanel;

    [Space]
    //profile
    public InputField changeUsername;
    public InputField changePassword;
    public Text txtInfoChange;

    [Space] public PlayFab.UI.ProgressBarView ProgressBar;

    public GameObject progressGO;

    public PlayDataSave saveData;
    public PlayFabPlayerStats statsPlay;

    /// <summary>
    /// Filled from GetAccountInfo, or from GameManager on auto-login, and read by
    /// PlayDataSave.GetUserData as the player whose data is fetched.
    /// </summary>
    public string playfabId;
    public string strDisplayName;
    public string Email;

    /// <summary>
    /// Single shared instance set in Awake; a later copy destroys its own GameObject instead of
    /// replacing it.
    /// </summary>
    public static LoginPlay instance;

    private bool loginOn;

    void Awake()
    {

        if (instance == null)
        {
            //Se a instancia não existe coloca ela no singleton
            instance = this;
        }
        else
        {
            //se não destrua qualquer instancia
            Destroy(gameObject); // gameObject , Faz referencia essa Script que esta sendo usada com até o objeto onde esta. Ele destroi o objeto onde esta essa Script.
            return;
        }

    }

    public void Start()
    {
        
        // The input fields are filled before calling Login because Login builds its request from
        // LogEmail and LogPassword, not from GameManager.
        if(GameManager.instance.VarSaves[20] == 1)
        {
            LogEmail.text = GameManager.instance.login;
            LogPassword.text = GameManager.instance.senha;
           
            Email = GameManager.instance.login;
            strDisplayName = GameManager.instance.Nickname;
            playfabId = GameManager.instance.ID;
            Login();
           
        }

        // Login only sends the request and returns, so this runs before any login callback; on
        // auto-login strDisplayName here is still the stored GameManager.Nickname.
        setupProfile();

    }
    

    public void setupProfile()
    {
        // On auto-login the profile password field comes from the saved senha; otherwise it copies
        // whatever is currently typed in LogPassword.
        if (GameManager.instance.VarSaves[20] == 1)
        {
            changePassword.text = GameManager.instance.senha;
            changeUsername.text = strDisplayName;
        }
        else if(GameManager.instance.VarSaves[20] == 0)
        {
            changePassword.text = LogPassword.text;
            changeUsername.text = strDisplayName;
        }
        
    }

    public void Register()
    {
        // TitleId comes from PlayFabSettings; username, email and password are sent exactly as
        // typed, and the server's rejections arrive in OnPlayFabError.
        var request = new RegisterPlayFabUserRequest
        {
            TitleId = PlayFabSettings.TitleId,
            Username = RegUsername.text,
            Email = RegEmail.text,
            Password = RegPassword.text,
        };



        PlayFabClientAPI.RegisterPlayFabUser(request, OnRegisterResult, OnPlayFabError);

        AudioManager.instance.PlaySFX("ButtonPlay");
    }


    public void OpenRegisterPanel()
    {
        LoginPanel.SetActive(false);
        RegisterPanel.SetActive(true);
        LogEmail.text = "";
        LogPassword.text = "";
        RegPassword.text = "";
        RegEmail.text = "";
        ProgressBar.UpdateLabel("");

        AudioManager.instance.PlaySFX("ButtonPlay");

        // The name lookup must come after RegisterPanel is activated, since GameObject.Find only
        // returns active objects; on a miss Find returns null and GetComponent throws.
        GameObject.Find("RegisterButton").GetComponent<Button>().interactable = true;

    }

    public void ClosedRegisterPanel()
    {
        LoginPanel.SetActive(true);
        RegisterPanel.SetActive(false);

        RegEmail.text = "";
        RegPassword.text = "";

        ProgressBar.UpdateLabel("");


    }

    /// <summary>
    /// Error callback for Register only; after the message it re-enables RegisterButton, which
    /// again has to be active in the scene to be found. Codes not listed fall to the default and
    /// show the PlayFabErrorCode name as text.
    /// </summary>
    private void OnPlayFabError(PlayFabError error)
    {
        switch (error.Error)
        {
            case PlayFabErrorCode.InvalidPassword:
                ProgressBar.UpdateLabel("Invalid Password");
                break;
            case PlayFabErrorCode.InvalidEmailOrPassword:
                ProgressBar.UpdateLabel("Invalid Email or Password");
                break;
            case PlayFabErrorCode.InvalidEmailAddress:
                ProgressBar.UpdateLabel("Invalid Email");
                break;
            case PlayFabErrorCode.InvalidUsernameOrPassword:
                ProgressBar.UpdateLabel("Invalid Username or Password");
                break;
            case PlayFabErrorCode.InvalidUsername:
                ProgressBar.UpdateLabel("Invalid Username");
                break;
            case PlayFabErrorCode.AccountNotFound:
                ProgressBar.UpdateLabel("AccountNotFound");
                break;
            case PlayFabErrorCode.EmailAddressNotAvailable:
                ProgressBar.UpdateLabel("Email Not Available, check your data");
                break;

            default:
                ProgressBar.UpdateLabel(error.Error.ToString());
                break;
        }

        ButtonsActive("RegisterButton");
    }

    private void OnRegisterResult(RegisterPlayFabUserResult obj)
    {
        print("RegistroComSucesso");



        progressGO.SetActive(true);
        ProgressBar.UpdateLabel($"Registering User {RegEmail.text} ...");
        ProgressBar.UpdateProgress(0f);
        ProgressBar.AnimateProgress(0f, 1f, () =>
        {
            ProgressBar.UpdateProgress(0f);
            ProgressBar.AnimateProgress(0f, 1f, () =>
            {
                ProgressBar.UpdateLabel("");
                ProgressBar.UpdateProgress(0f);
                RegisterPanel.SetActive(false);
                LoginPanel.SetActive(true);
                progressGO.SetActive(false);


                // Clearing this flag and persisting it as "FirstLogin" makes the next successful
                // login open the nickname panel instead of the game panel.
                GameManager.instance.VarSaves[25] = 0;
                ZPlayerPrefs.SetInt("FirstLogin", GameManager.instance.VarSaves[25]);

                ProgressBar.UpdateLabel($"Register successfully, log in to play!");
            });
        });
    }

    private void OnLoginResult(LoginResult obj)
    {

        progressGO.SetActive(true);
        ProgressBar.UpdateLabel($"Connecting User {LogEmail.text} ...");
        ProgressBar.UpdateProgress(0f);
        ProgressBar.AnimateProgress(0f, 1f, () =>
            {
                ProgressBar.UpdateProgress(0f);
                ProgressBar.AnimateProgress(0f, 1f, () =>
                {
                    ProgressBar.UpdateLabel("");
                    ProgressBar.UpdateProgress(0f);

                    // The typed credentials are saved only after a successful login, so a failed
                    // attempt leaves the previously stored login and senha untouched.
                    GameManager.instance.login = LogEmail.text;
                    GameManager.instance.senha = LogPassword.text;

                    ZPlayerPrefs.SetString("Login", GameManager.instance.login);
                    ZPlayerPrefs.SetString("Senha", GameManager.instance.senha);

                    // The order of these names matters: PlayDataSave.GetUserData writes each value
                    // into VarSaves at the same index, so "Max_Health" lands in VarSaves[0] and
                    // "Diamond" in VarSaves[4].
                    saveData.GetUserData(new string[]
                    {
                        "Max_Health",
                        "Max_Energy",
                        "Damage",
                        "SkillPoint",
                        "Diamond",
                        "Levels",
                        "FireballUp",
                        "CirculoUp",
                        "TeleportUp",
                        "Current_Exp",
                        "Max_Exp",
                       
                    });

                    GameManager.instance.isOnline = true;

                    // VarSaves[25] is set to 1 by OnDisplaySucess; a value other than 0 or 1
                    // matches neither branch and leaves the login window and progress bar as they
                    // are.
                    if (GameManager.instance.VarSaves[25] == 1)
                    {
                        progressGO.SetActive(false);
                        GamePanel.SetActive(true);
                        LoginWindow.SetActive(false);

                        // FirstAD limits this ad to one showing; once it is 1, later logins skip
                        // the ad for as long as GameManager keeps that value.
                        if(GameManager.instance.FirstAD == 0)
                        {
                            MonetizationUnity.instance.ShowAdDisplay();

                            GameManager.instance.FirstAD = 1;
                        }

                        // Only this branch fetches account info right away; on the nickname branch
                        // it is fetched after SetGuestDisplayName succeeds.
                        GetAccountInfo();


                    }
                    else if (GameManager.instance.VarSaves[25] == 0)
                    {
                        progressGO.SetActive(false);
                        NickNameGO.SetActive(true);
                        LoginPanel.SetActive(false);
                    }
                });
            });

    }

    /// <summary>
    /// Error callback for Login; it re-enables LoginOrangeButton before the switch, and any code
    /// not listed shows "Invalid data" rather than the code name.
    /// </summary>
    private void OnLoginError(PlayFabError obj)
    {

        ButtonsActive("LoginOrangeButton");

        switch (obj.Error)
        {
            case PlayFabErrorCode.InvalidUsername:
                ProgressBar.UpdateLabel("Invalid Username");
                break;
            case PlayFabErrorCode.InvalidPassword:
                ProgressBar.UpdateLabel("Invalid Password");
                break;
            case PlayFabErrorCode.InvalidEmailOrPassword:
                ProgressBar.UpdateLabel("Invalid Email or Password");
                break;
            case PlayFabErrorCode.InvalidUsernameOrPassword:
                ProgressBar.UpdateLabel("Invalid Username or Password");
                break;
            case PlayFabErrorCode.AccountNotFound:
                ProgressBar.UpdateLabel("AccountNotFound");
                break;
            default:
                ProgressBar.UpdateLabel("Invalid data");
                break;
        }

    }

    public void Login()
    {
        var request = new LoginWithEmailAddressRequest
        {
            TitleId = PlayFabSettings.TitleId,
            Email = LogEmail.text,
            Password = LogPassword.text,
        };



        // The call returns at once; the outcome arrives later in OnLoginResult or OnLoginError.
        PlayFabClientAPI.LoginWithEmailAddress(request, OnLoginResult, OnLoginError);

        // The click sound plays only for a manual login, not for the automatic one started from
        // Start.
        if (GameManager.instance.VarSaves[20] == 0)
        {
            AudioManager.instance.PlaySFX("ButtonPlay");
        }
        
    }

    public void GetAccountInfo()
    {
        GetAccountInfoRequest request = new GetAccountInfoRequest();
        PlayFabClientAPI.GetAccountInfo(request, OnGetAccountInfoSucess, OnGetAccountInfoError);

    }

    public void SetGuestDisplayName()
    {
        var request = new UpdateUserTitleDisplayNameRequest();

        // With auto-login on or VarSaves[25] at 1, the name comes from strDisplayName, which
        // UpdateUserName fills from changeUsername; otherwise, with VarSaves[20] at 0, it comes
        // from the Displayname input. If neither branch matches, DisplayName stays null.
        if (GameManager.instance.VarSaves[20] == 1 || GameManager.instance.VarSaves[25] == 1)
        {
            request.DisplayName = strDisplayName;
        }
        else if (GameManager.instance.VarSaves[20] == 0)
        {
            request.DisplayName = Displayname.text;
        }

        // OnGetAccountInfoError doubles as this request's error callback, so a rejected name such
        // as a ProfaneDisplayName code is reported there.
        PlayFabClientAPI.UpdateUserTitleDisplayName(request, OnDisplaySucess, OnGetAccountInfoError);

    }

    /// <summary>
    /// Refreshes account info at once, then after one animation shows the game panel and sets and
    /// persists both flags to 1. As a result the next Start logs in automatically and later logins
    /// skip the nickname panel.
    /// </summary>
    private void OnDisplaySucess(UpdateUserTitleDisplayNameResult obj)
    {
        GetAccountInfo();

        progressGO.SetActive(true);
        ProgressBar.UpdateLabel($"Checking nickname...");
        ProgressBar.UpdateProgress(0f);
        ProgressBar.AnimateProgress(0f, 1f, () =>
        {
            
            LoginWindow.SetActive(false);
            GamePanel.SetActive(true);

            GameManager.instance.VarSaves[25] = 1;
            GameManager.instance.VarSaves[20] = 1;

            ZPlayerPrefs.SetInt("Save", GameManager.instance.VarSaves[20]);
            ZPlayerPrefs.SetInt("FirstLogin", GameManager.instance.VarSaves[25]);

        });

    }

    /// <summary>
    /// Shared by GetAccountInfo and the display-name update; it re-enables
    /// ConfirmDisplayNameButton, so that button must be active for GameObject.Find to locate it.
    /// </summary>
    private void OnGetAccountInfoError(PlayFabError error)
    {
        ButtonsActive("ConfirmDisplayNameButton");


        switch (error.Error)
        {
            case PlayFabErrorCode.ProfaneDisplayName:
                ProgressBar.UpdateLabel($"This DisplayName is not available");
                break;

            default:
                ProgressBar.UpdateLabel(error.Error.ToString());
                break;

        }

    }

    private void OnGetAccountInfoSucess(GetAccountInfoResult resultData)
    {
        // Pushes the local VarSaves[19] to the "Ranking" statistic and then requests it back; both
        // calls are asynchronous, and the read result is applied in
        // PlayFabPlayerStats.GetStatsSuccess.
        statsPlay.SaveStats("Ranking", GameManager.instance.VarSaves[19]);

        playfabId = resultData.AccountInfo.PlayFabId;
        GameManager.instance.ID = playfabId;

        // Copying these into GameManager's ID and Nickname gives Start the values it restores on
        // the next auto-login.
        strDisplayName = resultData.AccountInfo.TitleInfo.DisplayName;
        GameManager.instance.Nickname = strDisplayName;
        Email = resultData.AccountInfo.PrivateInfo.Email;

        statsPlay.GetStats("Ranking");

    }



    /// <summary>
    /// Sends the reset email to the address typed in RecoveryEmail; the result is reported by
    /// RecoveryOnSucess or RecoveryOnError.
    /// </summary>
    public void RecoveryPassword()
    {

        var request = new SendAccountRecoveryEmailRequest
        {
            TitleId = PlayFabSettings.TitleId,
            Email = RecoveryEmail.text,
        };
        PlayFabClientAPI.SendAccountRecoveryEmail(request, RecoveryOnSucess, RecoveryOnError);

        AudioManager.instance.PlaySFX("ButtonPlay");
    }

    public void RecoveryPanelOpen()
    {
        RecoveryPanel.SetActive(true);
        LoginPanel.SetActive(false);

        AudioManager.instance.PlaySFX("ButtonPlay");

        ProgressBar.UpdateLabel("");

    }

    public void RecoveryPanelClosed()
    {
        RecoveryPanel.SetActive(false);
        LoginPanel.SetActive(true);

        AudioManager.instance.PlaySFX("ButtonPlay");

        ProgressBar.UpdateLabel("");

    }

    /// <summary>
    /// Only InvalidEmailAddress gets its own text, and every other error code is shown as
    /// "AccountNotFound". Unlike the other error handlers, this one re-enables no button.
    /// </summary>
    private void RecoveryOnError(PlayFabError error)
    {
        switch (error.Error)
        {
            case PlayFabErrorCode.InvalidEmailAddress:
                ProgressBar.UpdateLabel("Invalid Email");
                break;
            default:
                ProgressBar.UpdateLabel("AccountNotFound");
                break;
        }

    }

    private void RecoveryOnSucess(SendAccountRecoveryEmailResult obj)
    {

        progressGO.SetActive(true);
        ProgressBar.UpdateLabel($"Sending email to ...");
        ProgressBar.UpdateProgress(0f);
        ProgressBar.AnimateProgress(0f, 1f, () =>
        {
            ProgressBar.UpdateProgress(0f);
            ProgressBar.AnimateProgress(0f, 1f, () =>
            {
                ProgressBar.UpdateLabel("");
                ProgressBar.UpdateLabel($"Email successfully sent!");
                ProgressBar.UpdateProgress(0f);
                RecoveryPanel.SetActive(false);
                LoginPanel.SetActive(true);
                progressGO.SetActive(false);
            });
        });
    }


    /// <summary>
    /// Undoes a login locally with no PlayFab call: VarSaves[20] goes to 0 and the blank login and
    /// senha are persisted, so the next Start does not log in again.
    /// </summary>
    public void UnlinkAccount()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");

        GameManager.instance.VarSaves[20] = 0;
        ZPlayerPrefs.SetInt("Save", GameManager.instance.VarSaves[20]);

        GameManager.instance.login = "";
        GameManager.instance.senha = "";
        GameManager.instance.isOnline = false;

        ZPlayerPrefs.SetString("Login", GameManager.instance.login);
        ZPlayerPrefs.SetString("Senha", GameManager.instance.senha);


        LogEmail.text = "";
        LogPassword.text = "";

        playfabId = "";
        progressGO.SetActive(false);
        strDisplayName = "";
        Email = "";

        GamePanel.SetActive(false);
        LoginPanel.SetActive(true);
        LoginWindow.SetActive(true);


        // Relies on an active object named "MenuStart" carrying a MenuStart component whose
        // profile is hidden here.
        GameObject.Find("MenuStart").GetComponent<MenuStart>().profile.SetActive(false);

        NickNameGO.SetActive(false);

        ButtonsActive("LoginOrangeButton");

    }

    /// <summary>
    /// Looks the object up by name twice; it must be active and have a Text child, or a lookup
    /// returns null and the following line throws. The text is reset to white and the button made
    /// interactable again.
    /// </summary>
    public void ButtonsActive(string btname)
    {
        Text textBtn = GameObject.Find(btname).GetComponentInChildren<Text>();

        textBtn.color = Color.white;
        textBtn.enabled = false;

        GameObject.Find(btname).GetComponent<Button>().interactable = true;

        textBtn.enabled = true;
    }


    public void UpdateUserName()
    {
        strDisplayName = changeUsername.text;

        // Names of three or more characters are accepted, so "Bob" passes and "Al" is rejected.
        // The success text is written when the request is sent, before the server answers, and a
        // server rejection is reported separately on the ProgressBar.
        if(strDisplayName.Length > 3|| strDisplayName.Length == 3)
        {
            SetGuestDisplayName();
            txtInfoChange.text = "Successfully modified nickname!";

        }
        else if (strDisplayName.Length < 3)
        {
            txtInfoChange.text = "Invalid nickname!";
        }

        // Clears the info text after two seconds; Invoke finds DeleteString by its string name, so
        // renaming that method stops the clearing.
        Invoke("DeleteString", 2);

    }

    public void DeleteString()
    {
        txtInfoChange.text = "";
    }
}
