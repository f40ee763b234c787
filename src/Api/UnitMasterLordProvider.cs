/*
 * Hands the request handler to the ApiProvider base and adds no other setup.
 */
using Newtonsoft.Json;

namespace Api
{
    public partial class UnitMasterLordProvider : ApiProvider
    {
        public UnitMasterLordProvider(ApiRequestHandler requestHandler) : base(requestHandler)
        {
        }
    }
}
