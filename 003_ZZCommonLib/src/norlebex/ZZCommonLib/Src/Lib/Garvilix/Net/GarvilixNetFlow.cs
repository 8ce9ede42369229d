/*
 * Process-wide singleton exposing one volatile unsigned running total, TotalFlow.
 */
namespace ALNOVIK.Garvilix.Common.Net
{
    public sealed class GarvilixNetFlow
    {
        public static GarvilixNetFlow _instance = new GarvilixNetFlow();

        public static GarvilixNetFlow Instance
        {
            get { return GarvilixNetFlow._instance; }
        }
        public volatile uint TotalFlow;
    }
}
