// Stands in for the ChilliConnect SDK: the descriptions that calls are made from, the requests that
// the SDK makes of them, and the responses and errors that it answers with.
using System.Collections.Generic;
using SdkCore;

namespace ChilliConnect
{
    public class Error
    {
        public string ErrorDescription { get; internal set; }
    }

    public class CreatePlayerRequestDesc { }
    public class CreatePlayerRequest { }
    public class CreatePlayerResponse
    {
        public string ChilliConnectId { get; internal set; }
        public string ChilliConnectSecret { get; internal set; }
    }
    public class CreatePlayerError : Error { }

    public class LogInUsingChilliConnectRequestDesc
    {
        public LogInUsingChilliConnectRequestDesc(string chilliConnectId, string chilliConnectSecret)
        {
            ChilliConnectId = chilliConnectId;
            ChilliConnectSecret = chilliConnectSecret;
        }

        public string ChilliConnectId { get; }
        public string ChilliConnectSecret { get; }
    }
    public class LogInUsingChilliConnectRequest { }
    public class LogInUsingChilliConnectResponse { }
    public class LogInUsingChilliConnectError : Error { }

    public class LogInUsingEmailRequestDesc
    {
        public LogInUsingEmailRequestDesc(string email, string password)
        {
            Email = email;
            Password = password;
        }

        public string Email { get; }
        public string Password { get; }
    }
    public class LogInUsingEmailRequest { }
    public class LogInUsingEmailResponse
    {
        public string ChilliConnectId { get; internal set; }
        public string ChilliConnectSecret { get; internal set; }
    }
    public class LogInUsingEmailError : Error { }

    public class SetPlayerDetailsRequestDesc
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
    public class SetPlayerDetailsRequest { }
    public class SetPlayerDetailsResponse { }
    public class SetPlayerDetailsError : Error { }

    public class GetPlayerDetailsResponse
    {
        public string UserName { get; internal set; }
        public string DisplayName { get; internal set; }
        public string Email { get; internal set; }
    }
    public class GetPlayerDetailsError : Error { }

    public class TestGroupDetails
    {
        public string Name { get; internal set; }
    }
    public class GetActiveTestResponse
    {
        public TestGroupDetails TestGroup { get; internal set; }
    }
    public class GetActiveTestError : Error { }

    public class SetPlayerDataRequestDesc
    {
        public SetPlayerDataRequestDesc(string key, MultiTypeDictionary value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public MultiTypeDictionary Value { get; }
    }
    public class SetPlayerDataRequest { }
    public class SetPlayerDataResponse { }
    public class SetPlayerDataError : Error { }

    public class MultiTypeValue
    {
        readonly MultiTypeDictionary dictionary;

        internal MultiTypeValue(MultiTypeDictionary dictionary) => this.dictionary = dictionary;

        public MultiTypeDictionary AsDictionary() => dictionary;
    }
    public class PlayerData
    {
        public MultiTypeValue Value { get; internal set; }
    }
    public class GetPlayerDataRequest { }
    public class GetPlayerDataResponse
    {
        public List<PlayerData> Values { get; internal set; }
    }
    public class GetPlayerDataError : Error { }

    public class DeletePlayerDataRequestDesc
    {
        public DeletePlayerDataRequestDesc(string key) => Key = key;

        public string Key { get; }
    }
    public class DeletePlayerDataRequest { }
    public class DeletePlayerDataError : Error { }

    public class AddScoreRequestDesc
    {
        public AddScoreRequestDesc(int score, string key)
        {
            Score = score;
            Key = key;
        }

        public int Score { get; }
        public string Key { get; }
    }
    public class AddScoreRequest { }
    public class AddScoreResponse { }
    public class AddScoreError : Error { }

    public class GetScoresRequestDesc
    {
        public GetScoresRequestDesc(string key) => Key = key;

        public string Key { get; }
        public int Page { get; set; } = 1;
    }
    public class GetScoresRequest { }
    public class LeaderboardScore
    {
        public string ChilliConnectId { get; internal set; }
        public string UserName { get; internal set; }
        public int Score { get; internal set; }
    }
    public class GetScoresResponse
    {
        public int Page { get; internal set; }
        public List<LeaderboardScore> Scores { get; internal set; }
    }
    public class GetScoresError : Error { }

    public class GetPlayerScoreRequest { }
    public class GetPlayerScoreResponse
    {
        public int GlobalRank { get; internal set; }
        public int Score { get; internal set; }
    }
    public class GetPlayerScoreError : Error { }
}
