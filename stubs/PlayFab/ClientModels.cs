// Stand-in for the PlayFab client SDK models: only the requests and results the game uses.
using System.Collections.Generic;
using PlayFab.SharedModels;

namespace PlayFab.ClientModels;

public class RegisterPlayFabUserRequest : PlayFabRequestCommon
{
    public string TitleId;
    public string Username;
    public string Email;
    public string Password;
}

/// <summary>
/// Only the PlayFabId; the SDK's result also returns a SessionTicket and the Username.
/// </summary>
public class RegisterPlayFabUserResult : PlayFabResultCommon
{
    public string PlayFabId;
}

public class LoginWithEmailAddressRequest : PlayFabRequestCommon
{
    public string TitleId;
    public string Email;
    public string Password;
}

/// <summary>
/// Only the PlayFabId; the SDK's LoginResult also carries a SessionTicket and other sign-in
/// details.
/// </summary>
public class LoginResult : PlayFabResultCommon
{
    public string PlayFabId;
}

public class GetAccountInfoRequest : PlayFabRequestCommon
{
}

public class UserTitleInfo
{
    public string DisplayName;
}

public class UserPrivateAccountInfo
{
    public string Email;
}

/// <summary>
/// A few of the SDK's fields; its UserAccountInfo has more, such as the Created time.
/// </summary>
public class UserAccountInfo
{
    public string PlayFabId;
    public string Username;
    public UserTitleInfo TitleInfo;
    public UserPrivateAccountInfo PrivateInfo;
}

public class GetAccountInfoResult : PlayFabResultCommon
{
    public UserAccountInfo AccountInfo;
}

public class UpdateUserTitleDisplayNameRequest : PlayFabRequestCommon
{
    public string DisplayName;
}

public class UpdateUserTitleDisplayNameResult : PlayFabResultCommon
{
    public string DisplayName;
}

public class SendAccountRecoveryEmailRequest : PlayFabRequestCommon
{
    public string TitleId;
    public string Email;
}

public class SendAccountRecoveryEmailResult : PlayFabResultCommon
{
}

public class UpdateUserDataRequest : PlayFabRequestCommon
{
    public Dictionary<string, string> Data;
}

public class UpdateUserDataResult : PlayFabResultCommon
{
}

public class GetUserDataRequest : PlayFabRequestCommon
{
    public string PlayFabId;
    public List<string> Keys;
}

public class UserDataRecord
{
    public string Value;
}

public class GetUserDataResult : PlayFabResultCommon
{
    public Dictionary<string, UserDataRecord> Data;
}

public class StatisticUpdate
{
    public string StatisticName;
    public int Value;
}

public class UpdatePlayerStatisticsRequest : PlayFabRequestCommon
{
    public List<StatisticUpdate> Statistics;
}

public class UpdatePlayerStatisticsResult : PlayFabResultCommon
{
}

public class GetPlayerStatisticsRequest : PlayFabRequestCommon
{
    public List<string> StatisticNames;
}

public class StatisticValue
{
    public string StatisticName;
    public int Value;
}

public class GetPlayerStatisticsResult : PlayFabResultCommon
{
    public List<StatisticValue> Statistics;
}

public class GetLeaderboardRequest : PlayFabRequestCommon
{
    public string StatisticName;
    public int StartPosition;
    public int? MaxResultsCount;
}

public class PlayerLeaderboardEntry
{
    public int Position;
    public string PlayFabId;
    public string DisplayName;
    public int StatValue;
}

public class GetLeaderboardResult : PlayFabResultCommon
{
    public List<PlayerLeaderboardEntry> Leaderboard;
}
