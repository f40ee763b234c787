using Stores; 

namespace Stores.MasterData.Submap
{
    public partial class SubMapEnergyMstRepository
    {
    }
}
