// Stands in for the ChilliConnect SDK and service: players, their log-in and their details.
using System;
using System.Linq;

namespace ChilliConnect
{
    public class PlayerAccounts
    {
        const string InvalidCredentials = "Invalid Credentials. The supplied credentials were not recognised.";
        const string InvalidRequest = "Invalid Request. One or more of the provided fields were not correctly formatted. The data property of the response body will contain specific error messages for each field.";
        const string UserNameTaken = "UserName Taken. The supplied UserName has already taken by another player within this game.";
        const string EmailTaken = "Email Taken. The supplied Email address has already taken by another player within this game.";

        readonly ChilliConnectSdk sdk;

        internal PlayerAccounts(ChilliConnectSdk sdk) => this.sdk = sdk;

        /// <summary>
        /// Error is never called and success runs before this returns, unlike the real SDK, which
        /// answers after a web request that can fail.
        /// </summary>
        public void CreatePlayer(CreatePlayerRequestDesc desc, Action<CreatePlayerRequest, CreatePlayerResponse> success, Action<CreatePlayerRequest, CreatePlayerError> error)
        {
            StoredPlayer player = new StoredPlayer { ChilliConnectId = NewKey(), ChilliConnectSecret = NewKey() };
            sdk.store.Players.Add(player);
            sdk.store.Save();
            success(new CreatePlayerRequest(), new CreatePlayerResponse { ChilliConnectId = player.ChilliConnectId, ChilliConnectSecret = player.ChilliConnectSecret });
        }

        public void LogInUsingChilliConnect(LogInUsingChilliConnectRequestDesc desc, Action<LogInUsingChilliConnectRequest, LogInUsingChilliConnectResponse> success, Action<LogInUsingChilliConnectRequest, LogInUsingChilliConnectError> error)
        {
            LogInUsingChilliConnectRequest request = new LogInUsingChilliConnectRequest();
            StoredPlayer player = sdk.store.Players.Find(p => p.ChilliConnectId == desc.ChilliConnectId && p.ChilliConnectSecret == desc.ChilliConnectSecret);
            if (player == null)
            {
                error(request, new LogInUsingChilliConnectError { ErrorDescription = InvalidCredentials });
                return;
            }
            sdk.player = player;
            success(request, new LogInUsingChilliConnectResponse());
        }

        public void LogInUsingEmail(LogInUsingEmailRequestDesc desc, Action<LogInUsingEmailRequest, LogInUsingEmailResponse> success, Action<LogInUsingEmailRequest, LogInUsingEmailError> error)
        {
            LogInUsingEmailRequest request = new LogInUsingEmailRequest();
            StoredPlayer player = sdk.store.Players.Find(p => p.Email != null && p.Email == desc.Email && p.Password == desc.Password);
            if (player == null)
            {
                error(request, new LogInUsingEmailError { ErrorDescription = InvalidCredentials });
                return;
            }
            sdk.player = player;
            success(request, new LogInUsingEmailResponse { ChilliConnectId = player.ChilliConnectId, ChilliConnectSecret = player.ChilliConnectSecret });
        }

        // A detail left null stays as it was; a player may set his own UserName again.
        public void SetPlayerDetails(SetPlayerDetailsRequestDesc desc, Action<SetPlayerDetailsRequest, SetPlayerDetailsResponse> success, Action<SetPlayerDetailsRequest, SetPlayerDetailsError> error)
        {
            SetPlayerDetailsRequest request = new SetPlayerDetailsRequest();
            StoredPlayer player = sdk.LoggedIn<SetPlayerDetailsError>(e => error(request, e));
            if (player == null)
                return;
            string problem = null;
            if (!IsName(desc.UserName) || !IsName(desc.DisplayName) || !IsEmail(desc.Email) || (desc.Password != null && (desc.Password.Length < 6 || desc.Password.Length > 50)))
                problem = InvalidRequest;
            else if (desc.UserName != null && sdk.store.Players.Any(p => p != player && p.UserName == desc.UserName))
                problem = UserNameTaken;
            else if (!string.IsNullOrEmpty(desc.Email) && sdk.store.Players.Any(p => p != player && p.Email == desc.Email))
                problem = EmailTaken;
            if (problem != null)
            {
                error(request, new SetPlayerDetailsError { ErrorDescription = problem });
                return;
            }
            player.UserName = desc.UserName ?? player.UserName;
            player.DisplayName = desc.DisplayName ?? player.DisplayName;
            player.Email = desc.Email ?? player.Email;
            player.Password = desc.Password ?? player.Password;
            sdk.store.Save();
            success(request, new SetPlayerDetailsResponse());
        }

        public void GetPlayerDetails(Action<GetPlayerDetailsResponse> success, Action<GetPlayerDetailsError> error)
        {
            StoredPlayer player = sdk.LoggedIn(error);
            if (player != null)
                success(new GetPlayerDetailsResponse { UserName = player.UserName, DisplayName = player.DisplayName, Email = player.Email });
        }

        // 3 to 50 letters, digits, '_' or '-'.
        static bool IsName(string name) =>
            name == null || (name.Length >= 3 && name.Length <= 50 && name.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '-'));

        // Null (not sent), or text before '@' and a '.' in the part after it.
        static bool IsEmail(string email)
        {
            if (email == null)
                return true;
            int at = email.IndexOf('@');
            return at > 0 && email.IndexOf('.', at + 1) > at;
        }

        static string NewKey() => Guid.NewGuid().ToString("N");
    }
}
