/*
 * Two-way choice where Add is 0 and Delete is 1.
 */
namespace ALNOVIK.Garvilix.Common.StockData
{
    public enum AddOrDelete
    {
        Add,
        Delete,
    }
}
