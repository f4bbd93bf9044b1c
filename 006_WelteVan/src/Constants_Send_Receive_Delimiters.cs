/*
 * Single-character separator strings; the port and name delimiters are the same colon.
 */
namespace WelteVan
{
   public class Constants_Send_Receive_Delimiters
   {
      public const string IP_Delim = "-";	         // IP_Delim
      public const string Port_Delim = ":"; 				// Port_Delim
      public const string Name_Delim = ":"; 				// Name_Delim
   }
}
