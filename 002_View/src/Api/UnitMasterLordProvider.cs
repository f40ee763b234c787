using Modules.ApiService.Providers;
using Modules.HttpClients.ApiClient;
using Modules.ApiService.UserContexts;
using Newtonsoft.Json;
using Modules.ApiService;
using Modules.Commons.Helper;
using Cysharp.Threading.Tasks;
using Stores.BusinessNotifications;

namespace Api
{
    public partial class UnitMasterLordProvider : ApiProvider
    {
        /// <summary>
        /// Only forwards the request handler to ApiProvider; requests for this provider are
        /// declared in other parts of this partial class.
        /// </summary>
        public UnitMasterLordProvider(ApiRequestHandler requestHandler) : base(requestHandler)
        {
        }
    }
}
