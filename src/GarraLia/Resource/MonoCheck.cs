using System;

namespace GarraLia.Resource
{
    public static class MonoCheck
    {
        /// <summary>
        /// True when the Mono runtime runs the program.
        /// </summary>
        public static bool IsRunning()
        {
            return Type.GetType("Mono.Runtime") != null;
        }
    }
}
