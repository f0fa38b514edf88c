using System;
using System.Threading;
using System.Threading.Tasks;

namespace PelriBex.Applications.Helpers
{
    /// <summary>
    /// Each call cancels the previous one, so of overlapping calls only the latest can deliver a
    /// result.
    /// </summary>
    internal class PerformTask
    {
        private CancellationTokenSource cts_search;

        /// <summary>
        /// Main function to run any kind of async task once at a time
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="searchFunc"> Function that to be executed</param>
        /// <param name="onResult"> A delegate that returns when searchFunc finished</param>
        /// <param name="debounceMilliSecond"> wait/debounce time for calling the task in millisecond that user won't wait long to see any result</param>
        /// <returns></returns>
        public async Task PerformAsyncTask<TResult>(Func<CancellationToken, Task<TResult>> searchFunc, Action<TResult> onResult, int debounceMilliSecond = 500)
        {
            // cancell previous storage search
            cts_search?.Cancel();
            cts_search?.Dispose();
            // A fresh source per call keeps the superseded call's token cancelled.
            cts_search = new CancellationTokenSource();
            var token = cts_search.Token;

            try
            {
                #region debounce logic for removing unnecessary and repeatitive attempts

                // delay to avoid of server stress due to long wait to finish search async task    

                await Task.Delay(debounceMilliSecond, token);

                #endregion

            }
            catch (TaskCanceledException) { return; }
            catch { return; }

            // Exceptions from searchFunc are swallowed. A result that arrives after cancellation
            // is dropped rather than passed to onResult.
            try
            {
                // fire searchFunc and search async
                var result = await searchFunc(token);

                // if token cancell is not requested then do onResults
                if (!token.IsCancellationRequested)
                    onResult?.Invoke(result);
            }
            catch { }
        }
    }
}
