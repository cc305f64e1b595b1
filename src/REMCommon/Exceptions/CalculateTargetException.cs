/*
 * An exception type with no message or data beyond the base Exception.
 */
using System;

namespace REMCommon.Exceptions
{
    public class CalculateTargetException : Exception
    {
        public CalculateTargetException() : base()
        {

        }
    }
}
