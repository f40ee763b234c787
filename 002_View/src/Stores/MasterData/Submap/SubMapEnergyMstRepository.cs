using Stores; 
using Commons;

namespace Stores.MasterData.Submap
{
    public partial class SubMapEnergyMstRepository
    {
    }
}
