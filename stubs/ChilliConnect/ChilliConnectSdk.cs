// Stands in for the ChilliConnect SDK and service: one store of players, their cloud data and their
// scores, kept as JSON in chilliconnect.json in the folder that GAME_DATA_DIR names (the current
// folder when unset). Every answer is computed from these records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using SdkCore;

namespace ChilliConnect
{
    public class ChilliConnectSdk
    {
        // The service: every SDK on this machine talks to the same records.
        internal Store store => Store.Load();

        // The player of the last successful log-in.
        internal StoredPlayer player;

        public ChilliConnectSdk(string gameToken, bool verboseLogging)
        {
            PlayerAccounts = new PlayerAccounts(this);
            CloudData = new CloudData(this);
            Leaderboards = new Leaderboards(this);
            LiveOps = new LiveOps(this);
        }

        public PlayerAccounts PlayerAccounts { get; }

        public CloudData CloudData { get; }

        public Leaderboards Leaderboards { get; }

        public LiveOps LiveOps { get; }

        // Answers the logged-in player, or sends the error when there is none.
        internal StoredPlayer LoggedIn<TError>(Action<TError> error) where TError : Error, new()
        {
            if (player == null)
                error(new TError { ErrorDescription = "Not Logged In. A player must log in before this call." });
            return player;
        }
    }

    public class LiveOps
    {
        readonly ChilliConnectSdk sdk;

        internal LiveOps(ChilliConnectSdk sdk) => this.sdk = sdk;

        // No test runs here, so TestGroup is null.
        public void GetActiveTest(Action<GetActiveTestResponse> success, Action<GetActiveTestError> error)
        {
            if (sdk.LoggedIn(error) != null)
                success(new GetActiveTestResponse());
        }
    }

    class StoredPlayer
    {
        public string ChilliConnectId { get; set; }
        public string ChilliConnectSecret { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public Dictionary<string, MultiTypeDictionary> Data { get; set; } = new Dictionary<string, MultiTypeDictionary>();
        public Dictionary<string, int> Scores { get; set; } = new Dictionary<string, int>();
    }

    class Store
    {
        public List<StoredPlayer> Players { get; set; } = new List<StoredPlayer>();

        static Store loaded;
        static string loadedFrom;

        static string FileName => Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "", "chilliconnect.json");

        // Read again whenever GAME_DATA_DIR points elsewhere.
        internal static Store Load()
        {
            if (loadedFrom != FileName)
            {
                loadedFrom = FileName;
                loaded = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
            }
            return loaded;
        }

        internal void Save() => File.WriteAllText(loadedFrom, JsonSerializer.Serialize(this));
    }
}
