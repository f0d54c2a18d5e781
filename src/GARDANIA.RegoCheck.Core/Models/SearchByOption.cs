/*
 * Chooses the lookup key; DataClient sends the plate unless ByVIN is chosen.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public enum SearchByOption
    {
        ByPlate,
        ByVIN
    }
}
