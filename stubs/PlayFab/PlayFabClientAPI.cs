// Stand-in for the PlayFab client SDK (game server and sign-in): plain, in-process, accounts kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab;

public static class PlayFabSettings
{
    public static string TitleId = "";
}

public enum PlayFabErrorCode
{
    Success,
    InvalidParams,
    NotAuthenticated,
    AccountNotFound,
    InvalidEmailAddress,
    InvalidPassword,
    InvalidUsername,
    InvalidEmailOrPassword,
    InvalidUsernameOrPassword,
    EmailAddressNotAvailable,
    ProfaneDisplayName
}

public class PlayFabError
{
    public PlayFabErrorCode Error;
    public string ErrorMessage;

    public string GenerateErrorReport()
    {
        return "PlayFab error " + Error + ": " + ErrorMessage;
    }
}

// Each call answers (one callback) before it returns. Accounts: persistentDataPath/playfab_accounts.json,
// read on first use, written after every change; they and the logged-in player are dropped on Engine.Resetting.
public static class PlayFabClientAPI
{
    private class Account
    {
        public string PlayFabId;
        public string Username;
        public string Email;
        public string Password;
        public string DisplayName;
        public Dictionary<string, string> Data = new Dictionary<string, string>();
        public Dictionary<string, int> Stats = new Dictionary<string, int>();
    }

    private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
    private static List<Account> accounts;
    private static string filePath;
    private static string loggedInId;

    static PlayFabClientAPI()
    {
        Engine.Resetting += () =>
        {
            accounts = null;
            loggedInId = null;
        };
    }

    private static List<Account> Accounts()
    {
        if (accounts != null)
        {
            return accounts;
        }
        filePath = Path.Combine(Application.persistentDataPath, "playfab_accounts.json");
        accounts = new List<Account>();
        if (File.Exists(filePath))
        {
            try
            {
                accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(filePath), Json) ?? new List<Account>();
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayFab stand-in: could not read " + filePath + ", starting empty: " + e.Message);
            }
        }
        return accounts;
    }

    private static void Save()
    {
        File.WriteAllText(filePath, JsonSerializer.Serialize(accounts, Json));
    }

    private static Account FindById(string id)
    {
        return Accounts().FirstOrDefault(a => a.PlayFabId == id);
    }

    private static Account FindByEmail(string email)
    {
        return Accounts().FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
    }

    private static bool IsEmail(string text)
    {
        return Regex.IsMatch(text ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    /// <summary>
    /// Errors and results both reach their callback before the API method returns; the SDK calls
    /// back later, once the service has answered.
    /// </summary>
    private static void Fail(Action<PlayFabError> errorCallback, PlayFabErrorCode code, string message)
    {
        errorCallback?.Invoke(new PlayFabError { Error = code, ErrorMessage = message });
    }

    // The logged-in account, or null after failing with NotAuthenticated.
    private static Account Me(Action<PlayFabError> errorCallback)
    {
        Account me = loggedInId == null ? null : FindById(loggedInId);
        if (me == null)
        {
            Fail(errorCallback, PlayFabErrorCode.NotAuthenticated, "Must be logged in.");
        }
        return me;
    }

    /// <summary>
    /// Ignores TitleId and does not sign the player in; the service also rejects a username already
    /// in use, and its registration returns a logged-in session.
    /// </summary>
    public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        if (!IsEmail(request.Email))
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidEmailAddress, "Email address is not valid.");
        }
        else if (request.Password == null || request.Password.Length < 6)
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidPassword, "Password must be at least 6 characters.");
        }
        else if (request.Username == null || request.Username.Length < 3)
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidUsername, "Username must be at least 3 characters.");
        }
        else if (FindByEmail(request.Email) != null)
        {
            Fail(errorCallback, PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available.");
        }
        else
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
            Accounts().Add(new Account { PlayFabId = id, Username = request.Username, Email = request.Email, Password = request.Password });
            Save();
            resultCallback?.Invoke(new RegisterPlayFabUserResult { PlayFabId = id });
        }
    }

    /// <summary>
    /// Ignores TitleId; the SDK needs a title ID to reach the service.
    /// </summary>
    public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account account = FindByEmail(request.Email);
        if (account == null)
        {
            Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "User not found.");
        }
        else if (account.Password != request.Password)
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidEmailOrPassword, "Invalid email address or password.");
        }
        else
        {
            loggedInId = account.PlayFabId;
            resultCallback?.Invoke(new LoginResult { PlayFabId = account.PlayFabId });
        }
    }

    public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request, Action<SendAccountRecoveryEmailResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        if (!IsEmail(request.Email))
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidEmailAddress, "Email address is not valid.");
        }
        else if (FindByEmail(request.Email) == null)
        {
            Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "User not found.");
        }
        else
        {
            // Only logs; the service sends a recovery email to the address.
            Debug.Log("PlayFab stand-in: account recovery email sent to " + request.Email);
            resultCallback?.Invoke(new SendAccountRecoveryEmailResult());
        }
    }

    public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me != null)
        {
            resultCallback?.Invoke(new GetAccountInfoResult
            {
                AccountInfo = new UserAccountInfo
                {
                    PlayFabId = me.PlayFabId,
                    Username = me.Username,
                    TitleInfo = new UserTitleInfo { DisplayName = me.DisplayName },
                    PrivateInfo = new UserPrivateAccountInfo { Email = me.Email }
                }
            });
        }
    }

    public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me == null)
        {
            return;
        }
        // Only the length is checked; the service also refuses a display name that another player
        // of the title already holds.
        if (request.DisplayName == null || request.DisplayName.Length < 3 || request.DisplayName.Length > 25)
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidParams, "Display name must be 3 to 25 characters.");
            return;
        }
        me.DisplayName = request.DisplayName;
        Save();
        resultCallback?.Invoke(new UpdateUserTitleDisplayNameResult { DisplayName = me.DisplayName });
    }

    public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> pair in request.Data)
        {
            me.Data[pair.Key] = pair.Value;
        }
        Save();
        resultCallback?.Invoke(new UpdateUserDataResult());
    }

    // No PlayFabId: the logged-in player's data. Keys null: every key.
    public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me == null)
        {
            return;
        }
        Account who = string.IsNullOrEmpty(request.PlayFabId) ? me : FindById(request.PlayFabId);
        if (who == null)
        {
            Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "User not found.");
            return;
        }
        Dictionary<string, UserDataRecord> data = who.Data.Where(p => request.Keys == null || request.Keys.Contains(p.Key))
            .ToDictionary(p => p.Key, p => new UserDataRecord { Value = p.Value });
        resultCallback?.Invoke(new GetUserDataResult { Data = data });
    }

    public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me == null)
        {
            return;
        }
        // Overwrites each value; the service applies the statistic's aggregation method and by
        // default refuses this call from game clients.
        foreach (StatisticUpdate update in request.Statistics)
        {
            me.Stats[update.StatisticName] = update.Value;
        }
        Save();
        resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
    }

    // The requested statistics that exist, in the order asked; every one when names are null.
    public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me == null)
        {
            return;
        }
        List<StatisticValue> values = (request.StatisticNames ?? me.Stats.Keys.ToList()).Distinct().Where(n => n != null && me.Stats.ContainsKey(n))
            .Select(n => new StatisticValue { StatisticName = n, Value = me.Stats[n] }).ToList();
        resultCallback?.Invoke(new GetPlayerStatisticsResult { Statistics = values });
    }

    // Players that have the statistic, highest first (ties keep sign-up order); Position is 0-based.
    public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
    {
        Account me = Me(errorCallback);
        if (me == null)
        {
            return;
        }
        string stat = request.StatisticName;
        if (string.IsNullOrEmpty(stat))
        {
            Fail(errorCallback, PlayFabErrorCode.InvalidParams, "StatisticName is required.");
            return;
        }
        // Takes MaxResultsCount entries with no upper bound; the service returns at most 100 per
        // request.
        List<PlayerLeaderboardEntry> board = Accounts().Where(a => a.Stats.ContainsKey(stat)).OrderByDescending(a => a.Stats[stat])
            .Select((a, i) => new PlayerLeaderboardEntry { Position = i, PlayFabId = a.PlayFabId, DisplayName = a.DisplayName, StatValue = a.Stats[stat] })
            .Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10).ToList();
        resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = board });
    }
}
