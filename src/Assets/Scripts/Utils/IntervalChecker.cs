using System;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Tells when an interval of real time has passed since it was made or reset
    /// </summary>
    public class IntervalChecker
    {
        private readonly TimeSpan _interval;
        private double _begin;

        public IntervalChecker(TimeSpan interval)
        {
            _interval = interval;
            Reset();
        }

        /// <param name="specWaight">true: the next interval starts at once; false: waits for Reset()</param>
        public bool CheckElapsed(bool specWaight = true)
        {
            if (Time.realtimeSinceStartupAsDouble - _begin < _interval.TotalSeconds)
            {
                return false;
            }
            if (specWaight)
            {
                Reset();
            }
            return true;
        }

        public void Reset()
        {
            _begin = Time.realtimeSinceStartupAsDouble;
        }
    }
}
