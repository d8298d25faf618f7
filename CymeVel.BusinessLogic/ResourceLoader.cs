/*
 * Reads embedded assembly resources by matching the end of their manifest names and returns them
 * as a stream, a byte array or text. The byte and text forms both build on the stream lookup.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CymeVel.BusinessLogic
{
    public static class ResourceLoader
    {
        public static Stream GetEmbeddedResourceStream(Assembly assembly, string resourceFileName)
        {
            // Matching ignores case and any namespace prefix, so configuration.json finds
            // Assets.configuration.json, and when several names match, the first one listed wins.
            var paths = assembly.GetManifestResourceNames()
                .Where(x => x.EndsWith(resourceFileName, StringComparison.CurrentCultureIgnoreCase))
                .ToArray();

            if (!paths.Any())
            {
                return null;
            }

            return assembly.GetManifestResourceStream(paths.First());
        }

        /// <summary>
        /// Returns null for a missing resource, otherwise the full content as a byte array.
        /// </summary>
        public static byte[] GetEmbeddedResourceBytes(Assembly assembly, string resourceFileName)
        {
            using var stm = GetEmbeddedResourceStream(assembly, resourceFileName);
            if (stm == null)
            {
                return null;
            }

            using (var ms = new MemoryStream())
            {
                stm.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public static string GetEmbeddedResourceString(Assembly assembly, string resourceFileName)
        {
            using (var stm = GetEmbeddedResourceStream(assembly, resourceFileName))
            {
                if (stm == null)
                {
                    // Unlike the byte form, a missing resource returns an empty string rather than
                    // null.
                    return string.Empty;
                }

                using (var sr = new StreamReader(stm))
                {
                    // The reader uses StreamReader's default encoding detection, which falls back
                    // to UTF-8.
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
