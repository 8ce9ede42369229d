/*
 * Abstract page base over LayoutAwarePage whose OnKeyPressed override ignores every key;
 * subclasses may override it again.
 */
#region

using ALNOVIK.Garvilix.UI.Common;

#endregion

namespace ALNOVIK.Garvilix.UI.Pages.Base
{
    public abstract class GarvilixLayoutPage : LayoutAwarePage
    {

        public GarvilixLayoutPage()
        {
        }

        protected override void OnKeyPressed(int virtualKey)
        {
        }
    }
}
