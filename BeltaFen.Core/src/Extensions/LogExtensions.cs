using System;
using Newtonsoft.Json;

namespace BeltaFen.Core.Extensions
{
    public static class LogExtensions
    {
        /// <summary>
        /// Writes an exception, or the state of any other object, to the console.
        /// </summary>
        public static void LogError(this object value)
        {
            Console.WriteLine(value is Exception ? value.ToString() : JsonConvert.SerializeObject(value));
        }
    }
}
