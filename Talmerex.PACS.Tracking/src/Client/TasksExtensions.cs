using System;
using System.Threading;

namespace Talmerex.PACS.Tracking.Client
{
    /// <summary>
    /// Extension methods used by Tasks
    /// </summary>
    public static class TasksExtensions
    {
        /// <summary>
        /// if CancellationToken is cancel then  Throw a <see cref="OperationCanceledException" />
        /// </summary>
        /// <param name="cancelToken"></param>
        public static void ThrowIfRequested(this CancellationToken cancelToken)
        {
            // Throws OperationCanceledException only when cancellation has already been requested,
            // which the framework call already does on its own.
            if (cancelToken.IsCancellationRequested)
            {
                cancelToken.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// if CancellationToken is Cancel returned <see cref="CancellationToken.IsCancellationRequested"/>
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        public static bool IsRequested(this CancellationToken cancelToken)
        {
            return cancelToken.IsCancellationRequested;
        }
    }
}
