/*
 * Holds a level switch that compares its stored TraceLevel with a requested one, and a static
 * GarvilixLog whose DebugPrint, Write and DebugAssert bodies are empty, next to a shared switch
 * that starts at TraceLevel.Off.
 */
namespace ALNOVIK.Garvilix.Common.Help
{
    using System.IO;   
    public class TraceLevelSwitch
    {
        public TraceLevel Level;
        public string SwitchName;
        public TraceLevelSwitch()
        {
            this.Level = TraceLevel.Error;
        }

        public TraceLevelSwitch(TraceLevel level)
        {
            this.Level = level;
        }

        /// <summary>
        /// Only the name is kept, and the level starts at Error as in the parameterless
        /// constructor.
        /// </summary>
        public TraceLevelSwitch(string switchName, string fileName, short FileMode = 0)
        {
            this.SwitchName = switchName;
            this.Level = TraceLevel.Error;
        }

        public bool IsHaveRight(TraceLevel needLevel)
        {
            // Grants access when the stored level's numeric value is at least the needed one.
            return (ushort)Level >= (ushort)needLevel;
        }
    }

    public static class GarvilixLog
    {
        public static void DebugPrint(string sMsg, TraceLevel level = TraceLevel.Off)
        {

        }

        public static  void Write(string sMsg, TraceLevel level = TraceLevel.Off)
        {

        }
        public static void DebugAssert(string sMsg, TraceLevel level = TraceLevel.Off)
        {

        }

        /// <summary>
        /// volatile makes a replaced switch visible to other threads.
        /// </summary>
        public static volatile TraceLevelSwitch LevelSwitch = new TraceLevelSwitch(TraceLevel.Off);
    }
}
