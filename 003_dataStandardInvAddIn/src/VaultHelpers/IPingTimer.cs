using System.Timers;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Wraps System.Timers, so Elapsed is raised on a thread-pool thread, not the Inventor UI
    /// thread.
    /// </summary>
    public interface IPingTimer
    {
        #region Events

        /// <summary>
        /// Occurs when [elapsed].
        /// </summary>
        event ElapsedEventHandler Elapsed;

        #endregion Events

        #region Methods

        /// <summary>
        /// Starts the timer.
        /// </summary>
        /// <param name="interval">The interval.</param>
        void StartTimer(double interval);

        /// <summary>
        /// Stops the timer.
        /// </summary>
        void StopTimer();

        /// <summary>
        /// Releases the underlying timer; stop it first so Elapsed no longer fires.
        /// </summary>
        void Dispose();

        #endregion Methods
    }
}
