/*
 * Declares an analysis subclass that adds nothing to inherited GarvilixAnalysis behavior.
 */
using ALNOVIK.Garvilix.Common.Container;

namespace ALNOVIK.Garvilix.Common.Analysis
{
    class GarvilixReportAnalaysis:GarvilixAnalysis
    {
    }
}
