namespace WelteVan
{
    /// <summary>
    /// This file contains the key words used in the network messages.
    /// </summary>
    public class Constants_Network_Message
    {
        /// <summary>
        /// Every message type code below has exactly four characters, for example "mud1", "ivvc"
        /// and "init". The field names further down are not bound by this, as "clr" and "clock1"
        /// show.
        /// </summary>
        public const int NM_Type_Code_Size = 4;

        /// <summary>
        /// These header names carry the sender's address and port.
        /// </summary>
        public const string NM_HDR_IP_Address = "hdr_ip_address";
        public const string NM_HDR_UDP_Port = "hdr_udp_port";

        public const string NM_MUD1 = "mud1";
        public const string NM_MSC1 = "msc1";
        public const string NM_MRQ1 = "mrq1";

        /// <summary>
        /// Message type codes follow. Changing one breaks exchange with any peer that still uses
        /// the old text.
        /// </summary>
        public const string NM_MII1 = "mii1"; // Main show Catalog Item Input Message 
        public const string NM_MIR1 = "mir1"; // Remote show Catalog Item Input Message

        public const string NM_IVM1 = "ivm1"; // Inventory Item View Message Type
        public const string NM_IVA1 = "iva1"; // Inventory Item View ACK Message Type
        public const string NM_IVT1 = "ivt1"; // Inventory Item View Terminate Message Type
        public const string NM_IVC1 = "ivc1"; // Inventory Item View Cleanup Message Type
        /// <summary>
        /// These three header types differ only in their final digit.
        /// </summary>
        public const string NM_IVH1 = "ivh1"; // Inventory Item View Header Type
        public const string NM_IVH2 = "ivh2"; // Inventory Item View Header Type
        public const string NM_IVH3 = "ivh3"; // Inventory Item View Header Type
        public const string NM_IVZ1 = "ivz1"; // Offschedule bid item message
        public const string NM_IVP1 = "ivp1"; // Offschedule bid item placement message
        public const string NM_IVVC = "ivvc"; // VSKU Item Message
        public const string NM_IVVE = "ivve"; // VSKU Item Message

        public const string NM_MIW1 = "miw1"; // Inventory Item Watch Message

        public const string NM_MCCA = "mcca"; // CCView Message (main to show)
        public const string NM_MCCC = "mccc"; // CCView Click Message (show to main)
        public const string NM_MCCE = "mcce"; // CCView ECC message (main to show)
        public const string NM_MCCI = "mcci"; // CCView ItemInfo (main to show)

        public const string NM_BDII = "bdii"; // Live Bid Item Info Message BID to SHOW
        public const string NM_BDSB = "bdsb"; // Send bid to show operator
        /// <summary>
        /// NM_Bid_Amount_Bid below has the same text, "bdab". One names a message type and the
        /// other a field, so they must not be matched against the same set of names.
        /// </summary>
        public const string NM_BDAB = "bdab"; // Alter bid from show operator
        public const string NM_BDUD = "bdud"; // Bid device send UDs

        public const string NM_HMH1 = "hmh1"; // General host message
        public const string NM_HMHF = "hmhf"; // Special fixed message from host

        public const string NM_CHM1 = "chm1"; // INTERNAL Chat text message
        public const string NM_CHX1 = "chx1"; // EXTERNAL Chat text message

        public const string NM_INIT = "init";
        public const string NM_KLVE = "klve";

        public const string NM_ACK1 = "ack1";

        public const string NM_TERM = "term";

        public const string NM_IPRL = "iprl";
        public const string NM_IPUD = "ipud";
        public const string NM_IPDL = "ipdl";
        public const string NM_IPAD = "ipad";

        /// <summary>
        /// Field names used inside messages follow. Each must stay distinct from the others within
        /// the same message.
        /// </summary>
        public const string NM_Clear = "clr";
        public const string NM_Sequence = "seq";
        public const string NM_Host_Name = "host";
        public const string NM_IP_Address = "ip";
        public const string NM_Date = "dt";
        public const string NM_Time = "tm";
        public const string NM_Serial_Number = "sn";
        public const string NM_Revision = "rv";
        public const string NM_MainShow = "ms";
        public const string NM_AltShow = "as";
        public const string NM_Item_Number = "item";
        public const string NM_Item_VSKU = "vsku";
        public const string NM_Item_List = "list";
        public const string NM_Item_Target = "targ";
        public const string NM_Item_Price = "prce";
        public const string NM_Item_Special_Price = "sppr";
        public const string NM_Special_Price_Active = "spa";
        public const string NM_Header_List_Price = "hdlp";
        public const string NM_Header_Price = "hdpr";
        public const string NM_Header_Special_Price = "hdsp";
        public const string NM_Item_Description = "desc";
        public const string NM_Quantity = "quan";
        public const string NM_Remaining = "rmg";
        public const string NM_Live = "live";
        public const string NM_Clock1 = "clock1";
        public const string NM_Clock2 = "clock2";
        public const string NM_Host_Message = "hostmsg";
        public const string NM_Art_Size_X = "asx";
        public const string NM_Art_Size_Y = "asy";
        public const string NM_AV_Lot_Number = "avln";
        public const string NM_AV_Audio = "ava";
        public const string NM_AV_Video = "avv";
        public const string NM_Title = "tl";
        public const string NM_Customer_Name = "name";
        public const string NM_Customer_State = "st";
        public const string NM_Customer_Phone_Number = "ph";
        public const string NM_Customer_Profile_New = "cn";
        public const string NM_Customer_Profile_Regular = "cr";
        public const string NM_Customer_Profile_VIP = "cv";
        public const string NM_Request_Ring = "rqr";
        public const string NM_Request_SemiMount = "rqsm";
        public const string NM_Request_NecklacePendant = "rqnp";
        public const string NM_Request_Bracelet = "rqb";
        public const string NM_Request_Earrings = "rqe";
        public const string NM_Request_BroochPin = "rqbp";
        public const string NM_Request_Turntable_Number = "tn";
        public const string NM_Request_Backdrop = "bd1";
        public const string NM_Request_Sidedrop = "sd1";
        public const string NM_Request_Description = "ds";
        public const string NM_Request_Notes = "nt";
        public const string NM_Customer_ON_THE_PHONE = "cop";
        public const string NM_Customer_NOT_ON_THE_PHONE = "cnop";
        public const string NM_Request_Price_Range = "pr";
        public const string NM_Operator = "op";
        public const string NM_Agents_Logged_In = "ali";
        public const string NM_Agents_On_Calls = "aoc";
        public const string NM_Available_Agents = "aa";
        public const string NM_Calls_In_Queue = "ciq";
        public const string NM_Longest_Wait_Time = "lwt";
        public const string NM_Number_Of_Calls = "noc";
        public const string NM_Clear_Calls = "cc";
        public const string NM_Call_Info = "ci";
        public const string NM_From = "from";
        public const string NM_To = "to";
        public const string NM_Duration = "duration";
        public const string NM_Direction = "direction";
        public const string NM_Status = "status";
        public const string NM_Status_Text = "sttxt";

        /// <summary>
        /// Bid field names share the "bd" prefix with the bid message types above.
        /// </summary>
        public const string NM_Bid_Item_No = "bdin";
        public const string NM_Bid_Lot_No = "bdln";
        public const string NM_Bid_Item_Description = "bdid";
        public const string NM_Bid_Agent_Name = "bdan";
        public const string NM_Bid_Amount_Bid = "bdab";
        public const string NM_Bid_Current_Bid = "bdcb";
        public const string NM_Bid_Customer_Out = "bdco";
    }
}
