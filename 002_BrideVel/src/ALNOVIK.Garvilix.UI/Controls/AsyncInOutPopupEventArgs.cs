/*
 * Event data for popup events: an integer action code plus an object, which the constructor stores
 * as both UserToken and ActionState.
 */
using System;

namespace ALNOVIK.Garvilix.UI.Controls
{
    public class AsyncPopupEventArgs : EventArgs
    {
        /// <summary>
        /// Each read builds a new instance with action 0 and null state, so callers never share one
        /// empty object.
        /// </summary>
        public static AsyncPopupEventArgs PopupEmpty
        {
            get
            {
                var instace = new AsyncPopupEventArgs(0, null);
                return instace;
            }
        }

        public int InOutAcion { get; set;}

        public Object UserToken { get; set; }

        public Object ActionState { get; set; }
                
        public AsyncPopupEventArgs(int action, object state)
        {
            this.InOutAcion = action;
            // Both properties start as the same reference but can be reassigned separately
            // afterwards.
            this.UserToken = state;
            this.ActionState = state;
        }

    }
}
