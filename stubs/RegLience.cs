// Stand-in for the licence server: it holds no keys and refuses every licence, so the app
// stays unregistered (Global.g_register false) and keeps its channel limit.
using System;

namespace BelsaLor
{
    public static class RegLience
    {
        public static bool CheckLicense() { return false; }
        public static string Load_SerialNum() { return Environment.MachineName; }
        public static bool Save_License(string key) { return false; }
    }
}
