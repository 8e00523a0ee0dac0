// Stands in for the ChilliConnect SDK and service: each player's best score on each board.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChilliConnect
{
    public class Leaderboards
    {
        const int PageSize = 20;

        readonly ChilliConnectSdk sdk;

        internal Leaderboards(ChilliConnectSdk sdk) => this.sdk = sdk;

        // Keeps the player's best score on the board.
        public void AddScore(AddScoreRequestDesc desc, Action<AddScoreRequest, AddScoreResponse> success, Action<AddScoreRequest, AddScoreError> error)
        {
            AddScoreRequest request = new AddScoreRequest();
            StoredPlayer player = sdk.LoggedIn<AddScoreError>(e => error(request, e));
            if (player == null)
                return;
            player.Scores[desc.Key] = Math.Max(desc.Score, player.Scores.GetValueOrDefault(desc.Key, int.MinValue));
            sdk.store.Save();
            success(request, new AddScoreResponse());
        }

        // Pages count from 1, 20 scores a page, best first.
        public void GetScores(GetScoresRequestDesc desc, Action<GetScoresRequest, GetScoresResponse> success, Action<GetScoresRequest, GetScoresError> error)
        {
            GetScoresRequest request = new GetScoresRequest();
            if (sdk.LoggedIn<GetScoresError>(e => error(request, e)) == null)
                return;
            List<LeaderboardScore> scores = Ranked(desc.Key).Skip((desc.Page - 1) * PageSize).Take(PageSize)
                .Select(p => new LeaderboardScore { ChilliConnectId = p.ChilliConnectId, UserName = p.UserName, Score = p.Scores[desc.Key] }).ToList();
            success(request, new GetScoresResponse { Page = desc.Page, Scores = scores });
        }

        // The rank is 1 for the best score.
        public void GetPlayerScore(string key, Action<GetPlayerScoreRequest, GetPlayerScoreResponse> success, Action<GetPlayerScoreRequest, GetPlayerScoreError> error)
        {
            GetPlayerScoreRequest request = new GetPlayerScoreRequest();
            StoredPlayer player = sdk.LoggedIn<GetPlayerScoreError>(e => error(request, e));
            if (player == null)
                return;
            if (!player.Scores.TryGetValue(key, out int score))
            {
                error(request, new GetPlayerScoreError { ErrorDescription = "Score Not Found. The player has no score on this leaderboard." });
                return;
            }
            success(request, new GetPlayerScoreResponse { GlobalRank = Ranked(key).Count(p => p.Scores[key] > score) + 1, Score = score });
        }

        IEnumerable<StoredPlayer> Ranked(string key) =>
            sdk.store.Players.Where(p => p.Scores.ContainsKey(key)).OrderByDescending(p => p.Scores[key]);
    }
}
