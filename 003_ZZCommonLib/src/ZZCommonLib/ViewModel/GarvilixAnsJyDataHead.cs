/*
 * Declares the public class GarvilixAnsJyDataHead, which has no members.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixAnsJyDataHead
    {
         
    }
}
