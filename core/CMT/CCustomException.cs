/*
 * Error raised by the tool with an error id, such as "ErrorUnAssigned00000", beside its message.
 */
using System;

namespace CMT.Base
{
    public class CCustomException : Exception
    {
        public string ErrorID { get; private set; }

        public CCustomException(string id, string msg) : this(id, msg, null)
        {
        }

        public CCustomException(string id, string msg, Exception inner) : base(msg, inner)
        {
            ErrorID = id;
        }
    }
}
