/*
 * A parameterless exception that unit validation throws after recording the failure reason in
 * State.
 */
using System;

namespace REX.Controls
{
    class UnitControlException : Exception
    {
        public UnitControlException()
            : base()
        {
        }

    }
}
