/*
 * Offers a Create method that switches on a type code; cases 1 and 2 and every other code return
 * without creating or changing anything.
 */
#region Using directives
using System.Runtime.InteropServices.WindowsRuntime;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Graphics.Series;
using ALNOVIK.Garvilix.Common.Graphics.Axis;

#endregion


namespace ALNOVIK.Garvilix.Common.Graphics.Analaysis
{
    public class TechObjFactary
    {
        public void Create(int type)
        {
            switch (type)
            {
                case 1:
                    break;
                case 2:
                    break;
            }
        }
    }
}
