/*
 * Public container subclass with no members, relying entirely on GarvilixAnalysisContainer.
 */
namespace ALNOVIK.Garvilix.Common.Container
{
    public class GarvilixDetailShowContainner:GarvilixAnalysisContainer
    {   
        
    }
}
