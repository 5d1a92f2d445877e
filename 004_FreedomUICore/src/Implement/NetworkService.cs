/*
 * Reports whether any network connection is up, which does not prove the backend is reachable.
 */
using Freedom.UICore.Interface;
using System.Net.NetworkInformation;

namespace Freedom.UICore.Implement
{
    public class NetworkService : INetworkService
    {
        public bool CheckIfInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
