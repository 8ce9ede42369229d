namespace ALNOVIK.Garvilix.Common.Analysis
{
    class GarvilixTechAnalaysis:GarvilixAnalysis
    {
    }
}
