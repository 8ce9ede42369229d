/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace ZZResourceLib
{
    public class ResourceLibInfo
    {
        public ResourceLibInfo() { }
    }
}
