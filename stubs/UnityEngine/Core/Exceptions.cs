// Stand-in for UnityEngine.UnityException and UnityEngine.MissingComponentException.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public class MissingComponentException : SystemException
    {
        public MissingComponentException()
        {
        }
    }
}
