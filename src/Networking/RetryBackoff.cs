using System;

namespace Lanvania.Common.Networking
{
    /// <summary>
    /// This class returns a millisecond value in the form of a number (double) when calling Next.
    /// The values follow an S-shaped (logistic) curve that starts at the start value given to the constructor
    /// and reaches the end value after the given number of steps.
    /// </summary>
    public class RetryBackoff
    {
            /// <summary>
            /// Fixed at construction. Only _CurrentStep and _Currentms change, and both only inside
            /// IncrementStep.
            /// </summary>
            private double _Startms;
            private int _NumSteps;
            private double _Endms;
            private int _CurrentStep;
            private double _Currentms;
            private double _boundary;

            private const double MaxWaitMin = 30;
            private const double MinWaits = 1;
            private const double ms = 1000;
        /// <summary>
        /// Constructor that initializes the RetryBackoff.  Starting value, startms, is the time in milliseconds that the first Next will return
        /// (with a single step, the first Next already returns endms).
        /// 
        /// NumSteps is the number of times Next will be called until it returns endms.  After that, Next keeps returning endms.
        /// 
        /// The boundary determines how steep the curve between startms and endms is (larger values give a steeper middle section).
        /// </summary>
        /// <param name="startms">Number of milliseconds to return for the first Next call</param>
        /// <param name="currentStep">The current step which will be used to determine the next wait duration</param>
        /// <param name="numSteps">Number of steps until the wait is equal to Endms</param>
        /// <param name="endms">The ending timeout time in milliseconds</param>
        /// <param name="boundary">Determines the nonlinear growth from startms to endms</param>
        public RetryBackoff(double startms, int numSteps, double endms, int currentStep = 0, double boundary = 6)
        {
            if (numSteps < currentStep)
            {
                // currentStep equal to numSteps is allowed. In that case every Next returns Endms.
                throw new ArgumentException("current step must be less than numSteps", "currentStep");
            }
            this._Startms = startms;
            this._NumSteps = numSteps;
            this._Endms = endms;
            // Starts from zero and replays the steps so that _Currentms holds the value for the
            // last replayed step. With currentStep k, the first Next then returns the step-k
            // value.
            this._CurrentStep = 0;
            this._boundary = boundary;
            while (_CurrentStep < currentStep)
            {
                IncrementStep();
            }
        }

        private void IncrementStep()
        {
            // Once _CurrentStep reaches NumSteps nothing changes, so Next keeps returning the last
            // value, which is Endms.
            if (_CurrentStep < this._NumSteps)
            {
                // Maps steps 0 to NumSteps-1 linearly onto -boundary to +boundary. With boundary 6
                // and 5 steps, x is -6, -3, 0, 3, 6. A single step is the last one, at +boundary.
                var x = _NumSteps > 1 ? -_boundary + ((2 * _boundary * _CurrentStep) / (_NumSteps - 1)) : _boundary;
                // The logistic value at -boundary, about 0.00247 for boundary 6. Subtracting it
                // and dividing by (1 - 2*bottom) stretches the curve so t is exactly 0 at the
                // first step and exactly 1 at the last.
                var bottomofT = (1.0 / (1.0 + Math.Exp(Math.Abs(_boundary))));
                var logistic = 1.0 / (1.0 + Math.Exp(-x));
                var t = (logistic - bottomofT) / (1.0 - 2.0 * bottomofT);
                // Example: start 1000, end 30000, 5 steps gives about 1000, 2311, 15500, 28689 and
                // 30000 ms.
                this._Currentms = t * (this._Endms - this._Startms) + this._Startms;
                _CurrentStep++;
            }
        }
        /// <summary>
        /// Returnes the next wait time in milliseconds.
        /// (This starts with the first wait time for Current Step equal to 0)
        /// </summary>
        public double Next
        {
            get
            {
                IncrementStep();
                // Each read advances the step, so reading Next for logging or debugging also
                // consumes a retry step.
                return this._Currentms;
            }
        }
    }
}
