/*
 * Defines an exception type that adds no state; its constructors pass the message and inner
 * exception straight to System.Exception.
 */
using System;
using System.Windows.Forms;

namespace REX.Common
{
    /// <summary>
    /// This class represents user defined exception.
    /// </summary>
    public class REXException : System.Exception
    {
        public REXException() : base() { }
        public REXException(string message) : base(message) { }
        public REXException(string message, System.Exception inner) : base(message, inner) { }
    }
}
