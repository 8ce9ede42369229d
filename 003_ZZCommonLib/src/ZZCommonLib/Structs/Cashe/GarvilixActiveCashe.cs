/*
 * Declares two internal classes that have no members and do nothing.
 */
using System.Collections.Concurrent;

namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    internal class GarvilixActiveCashe
    {
    }
    internal class GarvilixActiveCasheMgt
    {
    }

}
