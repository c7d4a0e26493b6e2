using System;
using System.Threading;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    public class ThreadService
    {
        /// <summary>
        /// Pauses the animation thread for PauseTime milliseconds, allowing it to be prematurely exited if bIsStopped is set to true.
        /// </summary>
        /// <param name="PauseTime">The number of milliseconds to pause.</param>
        /// <param name="bIsStopped">Return true if the transition should be coplmeted faster than the requested time.</param>
        public static void Pause(Int32 PauseTime, ref bool bIsStopped)
        {
            // Sleeps in 100 ms steps, so a pause is rounded up to a multiple of 100 (250 becomes
            // 300). bIsStopped is seen within 100 ms of being set. Zero or less returns at once.
            Int32 elapsedTime = 0;
            while (elapsedTime < PauseTime)
            {
                Thread.Sleep(100); //pause for short increments
                elapsedTime += 100;
                if (bIsStopped) //the thread will transition much faster if its stopped
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Pauses the animation thread for PauseTime milliseconds.
        /// </summary>
        /// <param name="PauseTime">The number of milliseconds to pause.</param>
        public static void Pause(Int32 PauseTime)
        {
            bool bIsStopped = false;
            Pause(PauseTime, ref bIsStopped);
        }
    }
}
