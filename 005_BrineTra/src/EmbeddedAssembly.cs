/*
 * Loads .NET assemblies stored as embedded resources of the running assembly and keeps them in a
 * static map keyed by assembly full name, which Get looks up. Load first tries to load straight
 * from the resource bytes. Only if that throws does it write the bytes to a file in the temp
 * folder, or reuse an existing file whose SHA-1 matches, and load from there. Get returns null
 * until some Load has added an entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace BrineTra
{
    public class EmbeddedAssembly
    {
        /// <summary>
        /// Created lazily by the first Load. Until then it stays null and Get returns null for
        /// every name.
        /// </summary>
        static Dictionary<string, Assembly> dic = null;

        public static void Load(string embeddedResource, string fileName)
        {
            if (dic == null) dic = new Dictionary<string, Assembly>();

            byte[] ba = null;
            Assembly asm = null;

            using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedResource))
            {
                // A wrong resource name yields a null stream, and that is turned into an exception
                // instead of being loaded.
                if (stm == null) throw new Exception(embeddedResource + " is not found in Embedded Resources.");

                ba = new byte[(int)stm.Length];
                stm.Read(ba, 0, (int)stm.Length);
                // Any exception from Assembly.Load or from Add, such as a full name already in the
                // map, is swallowed. Control then falls through to the temp-file path with ba
                // still holding the resource bytes.
                try
                {
                    asm = Assembly.Load(ba);
                    dic.Add(asm.FullName, asm);
                    return;
                }
                catch
                {
                }
            }

            bool fileOk = false;

            string tempFile = "";

            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                // Hex digest with the dashes stripped: 40 characters for SHA-1's 20 bytes. It is
                // compared as text with the temp file's digest.
                string fileHash = BitConverter.ToString(sha1.ComputeHash(ba)).Replace("-", string.Empty);

                // GetTempPath ends with a directory separator, so plain concatenation gives a full
                // file path.
                tempFile = Path.GetTempPath() + fileName;
                if (File.Exists(tempFile))
                {
                    byte[] bb = File.ReadAllBytes(tempFile);
                    string tempFileHash = BitConverter.ToString(sha1.ComputeHash(bb)).Replace("-", string.Empty);

                    if (fileHash == tempFileHash)
                    {
                        fileOk = true;
                    }
                    else
                    {
                        fileOk = false;
                    }
                }
                else
                {
                    fileOk = false;
                }
            }

            // The file is written only when it is missing or its hash differs, so a matching copy
            // left by an earlier run is loaded as it is.
            if (!fileOk)
            {
                File.WriteAllBytes(tempFile, ba);
            }

            asm = Assembly.LoadFile(tempFile);
            dic.Add(asm.FullName, asm);
        }

        public static Assembly Get(string assemblyFullName)
        {
            if (dic == null || dic.Count == 0) return null;

            if (dic.ContainsKey(assemblyFullName))
            {
                return dic[assemblyFullName];
            }

            return null;
        }
    }
}
