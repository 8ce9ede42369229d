/*
 * Declares a class whose only member is a static InitMarket method with an empty body.
 */
namespace ALNOVIK.Garvilix.Common.Storage
{
    class ZZAppFileInterface
    {
        public static void InitMarket() 
        {
        }
    }
}
