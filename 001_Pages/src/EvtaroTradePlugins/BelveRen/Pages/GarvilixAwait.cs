/*
 * Runs an empty counting loop on a thread-pool thread, either with nothing to await or returning
 * true once the loop ends.
 */
using System;
using System.Threading.Tasks;

namespace ALNOVIK.Garvilix.UI.Pages
{
    class GarvilixAwait
    {
        /// <summary>
        /// Being async void, the caller continues at once and cannot await the loop.
        /// </summary>
        public async void GetRet(ulong count = 100000000)
        {
            await Task.Run(() =>
            {
                for (ulong i = 0; i < count; i++) ;
            });
        }
        public async Task<bool> GetCountAsync(ulong count = 100000000)
        {
            return await Task.Run(() =>
            {
                for (ulong i = 0; i < count; i++) ;
                return true;
            });
        }

        /// <summary>
        /// Passes its smaller default of 10000 on to the counting method.
        /// </summary>
        public async Task<bool> TestAsync(ulong count = 10000)
        {
            return await GetCountAsync(count);
        }
    }
}
