/*
 * Plain pair of public fields for an axis range; being fields, they can be passed by ref to the
 * range scans.
 */
#region Using directives
using System.Runtime.InteropServices.WindowsRuntime;
#endregion

namespace ALNOVIK.Garvilix.Common.Graphics.Axis
{
    public class AxisValue
    {
        public double MinValue;
        public double MaxValue;
    }
}
