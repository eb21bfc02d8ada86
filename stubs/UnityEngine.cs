// Stand-in for the Unity engine, which no package registry serves: only what the game's scripts
// call. MonoBehaviour is a plain base class, and Debug writes its lines to standard output.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public static class Debug
    {
        public static void Log(object a)
        {
            Console.WriteLine(a);
        }

        public static void LogFormat(string a, params object[] b)
        {
            Console.WriteLine(a, b);
        }
    }
}
