namespace ALNOVIK.Garvilix.Common.Analysis
{
    class GarvilixReportAnalaysis:GarvilixAnalysis
    {
    }
}
