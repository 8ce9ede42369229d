namespace ALNOVIK.Garvilix.Common.Analysis
{
    class GarvilixTrendAnalaysis:GarvilixAnalysis
    {
    }
}
