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
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }
    }
}
