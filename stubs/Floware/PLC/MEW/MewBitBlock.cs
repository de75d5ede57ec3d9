// Stands in for Floware.PLC.MEW of the maker's base library (not available): the project only builds
// MewBitBlock objects to hand to SlmpManager.FakeBitChgd (a made-up bit event such as CHART_INIT).
namespace Floware.PLC.MEW
{
    public class MewBitBlock : Floware.PLC.Model.BitBlock { }
}
