// Stand-in for the PlayFab SDK shared models: the common base classes of requests and results.
using System;

namespace PlayFab.SharedModels;

[Serializable]
public class PlayFabRequestCommon
{
}

[Serializable]
public class PlayFabResultCommon
{
}
