/*
 * Exposes a fixed integer, as both an instance field and a constant, and the version string of the
 * assembly containing this class.
 */
using System;
using System.Reflection;			// For Assembly, AssemblyName, Version

namespace WelteVan
{
   public class DLLCheck
   {
      public int Intver = 239;
      public string Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      public const int intver = 239;
   }
}
