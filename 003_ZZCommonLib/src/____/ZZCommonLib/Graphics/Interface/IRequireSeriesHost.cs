/*
 * Contract for objects that hold a settable reference to an ISeriesHost.
 */
namespace ALNOVIK.Garvilix.Common.Graphics.Interface
{
    public interface IRequireSeriesHost
    {
        ISeriesHost SeriesHost { get; set; }
    }
}
