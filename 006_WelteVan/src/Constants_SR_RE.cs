/*
 * Two groups of name strings: RE_ names for a remote endpoint's active flag, IP address, UDP port,
 * Dmsg and Emsg flags, host name and user name, and INE_ names for an entry linking an IP to a
 * name.
 */
namespace WelteVan
{
   public class Constants_Remote_Endpoint
   {
      public const string NM_RE_Active = "RE_Active";
      public const string NM_RE_IP_Address = "RE_IP_Address";
      public const string NM_RE_UDP_Port = "RE_UDP_Port";
      public const string NM_RE_Dmsg = "RE_Dmsg";
      public const string NM_RE_Emsg = "RE_Emsg";
      public const string NM_RE_HostName = "RE_HostName";
      public const string NM_RE_UserName = "RE_UserName";
   }

   public class Constants_IP_Name
   {
      /// <summary>
      /// The entry name itself, followed by the names of its four parts.
      /// </summary>
      public const string NM_IP_Name_Entry = "IP_Name_Entry";
      public const string NM_INE_Active = "INE_Active";
      public const string NM_INE_IP = "INE_IP";
      public const string NM_INE_Name = "INE_Name";
      public const string NM_INE_MachineName = "INE_MachineName";
   }
}
