/*
 * Error raised by the secure part: an error ID from MyErrors, the part that raised it, where, and the stack.
 */
using System;

namespace secure
{
    public class CSecureException : Exception
    {
        public enum MyErrors : uint { ERROR_CONSTRUCTOR = 1, ERROR_NULL_PARAM, ERROR_FILE_NOT_FOUND, ERROR_INVALID_BOM, ERROR_DECRYPT }

        public uint ErrorID { get; private set; }
        public string Where { get; private set; }
        public string Stack { get; private set; }

        public CSecureException(uint id, string source, string where, string stack, Exception inner = null)
            : base(((MyErrors)id).ToString() + " in " + where, inner)
        {
            ErrorID = id; Source = source; Where = where; Stack = stack;
        }

        /// <summary>True when the exception's Source already starts with a known error ID and '|'.</summary>
        public static bool CheckErrorIDExists(Exception ex)
        {
            string s = ex.Source ?? "";
            int bar = s.IndexOf('|');
            return bar > 0 && Enum.IsDefined(typeof(MyErrors), uint.TryParse(s.Substring(0, bar), out uint id) ? id : 0u);
        }

        public static void Rethrow(Exception ex)
        {
            string s = ex.Source ?? "";
            int bar = s.IndexOf('|');
            uint id = bar > 0 && uint.TryParse(s.Substring(0, bar), out uint v) ? v : (uint)MyErrors.ERROR_DECRYPT;
            throw new CSecureException(id, bar > 0 ? s.Substring(bar + 1) : s, ex.TargetSite?.Name, ex.StackTrace, ex);
        }
    }
}
