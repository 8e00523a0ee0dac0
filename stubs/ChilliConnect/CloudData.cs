// Stands in for the ChilliConnect SDK and service: the logged-in player's cloud data, one record a key.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChilliConnect
{
    public class CloudData
    {
        readonly ChilliConnectSdk sdk;

        internal CloudData(ChilliConnectSdk sdk) => this.sdk = sdk;

        /// <summary>
        /// The callbacks run before this returns, unlike the real SDK, whose answers come after a
        /// web request.
        /// </summary>
        public void SetPlayerData(SetPlayerDataRequestDesc desc, Action<SetPlayerDataRequest, SetPlayerDataResponse> success, Action<SetPlayerDataRequest, SetPlayerDataError> error)
        {
            SetPlayerDataRequest request = new SetPlayerDataRequest();
            StoredPlayer player = sdk.LoggedIn<SetPlayerDataError>(e => error(request, e));
            if (player == null)
                return;
            player.Data[desc.Key] = desc.Value;
            sdk.store.Save();
            success(request, new SetPlayerDataResponse());
        }

        // Values holds one entry for each asked key that is stored.
        public void GetPlayerData(IList<string> keys, Action<GetPlayerDataRequest, GetPlayerDataResponse> success, Action<GetPlayerDataRequest, GetPlayerDataError> error)
        {
            GetPlayerDataRequest request = new GetPlayerDataRequest();
            StoredPlayer player = sdk.LoggedIn<GetPlayerDataError>(e => error(request, e));
            if (player != null)
                success(request, new GetPlayerDataResponse { Values = keys.Where(player.Data.ContainsKey).Select(key => new PlayerData { Value = new MultiTypeValue(player.Data[key]) }).ToList() });
        }

        public void DeletePlayerData(DeletePlayerDataRequestDesc desc, Action<DeletePlayerDataRequest> success, Action<DeletePlayerDataRequest, DeletePlayerDataError> error)
        {
            DeletePlayerDataRequest request = new DeletePlayerDataRequest();
            StoredPlayer player = sdk.LoggedIn<DeletePlayerDataError>(e => error(request, e));
            if (player == null)
                return;
            player.Data.Remove(desc.Key);
            sdk.store.Save();
            success(request);
        }
    }
}
