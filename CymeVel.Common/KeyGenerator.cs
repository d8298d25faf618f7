using System;
using System.Text;

namespace CymeVel.Common
{
    public static class KeyGenerator
    {
        private const string Chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private static readonly Random Random = new Random();

        /// <summary>
        /// A random string of letters and digits of the given length.
        /// </summary>
        public static string GetUniqueKey(int size)
        {
            var key = new StringBuilder(size);

            lock (Random)
            {
                for (var i = 0; i < size; i++) key.Append(Chars[Random.Next(Chars.Length)]);
            }

            return key.ToString();
        }
    }
}
