/*
 * Default settings and name strings for network setup. The defaults cover enable flags, a remote
 * IP address, and one local and one remote UDP port per service. The NM_ constants are name
 * strings in the same style as the header names Config_File matches against parsed fields, so
 * changing a string's text stops it matching an entry stored under the old text.
 */
namespace WelteVan
{
   public class Constants_IPSetup
   {
      /// <summary>
      /// Networking and broadcast both default to on.
      /// </summary>
      public const bool Network_Enable_Default					= true;
      public const bool IP_Broadcast_Enable_Default			= true;

      public const string Remote_IP_Address_Default				= "0.0.0.0";

      /// <summary>
      /// Local defaults run from 13132 to 13140, one per service; every value fits the ushort range
      /// of 0 to 65535.
      /// </summary>
      public const ushort Local_UDP_Port_Item_Input_Default		= 13132;
      public const ushort Local_UDP_Port_Item_Request_Default	= 13133;
      public const ushort Local_UDP_Port_Item_View_Default		= 13134;
      public const ushort Local_UDP_Port_Item_Watch_Default		= 13135;
      public const ushort Local_UDP_Port_CCView_Default			= 13136;
      /// <summary>
      /// This has the same number as the CCView port, so the view and its receiver share 13136
      /// instead of taking separate ports.
      /// </summary>
      public const ushort Local_UDP_Port_CCView_Receiver_Default	= 13136;
      public const ushort Local_UDP_Port_Bidding_Default		= 13137;
      public const ushort Local_UDP_Port_Host_Messaging_Default	= 13138;
      public const ushort Local_UDP_Port_Chat_Default			= 13139;
      /// <summary>
      /// The DLL test port has no NM_ name string below.
      /// </summary>
      public const ushort Local_UDP_Port_DLL_Test				= 13140;

      /// <summary>
      /// Each remote default equals the local default for the same service, so both ends left on
      /// defaults use matching port numbers.
      /// </summary>
      public const ushort Remote_UDP_Port_Item_Input_Default	= 13132;
      public const ushort Remote_UDP_Port_Item_Request_Default	= 13133;
      public const ushort Remote_UDP_Port_Item_View_Default		= 13134;
      public const ushort Remote_UDP_Port_Item_Watch_Default		= 13135;
      public const ushort Remote_UDP_Port_CCView_Default			= 13136;
      public const ushort Remote_UDP_Port_CCView_Receiver_Default= 13136;
      public const ushort Remote_UDP_Port_Bidding_Default		= 13137;
      public const ushort Remote_UDP_Port_Host_Messaging_Default= 13138;
      public const ushort Remote_UDP_Port_Chat_Default			= 13139;
      public const ushort Remote_UDP_Port_DLL_Test				= 13140;

      /// <summary>
      /// Both remote message flags default to on.
      /// </summary>
      public const bool Remote_Dmsg_Default						= true;
      public const bool Remote_Emsg_Default						= true;

      public const bool Enable_Send_Default						= true;
      public const bool Enable_Receive_Default					= true;
      /// <summary>
      /// Item view, chat and chat echo default to off, unlike sending and receiving.
      /// </summary>
      public const bool Enable_Item_View_Default				= false;
      public const bool Enable_Chat_Default						= false;
      public const bool Chat_Echo_Default						= false;

      /// <summary>
      /// Entry names for the remote settings of each service; the plain name has no service suffix.
      /// </summary>
      public const string NM_IP_Remote_Entry					= "IP_Remote_Entry"; 
      public const string NM_IP_Remote_Entry_Item_Input			= "IP_Remote_Entry_Item_Input"; 
      public const string NM_IP_Remote_Entry_Item_Request		= "IP_Remote_Entry_Item_Request"; 
      public const string NM_IP_Remote_Entry_Item_View		= "IP_Remote_Entry_Item_View"; 
      public const string NM_IP_Remote_Entry_Item_Watch		= "IP_Remote_Entry_Item_Watch"; 
      public const string NM_IP_Remote_Entry_Bidding			= "IP_Remote_Entry_Bidding"; 
      /// <summary>
      /// The stored text is IP_Remote_Entry_Messaging, without the Host part that the constant's
      /// name carries.
      /// </summary>
      public const string NM_IP_Remote_Entry_Host_Messaging	= "IP_Remote_Entry_Messaging"; 
      public const string NM_IP_Remote_Entry_Chat				= "IP_Remote_Entry_Chat";

      public const string NM_Enable_Item_View				= "Enable_Item_View";
      public const string NM_Enable_Chat						= "Enable_Chat";
      public const string NM_Chat_Echo							= "Chat_Echo";
      /// <summary>
      /// Broadcast names cover the plain switch and the item view, item watch, bidding, host
      /// messaging and chat services, but not item input or item request.
      /// </summary>
      public const string NM_IP_Broadcast_Enable				= "IP_Broadcast_Enable";
      public const string NM_IP_Broadcast_Enable_Item_View	= "IP_Broadcast_Enable_Item_View";
      public const string NM_IP_Broadcast_Enable_Item_Watch	= "IP_Broadcast_Enable_Item_Watch";
      public const string NM_IP_Broadcast_Enable_Bidding		= "IP_Broadcast_Enable_Bidding";
      public const string NM_IP_Broadcast_Enable_Host_Messaging	= "IP_Broadcast_Enable_Host_Messaging";
      public const string NM_IP_Broadcast_Enable_Chat		= "IP_Broadcast_Enable_Chat";

      /// <summary>
      /// Per-remote names: active flag, address, a plain port, and one port name per service,
      /// including CCView.
      /// </summary>
      public const string NM_Remote_Active					= "Remote_Active";
      public const string NM_Remote_IP_Address				= "Remote_IP_Address";
      public const string NM_Remote_UDP_Port					= "Remote_UDP_Port";
      public const string NM_Remote_UDP_Port_Item_Input			= "Remote_UDP_Port_Item_Input";
      public const string NM_Remote_UDP_Port_Item_Request		= "Remote_UDP_Port_Item_Request";
      public const string NM_Remote_UDP_Port_Item_View		= "Remote_UDP_Port_Item_View";
      public const string NM_Remote_UDP_Port_Item_Watch		= "Remote_UDP_Port_Item_Watch";
      public const string NM_Remote_UDP_Port_CCView			= "Remote_UDP_Port_CCView";
      public const string NM_Remote_UDP_Port_Bidding			= "Remote_UDP_Port_Bidding";
      public const string NM_Remote_UDP_Port_Host_Messaging	= "Remote_UDP_Port_Host_Messaging";
      public const string NM_Remote_UDP_Port_Chat			= "Remote_UDP_Port_Chat";

      /// <summary>
      /// Names for the two remote message flags whose defaults are defined above.
      /// </summary>
      public const string NM_Remote_Dmsg						= "Remote_Dmsg";
      public const string NM_Remote_Emsg						= "Remote_Emsg";

      /// <summary>
      /// Local port names follow the same suffix scheme as the remote port names.
      /// </summary>
      public const string NM_Local_UDP_Port					= "Local_UDP_Port";
      public const string NM_Local_UDP_Port_Item_Input		= "Local_UDP_Port_Item_Input";
      public const string NM_Local_UDP_Port_Item_Request		= "Local_UDP_Port_Item_Request";
      public const string NM_Local_UDP_Port_Item_View		= "Local_UDP_Port_Item_View";
      public const string NM_Local_UDP_Port_Item_Watch		= "Local_UDP_Port_Item_Watch";
      public const string NM_Local_UDP_Port_CCView			= "Local_UDP_Port_CCView";
      public const string NM_Local_UDP_Port_Bidding			= "Local_UDP_Port_Bidding";
      public const string NM_Local_UDP_Port_Host_Messaging	= "Local_UDP_Port_Host_Messaging";
      public const string NM_Local_UDP_Port_Chat			= "Local_UDP_Port_Chat";

      /// <summary>
      /// Names for the send and receive switches, whose defaults are both true.
      /// </summary>
      public const string NM_Enable_Send						= "Enable_Send";
      public const string NM_Enable_Receive					= "Enable_Receive";
   }
}
