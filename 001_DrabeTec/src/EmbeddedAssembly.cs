/*
 * Loads .NET assemblies stored as embedded resources and caches each one by its full name for
 * later lookup with Get. Load first tries to load the raw bytes in memory. If that fails, it
 * writes the bytes to a temp file when needed and loads that file instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace DrabeTec
{
    public class EmbeddedAssembly
    {
        /// <summary>
        /// Cache keyed by Assembly.FullName; it stays null until the first Load.
        /// </summary>
        static Dictionary<string, Assembly> dic;

        /// <summary>
        /// The stream length is cast to int, so the resource size must fit in an int.
        /// </summary>
        public static void Load(string embeddedResource, string fileName)
        {
            if (dic == null)
                dic = new Dictionary<string, Assembly>();

            byte[] ba = null;
            Assembly asm = null;
            bool fileOk = false;
            string tempFile = "";
            Assembly curAsm = Assembly.GetExecutingAssembly();
            using (Stream stm = curAsm.GetManifestResourceStream(embeddedResource))
            {
                if (stm == null)
                    throw new Exception(embeddedResource + " is not found in Embedded Resources.");

                ba = new byte[(int)stm.Length];
                stm.Read(ba, 0, (int)stm.Length);
                // If Assembly.Load or the cache Add throws, the empty catch moves on to the
                // temp-file path.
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
            fileOk = false;
            tempFile = "";

            // The SHA-1 hash of the resource bytes is compared with the hash of any existing temp
            // file, so a matching file is reused rather than written again.
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                string fileHash = BitConverter.ToString(sha1.ComputeHash(ba)).Replace("-", string.Empty);

                tempFile = Path.GetTempPath() + fileName;
                if (File.Exists(tempFile))
                {
                    byte[] bb = File.ReadAllBytes(tempFile);
                    string tmpHash = BitConverter.ToString(sha1.ComputeHash(bb)).Replace("-", string.Empty);

                    if (fileHash == tmpHash)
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
            if (!fileOk)
            {
                File.WriteAllBytes(tempFile, ba);
            }
            // The second Add throws if this full name is already cached.
            asm = Assembly.LoadFile(tempFile);
            dic.Add(asm.FullName, asm);
        }

        /// <summary>
        /// Returns null when nothing is cached or the name is unknown.
        /// </summary>
        public static Assembly Get(string assemblyFullName)
        {
            if (dic == null || dic.Count == 0)
                return null;

            if (dic.ContainsKey(assemblyFullName))
            {
                return dic[assemblyFullName];
            }
            return null;
        }
    }

}
