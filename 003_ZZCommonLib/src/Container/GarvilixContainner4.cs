/*
 * Adds no members; inherits all behavior from GarvilixAnalysisContainer unchanged.
 */
namespace ALNOVIK.Garvilix.Common.Container
{
	class GarvilixContainner4:GarvilixAnalysisContainer
	{

	}
}
