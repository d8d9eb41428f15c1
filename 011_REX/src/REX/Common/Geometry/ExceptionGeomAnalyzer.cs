/*
 * Carries an EGeomResult out of geometry analysis as an exception, as the loop breaker does for
 * InfiniteLoop.
 */
using System;
using REX.Common;

namespace REX.Common.Geometry
{
    class ExceptionGeomAnalyzer : Exception
    {
        /// <summary>
        /// The result that stopped the analysis; no message is passed to the base Exception.
        /// </summary>
        public EGeomResult error;

        /// <summary>
        /// constructor of ExceptionGeomAnalyzer
        /// </summary>
        public ExceptionGeomAnalyzer(EGeomResult in_error)
        {
            error = in_error;
        }
    }
}
