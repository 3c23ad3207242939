/*
 * Measures elapsed milliseconds; each call to Start resets the timer, so a second Start begins
 * counting from zero again.
 */
using System.Diagnostics;

namespace UtilityClassLibrary
{
    public class StopWatch
    {
        private Stopwatch stopwatch = new Stopwatch();

        public void Start()
        {
            stopwatch.Restart();
        }

        public long GetElapsedTimeMS()
        {
            return stopwatch.ElapsedMilliseconds;
        }
    }
}
