/*
 * Holds the program's fixed values as compile-time constants in one class with no methods and no
 * state. Most entries are text keys and enum-like values that other code compares against or
 * writes out: element types and roles, layout property names, alignment and movement values, log
 * codes, and database profile keys. Other entries are file-dialog filters, product identity
 * strings, default sizes and flags, zero-based field positions, and a corner bit mask. Because
 * `const` values are copied into the calling code when it is compiled, every project that reads a
 * changed value must be rebuilt. If a string here has already been saved to disk, changing it
 * means older stored data no longer compares equal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BrineTra {
    /// <summary>
    /// Every member is a `const`, and a `const` is implicitly static, so callers use
    /// `Constants.Name` without an instance. A `const` can also refer to another `const` declared
    /// further down, as the move defaults and designer names do.
    /// </summary>
    public class Constants {
        public const string Product_Group = "QUARILIX-NDI";
        public const string Product_Family = "QUARILIX-NDI";
        public const string Product_Name = "Graphic_Control";
        /// <summary>
        /// This version string and ProductVersion are separate literals with the same value, so a
        /// version bump has to edit both.
        /// </summary>
        public const string Product_Version = "1.4.33";
        public const string ProductName = "TVGINDI";
        public const string ProductVersion = "1.4.33";
        /// <summary>
        /// The trailing space is part of the value. Appending a version string gives text such as
        /// "TVGINDI Version 1.4.33", with exactly one space before the number.
        /// </summary>
        public const string ConfigFilePrefix = "TVGINDI Version ";

        public const string name_LayoutListEntry = "LayoutListEntry";
        public const string name_AspectRatio = "AspectRatio";
        public const string name_Protect_4x3 = "Protect_4x3";

        /// <summary>
        /// Dialog filters use the WinForms format: a description and its pattern are separated by
        /// '|', pairs are chained with further '|' characters, and several patterns inside one pair
        /// are separated by ';'. This value and filter_open_tvg are identical.
        /// </summary>
        public const string filter_tvg = "Old TVG Layout Files (*.tvg)|*.tvg";
        public const string filter_open_tvg = "Old TVG Layout Files (*.tvg)|*.tvg";
        public const string filter_open_tvgx = "New TVG Layout Files (*.tvgx)|*.tvgx";
        /// <summary>
        /// This filter has three pairs. The dialog's 1-based FilterIndex is 1 for both extensions,
        /// 2 for .tvgx only and 3 for .tvg only, so any code that reads FilterIndex depends on this
        /// order.
        /// </summary>
        public const string filter_open_tvgx_all = "All TVG Layout Files (*.tvgx; *.tvg)|*.tvgx;*.tvg|New TVG Layout Files(*.tvgx)|*.tvgx|Old TVG Layout Files (*.tvg)|*.tvg";
        public const string filter_saveas_tvg = "Old TVG Layout File (*.tvg)|*.tvg";
        public const string filter_saveas_tvgx = "New TVG Layout File (*.tvgx)|*.tvgx";
        /// <summary>
        /// Two pairs: FilterIndex 1 selects .tvgx and FilterIndex 2 selects .tvg. The .tvgx entry
        /// comes first, so it is the default when FilterIndex is left at 1.
        /// </summary>
        public const string filter_saveas_tvgx_all = "New TVG Layout File (*.tvgx)|*.tvgx|Old TVG Layout File (*.tvg)|*.tvg";
        /// <summary>
        /// Both extensions include the leading dot, which is the form Path.GetExtension returns.
        /// ".tvgx" does not end with ".tvg", so a suffix check tells the two apart.
        /// </summary>
        public const string file_extension_tvg = ".tvg";
        public const string file_extension_tvgx = ".tvgx";
        public const string filter_txt = "Text Files (*.txt)|*.txt";
        /// <summary>
        /// The second pair's "*.*" pattern matches every file, letting the user pick files without
        /// a .txt extension.
        /// </summary>
        public const string filter_txt_all = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
        /// <summary>
        /// One pair with five image patterns separated by ';'.
        /// </summary>
        public const string sourceFileDialogFilter = "Image files (*.bmp; *.gif; *.jpg; *.jpeg; *.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
        public const string LogFileSuffix = ".slg";
        /// <summary>
        /// This is a carriage return followed by a line feed, the same as Environment.NewLine on
        /// Windows.
        /// </summary>
        public const string Line_Break = "\r\n";

        public const Int32 PWL = 100; //pro window level

        public const string name_LL1_Text = "LL1_Text";
        public const string name_LL2_Text = "LL2_Text";
        public const string name_LR_Logo = "LR_Logo";
        public const string name_Bug_Multi = "Bug_Multi";
        /// <summary>
        /// This value goes with the key name_Bug_Multi above it. The same pairing of a name_ key
        /// with a default_ value is used for Monitor_Index and for the scale settings further down.
        /// </summary>
        public const bool default_Bug_Multi = false;
        public const string name_Save_Layout_Without_Asking = "Save_Layout_Without_Asking";
        public const string name_PXMode_Test = "PXMode_Test";
        public const string name_CMD_Pair = "CMD_Pair";
        public const string name_CMD_Key_Entry = "CMD_Key_Entry";
        public const string name_CMD_Key_Name = "CMD_Key_Name";
        public const string name_CMD_Key_KeyValue = "CMD_Key_KeyValue";
        public const string name_CMD_Key_Floating = "CMD_Key_Floating";
        public const string name_CMD_KeysEnabled = "CMD_Keys_Enabled";
        public const string name_Monitor_Index = "Monitor_Index";
        /// <summary>
        /// The default monitor index is 1, not 0. The meaning of the number depends on the code
        /// that uses it.
        /// </summary>
        public const int default_Monitor_Index = 1;

        public const string name_item_GR_Path = "";
        public const string name_price_GR_Path = "";
        public const string name_desc_GR_Path = "";
        public const string name_list_GR_Path = "";
        public const string name_l3_GR_Path = "";
        public const string name_ll3_GR_Path = "";

        /// <summary>
        /// Padding_X and Padding_Y are written as integer literals, and C# converts them to float
        /// implicitly. The fractional values below need the F suffix, because a literal such as 0.2
        /// is a double and cannot initialise a float const.
        /// </summary>
        public const float Padding_X = 5;
        public const float Padding_Y = 1;

        public const float Padding_Left = 0.2F;
        public const float Padding_Right = 0.2F;
        public const float Padding_Top = 0.5F;
        public const float Padding_Bottom = 0.5F;

        /// <summary>
        /// This is a float fraction with the F suffix, separate from the four paddings above.
        /// </summary>
        public const float SideMarginAdjustment = 0.03F;

        // Element Types
        public const string ET_ItemInfo = "ItemInfo";
        /// <summary>
        /// ET_None and ER_None are both "None", as are SplitNone, ItemInfoFormat_None,
        /// ItemInfoBarType_None and Move_None. The string alone therefore does not show which set a
        /// "None" came from.
        /// </summary>
        public const string ET_Text = "Text";
        public const string ET_Image = "Image";
        public const string ET_Clock = "Clock";
        public const string ET_Crawl = "Crawl";
        public const string ET_TopCrawl = "TopCrawl";
        public const string ET_Spacer = "Spacer";
        public const string ET_None = "None";

        // Element Roles
        public const string ER_None = "None";
        /// <summary>
        /// The Main_ and Alt_ roles form two matching sets of ten: item number, description, list
        /// header and price, header and price, special header and price, and two increments. These
        /// role strings equal the name_DC_Ext_ strings with the same suffixes, so either constant
        /// matches the same text.
        /// </summary>
        public const string ER_Main_ItemNumber = "Main_ItemNumber";
        public const string ER_Main_Description = "Main_Description";
        public const string ER_Main_ListPriceHeader = "Main_ListPriceHeader";
        public const string ER_Main_ListPrice = "Main_ListPrice";
        public const string ER_Main_PriceHeader = "Main_PriceHeader";
        public const string ER_Main_Price = "Main_Price";
        public const string ER_Main_SpecialPriceHeader = "Main_SpecialPriceHeader";
        public const string ER_Main_SpecialPrice = "Main_SpecialPrice";
        public const string ER_Main_Increments_1 = "Main_Increments_1";
        public const string ER_Main_Increments_2 = "Main_Increments_2";
        /// <summary>
        /// BottomMessage is shared: ItemInfoBarType_BotMess and name_DC_Ext_Main_BottomMessage hold
        /// the same text.
        /// </summary>
        public const string ER_BottomMessage = "BottomMessage";
        /// <summary>
        /// The role for a spacer is "Spacer", but the external name of the designer's item-info
        /// spacer is "ItemInfoSpacer", so the two do not compare equal.
        /// </summary>
        public const string ER_Spacer = "Spacer";
        public const string ER_Alt_ItemNumber = "Alt_ItemNumber";
        public const string ER_Alt_Description = "Alt_Description";
        public const string ER_Alt_ListPriceHeader = "Alt_ListPriceHeader";
        public const string ER_Alt_ListPrice = "Alt_ListPrice";
        public const string ER_Alt_PriceHeader = "Alt_PriceHeader";
        public const string ER_Alt_Price = "Alt_Price";
        public const string ER_Alt_SpecialPriceHeader = "Alt_SpecialPriceHeader";
        public const string ER_Alt_SpecialPrice = "Alt_SpecialPrice";
        public const string ER_Alt_Increments_1 = "Alt_Increments_1";
        public const string ER_Alt_Increments_2 = "Alt_Increments_2";
        public const string ER_LowerThird = "LowerThird";
        public const string ER_Phone = "Phone";
        public const string ER_Website = "Website";
        public const string ER_Crawl = "Crawl";
        public const string ER_TopCrawl = "TopCrawl";
        public const string ER_Logo = "Logo";
        public const string ER_SaleBug = "SaleBug";
        public const string ER_LowerBug = "LowerBug";
        public const string ER_QRCode = "QRCode";
        public const string ER_Clock = "Clock";
        /// <summary>
        /// This value contains a '/' and spaces, unlike the underscore-joined role strings above
        /// it.
        /// </summary>
        public const string Main_Alt_ExtName = "Main/Alt Area";

        // Designer Non-Persistent Controls
        public const string DDCNP = "DDCNP_";
        /// <summary>
        /// DDCNP is "DDCNP_" and DCNP is "DCNP_". A name such as "DDCNP_SaleBug" does not start
        /// with "DCNP_", so a prefix test on one does not catch the other.
        /// </summary>
        public const string DCNP = "DCNP_";
        /// <summary>
        /// "D4" is the standard numeric format that pads an integer to at least four digits. For
        /// example, DCNP + 7.ToString(DCNPFormatString) gives "DCNP_0007", while 12345 keeps all
        /// five digits.
        /// </summary>
        public const string DCNPFormatString = "D4";

        // default values for a new element
        public const string NewElementDefaultCrawlWidth = @"451";
        public const string NewElementDefaultCrawlHeight = @"26";
        /// <summary>
        /// The font sizes use '.' as the decimal mark, so parsing them as decimals depends on the
        /// culture the reader uses.
        /// </summary>
        public const string NewElementDefaultCrawlFontSize = @"15.0";
        public const string NewElementDefaultImageWidth = @"187";
        public const string NewElementDefaultImageHeight = @"140";
        public const string NewElementDefaultTextWidth = @"194";
        public const string NewElementDefaultTextHeight = @"28";
        public const string NewElementDefaultTextFontSize = @"15.0";
        public const string NewElementDefaultItemInfoWidth = @"147";
        public const string NewElementDefaultItemInfoHeight = @"21";
        public const string NewElementDefaultClockWidth = @"100";
        public const string NewElementDefaultClockHeight = @"100";
        public const string NewElementDefaultSpacerWidth = @"147";
        public const string NewElementDefaultSpacerHeight = @"10";
        /// <summary>
        /// These move defaults refer to the Move_ strings declared near the end of the class. A new
        /// element by default opens with "Down", closes with "Up", and uses "None" for show, hide
        /// and both updates.
        /// </summary>
        public const string NewElementDefaultMoveTypeShow = Constants.Move_None;
        public const string NewElementDefaultMoveTypeHide = Constants.Move_None;
        public const string NewElementDefaultMoveTypeOpen = Constants.Move_Down;
        public const string NewElementDefaultMoveTypeClose = Constants.Move_Up;
        public const string NewElementDefaultMoveTypeUpdate1 = Constants.Move_None;
        public const string NewElementDefaultMoveTypeUpdate2 = Constants.Move_None;
        /// <summary>
        /// This is an int, unlike the string defaults above it. The unit depends on the code that
        /// uses it.
        /// </summary>
        public const int NewElementDefaultMoveTime = 120;
        /// <summary>
        /// With this set to false, a new element is not marked as normally hidden.
        /// </summary>
        public const bool NewElementDefaultNormallyHidden = false;

        // element prototype default alignment
        public const string Align_X_Left = "Align_X_Left";
        public const string Align_X_Center = "Align_X_Center";
        public const string Align_X_Right = "Align_X_Right";
        public const string Align_Y_Top = "Align_Y_Top";
        public const string Align_Y_Center = "Align_Y_Center";
        public const string Align_Y_Bottom = "Align_Y_Bottom";
        /// <summary>
        /// The defaults point back at the constants above, so a new element starts aligned left and
        /// top.
        /// </summary>
        public const string default_Align_X = Align_X_Left;
        public const string default_Align_Y = Align_Y_Top;

        //scale-related
        public const string name_DisplayWindowScale = "Display_Window_Scale";
        /// <summary>
        /// Each scale setting has a key and a default. Both default scales are 1.0.
        /// </summary>
        public const Double defaultDisplayWindowScale = 1.0;

        public const string name_DisplayGraphicsScale = "Display_Graphics_Scale";
        public const Double defaultDisplayGraphicsScale = 1.0;

        public const string name_DisplayGraphicsSizeAuto = "Display_Graphics_Size_Auto";
        /// <summary>
        /// Of the three graphics-size flags, only Auto defaults to true, so exactly one mode is on
        /// when all three defaults are applied.
        /// </summary>
        public const Boolean defaultDisplayGraphicsSizeAuto = true;

        public const string name_DisplayGraphicsSizeFixed = "Display_Graphics_Size_Fixed";
        public const Boolean defaultDisplayGraphicsSizeFixed = false;

        public const string name_DisplayGraphicsSizeScaled = "Display_Graphics_Size_Scaled";
        public const Boolean defaultDisplayGraphicsSizeScaled = false;

        /// <summary>
        /// The item preview default is 0.98, slightly below the 1.0 used for the window and
        /// graphics scales.
        /// </summary>
        public const double defaultItemPreviewScale = 0.98;

        /// <summary>
        /// Both enable flags default to true.
        /// </summary>
        public const Boolean defaultDisplayWindowScaleEnable = true;
        public const Boolean defaultItemPreviewScaleEnable = true;

        // currently selected layout arrangement
        public const string Arrangement01 = "Arrangement01";
        public const string Arrangement02 = "Arrangement02";
        public const string Arrangement03 = "Arrangement03";
        public const string Arrangement04 = "Arrangement04";
        public const string Arrangement05 = "Arrangement05";
        public const string Arrangement06 = "Arrangement06";
        public const string Arrangement07 = "Arrangement07";
        public const string Arrangement08 = "Arrangement08";
        public const string Arrangement09 = "Arrangement09";

        // Status of Dual Main Window
        public const string SplitNone = "None";
        public const string SplitFloat = "Float";
        public const string SplitFixed = "Fixed";
        public const string SplitFixedR = "FixedR";
        public const string SplitWide = "Wide";

        // Iteminfo Format
        public const string ItemInfoFormat_None = "None";
        /// <summary>
        /// The formats other than "None" are one tall variant and two wide variants.
        /// </summary>
        public const string ItemInfoFormat_Tall = "Tall";
        public const string ItemInfoFormat_Wide_2up = "Wide_2up";
        public const string ItemInfoFormat_Wide_1up = "Wide_1up";

        // Iteminfo BarTypes
        public const string ItemInfoBarType_None = "None";
        /// <summary>
        /// Most bar types are readable phrases containing spaces. Code that compares them must
        /// match that spacing and capitalisation exactly.
        /// </summary>
        public const string ItemInfoBarType_TLL = "TLL";
        public const string ItemInfoBarType_Top = "Top";
        // the following is also accepted for Top bar
        public const string ItemInfoBarType_TopItem = "Top Item";
        public const string ItemInfoBarType_ItemNum = "Item Number";
        public const string ItemInfoBarType_Desc = "Description";
        public const string ItemInfoBarType_ListH = "List Header";
        public const string ItemInfoBarType_List = "List Price";
        public const string ItemInfoBarType_PriceH = "Price Header";
        public const string ItemInfoBarType_Price = "Price";
        public const string ItemInfoBarType_SpecialH = "Special Header";
        public const string ItemInfoBarType_Special = "Special Price";
        public const string ItemInfoBarType_Inc1 = "Increments 1";
        public const string ItemInfoBarType_Inc2 = "Increments 2";
        /// <summary>
        /// This value has no space, unlike the other phrases, and is the same string as
        /// ER_BottomMessage.
        /// </summary>
        public const string ItemInfoBarType_BotMess = "BottomMessage";
        public const string ItemInfoBarType_Web = "Web";
        public const string ItemInfoBarType_Phone = "Phone";
        public const string ItemInfoBarType_L3 = "L3";
        /// <summary>
        /// "Crawl" and "TopCrawl" are also the values of ET_Crawl, ET_TopCrawl, ER_Crawl and
        /// ER_TopCrawl, so one string compares equal across these sets.
        /// </summary>
        public const string ItemInfoBarType_Crawl = "Crawl";
        public const string ItemInfoBarType_TopCrawl = "TopCrawl";
        public const string ItemInfoBarType_Solid = "Solid";

        /// <summary>
        /// These are the default fixed description heights for Pri and Alt. They go with the keys
        /// name_FixedDescHeightPriValue and name_FixedDescHeightAltValue.
        /// </summary>
        public const int DefaultFixedDescHeightPriValue = 400;
        public const int DefaultFixedDescHeightAltValue = 400;
        public const int AutoSizeBoxMinHeight = 19; // approximately matches the earlier size param one line; combination of setting the label control text and autosize the textbox might be better
        
        /// <summary>
        /// Because End marks a key as unassigned, a binding that really holds Keys.End cannot be
        /// told apart from "no key".
        /// </summary>
        public const Keys Key_Unassigned = Keys.End; // intentinally not Keys.None
        public const Keys Key_Delete = Keys.Delete; // replaces Keys.None in the element info dialog pop-up form

        #region database and defaults

        // file io names for database
        public const string name_Database_Active = "Database_Active";
        public const string name_Database_Profile = "Database_Profile";
        public const string name_DBP_Start = "DBP_Start";
        public const string name_DBP_Name = "DBP_Name";
        /// <summary>
        /// There are four separate type flags, so nothing here stops more than one of them from
        /// being true.
        /// </summary>
        public const string name_DBP_Type_CSV_XLS = "DBP_Type_CSV_XLS";
        public const string name_DBP_Type_MySQL = "DBP_Type_MySQL";
        public const string name_DBP_Type_MSSQL = "DBP_Type_MSSQL";
        public const string name_DBP_Type_LocalSQLite = "DBP_Type_LocalSQLite";
        public const string name_DBP_Server = "DBP_Server";
        public const string name_DBP_Port = "DBP_Port";
        public const string name_DBP_Database = "DBP_Database";
        public const string name_DBP_LocalDatabasePath = "DBP_LocalDatabasePath";
        public const string name_DBP_Username = "DBP_Username";
        public const string name_DBP_Password = "DBP_Password";
        public const string name_DBP_Table = "DBP_Table";
        public const string name_DBP_Item_Number = "DBP_Item_Number";
        public const string name_DBP_Vendor_Number = "DBP_Vendor_Number";
        public const string name_DBP_Vendor_SKU = "DBP_Vendor_SKU";
        public const string name_DBP_Description = "DBP_Description";
        public const string name_DBP_List_Price = "DBP_List_Price";
        public const string name_DBP_Target_Price = "DBP_Target_Price";
        public const string name_DBP_Select_On = "DBP_Select_On";
        public const string name_DBP_End = "DBP_End";

        // file io demo values for database
        public const string demo_DBP_Name = "Demo 01";
        public const bool demo_DBP_Type_CSV_XLS = false;
        /// <summary>
        /// MySQL is the only demo type flag set to true. Port 3306 is MySQL's standard port, and it
        /// is stored as text.
        /// </summary>
        public const bool demo_DBP_Type_MySQL = true;
        public const bool demo_DBP_Type_MSSQL = false;
        public const bool demo_DBP_Type_LocalSQLite = false;
        public const string demo_DBP_Server = "demo-db.example";
        public const string demo_DBP_Port = "3306";
        public const string demo_DBP_Database = "QUARILIXShop";
        public const string demo_DBP_Username = "demo_user";
        public const string demo_DBP_Password = "<PASSWORD>";
        /// <summary>
        /// The demo table and column values are names to be looked up in the demo database. The
        /// vendor, list price and select fields are left empty.
        /// </summary>
        public const string demo_DBP_Table = "tbtvproductinfo2";
        public const string demo_DBP_Item_Number = "ID_C";
        public const string demo_DBP_Vendor_Number = "";
        public const string demo_DBP_Vendor_SKU = "";
        public const string demo_DBP_Description = "TBTVA_ITEM_NAME";
        public const string demo_DBP_List_Price = "";
        public const string demo_DBP_Target_Price = "TBTVA_PRICE";
        public const string demo_DBP_Select_On = "";

        #endregion

        /// <summary>
        /// These clock sizes are ints. They are separate from the string clock defaults of "100" in
        /// the new-element block.
        /// </summary>
        public const int ClockWidth = 0;
        public const int ClockHeight = 22;

        #region Input File

        // input file field location
        public const int IF_Item = 0;
        public const int IF_Description = 1;
        public const int IF_Price = 2;
        public const int IF_List = 3;
        public const int IF_VendorSKU = 4;
        public const int IF_ExtQty = 5;

        // CSV IO positions
        public const int CSV_LineNum = 0;
        public const int CSV_VendorSku = 1;
        public const int CSV_Title = 2;
        public const int CSV_Description = 3;
        public const int CSV_UnitCost = 4;
        public const int CSV_UnitPrice = 5;

        // input file morelikethis constants
        public const string MAR_Item = "ItemID";
        public const string MAR_Description = "Item Description";
        public const string MAR_TPrice = "Target Price";
        public const string MAR_LPrice = "List Price";
        public const string MAR_VSKU = "Vendor SKU";

        #endregion

        #region Log File

        // log file header contants
        public const string SLR_Date = "Date";
        public const string SLR_Time = "Time";
        public const string SLR_Event = "Event";
        public const string SLR_Item = "Item Number";
        public const string SLR_VendorSKU = "Vendor SKU";
        public const string SLR_DescriptionPage = "Description Page";
        public const string SLR_Description = "Description";
        public const string SLR_DescriptionP1 = "Description Page 1";
        public const string SLR_DescriptionP2 = "Description Page 2";
        public const string SLR_ListHeaderIndexPresent = "List Header Index Present";
        public const string SLR_ListHeaderIndex = "List Header Index";
        public const string SLR_ListHeader = "List Header";
        public const string SLR_ListPrice = "List Price";
        public const string SLR_HeaderIndexPresent = "Header Index Present";
        public const string SLR_HeaderIndex = "Header Index";
        public const string SLR_Header = "Header";
        public const string SLR_Price = "Price";
        public const string SLR_SpecialHeaderIndexPresent = "Special Header Index Present";
        public const string SLR_SpecialHeaderIndex = "Special Header Index";
        public const string SLR_SpecialHeader = "Special Header";
        public const string SLR_SpecialPrice = "Special Price";
        public const string SLR_SpecialPriceActive = "Special Price Active";

        // log file row contants
        public const string LR_ItemEnter = "IE";
        public const string LR_ItemClick = "IC";
        public const string LR_VSKUEnter = "VE";
        public const string LR_VSKUClick = "VC";
        public const string LR_VSKUNotFound = "VNF";
        public const string LR_CSVDClick = "CC";
        public const string LR_GridDClick = "GC";
        public const string LR_LogClick = "LC";
        public const string LR_Description = "DSC";
        public const string LR_PriceEnter = "PE";
        public const string LR_ListEnter = "LE";
        public const string LR_SpecialPriceEnter = "SPE";

        /// <summary>
        /// The Alt codes append "A" to the main code, for example "IE" becomes "IEA". A
        /// StartsWith("IE") test therefore matches both, so codes need an exact comparison.
        /// </summary>
        public const string LR_ItemEnterAlt = "IEA";
        public const string LR_GridDClickAlt = "GCA";
        public const string LR_PriceEnterAlt = "PEA";
        public const string LR_ListEnterAlt = "LEA";

        public const string LR_RotateActivity = "RA";
        public const string LR_RemoteEntry = "RE";
        /// <summary>
        /// Show and hide events are spelled out in capitals instead of the short codes above.
        /// </summary>
        public const string LR_MainShow = "MAINSHOW";
        public const string LR_MainHide = "MAINHIDE";
        public const string LR_AltShow = "ALTSHOW";
        public const string LR_AltHide = "ALTHIDE";
        #endregion

        // price extension options
        public const string PricePer_none = "";
        /// <summary>
        /// Each suffix starts with a space. Appending one to "12.99" gives "12.99 / ea".
        /// </summary>
        public const string PricePer_ct = " / ct";
        public const string PricePer_ea = " / ea";
        public const string PricePer_pr = " / pr";

        #region movement direction constants

        /// <summary>
        /// These are name strings for child forms and their saved state. name_Left and name_Top
        /// have the same values as name_DL_Left and name_DL_Top.
        /// </summary>
        public const string name_Child = "Child";
        public const string name_ChildName = "ChildName";
        public const string name_ChildForm = "ChildForm";
        public const string name_ChildFormType = "ChildFormType";
        public const string name_ChildFormName = "ChildFormName";
        public const string name_Open = "Open";
        public const string name_Minimized = "Minimized";
        public const string name_Left = "Left";
        public const string name_Top = "Top";

        public const string name_Main = "Main";
        /// <summary>
        /// This value is "CrawlForm", not "Crawl", so it does not match ET_Crawl or
        /// name_DC_Ext_Crawl. name_Clock, by contrast, is "Clock", like ET_Clock.
        /// </summary>
        public const string name_Crawl = "CrawlForm";
        public const string name_Clock = "Clock";
        public const string name_HostClock = "HostClock";
        public const string name_HostMessage = "HostMessage";
        public const string name_IncrementsOther = "IncrementsOther";
        public const string name_LowerThird = "LowerThird";
        public const string name_DateTime = "DateTime";
        public const string name_RotateItems = "RotateItems";
        public const string name_PhoneNumber = "PhoneNumber";
        public const string name_ShowLogo = "ShowLogo";
        public const string name_ExtraGraphics = "ExtraGraphics";
        public const string name_ShowColors = "ShowColors";
        public const string name_ArtSizing = "ArtSizing";
        public const string name_MiscBox = "MiscBox";
        public const string name_HostWeb = "HostWeb";
        public const string name_Alt = "Alt";
        public const string name_Thrd = "Thrd";
        public const string name_Four = "Four";
        public const string name_CSVFile = "CSVFile";
        public const string name_LogView = "LogView";
        public const string name_SelectArrangement = "SelectArrangement";
        /// <summary>
        /// The preview value omits the underscore from the constant name: name_Main_Preview is
        /// "MainPreview".
        /// </summary>
        public const string name_Main_Preview = "MainPreview";
        public const string name_Alt_Preview = "AltPreview";
        public const string name_Thrd_Preview = "ThrdPreview";
        public const string name_Four_Preview = "FourPreview";
        public const string name_SpecialElement = "SpecialElement";
        public const string name_RemoteEntry = "RemoteEntry";
        public const string name_LocalDisplay = "LocalDisplay";
        public const string name_Bars = "Bars";

        #endregion

        #region display window names

        /// <summary>
        /// These are display captions with spaces, separate from the key names above.
        /// </summary>
        public const string text_Main = "Main Window";
        public const string text_Main_Preview = "Main Preview";

        #endregion

        #region "global" config read/write constants

        public const string name_NetworkLogo_FullFilename = "NetworkLogo_FullFilename"; // deprecated
        /// <summary>
        /// There are separate logo file keys for Main, Alt and Clock.
        /// </summary>
        public const string name_NetworkLogo_FullFilename_Main = "NetworkLogo_FullFilename_Main";
        public const string name_NetworkLogo_FullFilename_Alt = "NetworkLogo_FullFilename_Alt";
        public const string name_NetworkLogo_FullFilename_Clock = "NetworkLogo_FullFilename_Clock";
        /// <summary>
        /// The value is "NetworkLogo_A_Directory", which includes an "_A" that the constant name
        /// does not have.
        /// </summary>
        public const string name_NetworkLogo_Directory = "NetworkLogo_A_Directory";

        #endregion

        #region usercontrol working values for text banner who settings

        public const string name_LowerThird_CurrentText = "LowerThird_CurrentText";
        public const string name_LowerThird_SelectionItem = "LowerThird_SelectionItem";
        public const string name_LowerThird_Default = "LowerThird_Default";
        /// <summary>
        /// These four values are the same strings as name_DL_Crawl_FlashCardCurrentItem,
        /// name_DL_Crawl_CurrentItem, name_DL_Crawl_SelectionItem and name_DL_Crawl_SelectedIndex.
        /// </summary>
        public const string name_Crawl_FlashCardCurrentItem = "Crawl_FlashCardCurrentItem";
        public const string name_Crawl_CurrentItem = "Crawl_CurrentItem";
        public const string name_Crawl_SelectionItem = "Crawl_SelectionItem";
        public const string name_Crawl_SelectedIndex = "Crawl_SelectedIndex";
        public const string name_IncrementsOther_SelectionItem = "IncrementsOther_SelectionItem";
        public const string name_HostMessage_SelectionItem = "HostMessage_SelectionItem";
        public const string name_HostTimer_SelectionItem = "HostTimer_SelectionItem";

        // host web
        public const string name_HostWeb_Active = "HostWeb_Active";
        public const string name_HostWeb_Text1 = "HostWeb_Text1";
        public const string name_HostWeb_Text2 = "HostWeb_Text2";
        public const string name_HostWeb_Text3 = "HostWeb_Text3";

        #endregion

        #region "global" config read/write constants

        /// <summary>
        /// Each fixed description height has a Set key and a Value key, in an unsuffixed form and
        /// in Pri and Alt forms. The Pri and Alt values default to 400 near the top of the class.
        /// </summary>
        public const string name_FixedDescHeightSet = "FixedDescHeightSet";
        public const string name_FixedDescHeightValue = "FixedDescHeightValue";

        public const string name_FixedDescHeightPriSet = "FixedDescHeightPriSet";
        public const string name_FixedDescHeightPriValue = "FixedDescHeightPriValue";

        public const string name_FixedDescHeightAltSet = "FixedDescHeightAltSet";
        public const string name_FixedDescHeightAltValue = "FixedDescHeightAltValue";

        /// <summary>
        /// The main and alt price headers are numbered 1 to 5. The list, price and special headers,
        /// including the Pri and Alt variants, are numbered 1 to 3.
        /// </summary>
        public const string name_MainPriceHeader1 = "MainPriceHeader1";
        public const string name_MainPriceHeader2 = "MainPriceHeader2";
        public const string name_MainPriceHeader3 = "MainPriceHeader3";
        public const string name_MainPriceHeader4 = "MainPriceHeader4";
        public const string name_MainPriceHeader5 = "MainPriceHeader5";

        public const string name_ListPriceHeader1 = "ListPriceHeader1";
        public const string name_ListPriceHeader2 = "ListPriceHeader2";
        public const string name_ListPriceHeader3 = "ListPriceHeader3";

        public const string name_ListPriceHeaderPri1 = "ListPriceHeaderPri1";
        public const string name_ListPriceHeaderPri2 = "ListPriceHeaderPri2";
        public const string name_ListPriceHeaderPri3 = "ListPriceHeaderPri3";

        public const string name_PriceHeaderPri1 = "PriceHeaderPri1";
        public const string name_PriceHeaderPri2 = "PriceHeaderPri2";
        public const string name_PriceHeaderPri3 = "PriceHeaderPri3";

        public const string name_SpecialPriceHeaderPri1 = "SpecialPriceHeaderPri1";
        public const string name_SpecialPriceHeaderPri2 = "SpecialPriceHeaderPri2";
        public const string name_SpecialPriceHeaderPri3 = "SpecialPriceHeaderPri3";

        public const string name_ListPriceHeaderAlt1 = "ListPriceHeaderAlt1";
        public const string name_ListPriceHeaderAlt2 = "ListPriceHeaderAlt2";
        public const string name_ListPriceHeaderAlt3 = "ListPriceHeaderAlt3";

        public const string name_PriceHeaderAlt1 = "PriceHeaderAlt1";
        public const string name_PriceHeaderAlt2 = "PriceHeaderAlt2";
        public const string name_PriceHeaderAlt3 = "PriceHeaderAlt3";

        public const string name_SpecialPriceHeaderAlt1 = "SpecialPriceHeaderAlt1";
        public const string name_SpecialPriceHeaderAlt2 = "SpecialPriceHeaderAlt2";
        public const string name_SpecialPriceHeaderAlt3 = "SpecialPriceHeaderAlt3";

        /// <summary>
        /// Pri and Alt each have the same currency keys: an active currency, two conversion display
        /// flags, a use-conversion flag and an offset.
        /// </summary>
        public const string name_ActiveCurrencyPri = "ActiveCurrencyPri";
        public const string name_ShowCurrencyConv1Pri = "ShowCurrencyConv1Pri";
        public const string name_ShowCurrencyConv2Pri = "ShowCurrencyConv2Pri";
        public const string name_UseCurrencyConvPri = "UseCurrencyConvPri";

        public const string name_ActiveCurrencyOffsetPri = "ActiveCurrencyOffsetPri";

        public const string name_ActiveCurrencyAlt = "ActiveCurrencyAlt";
        public const string name_ShowCurrencyConv1Alt = "ShowCurrencyConv1Alt";
        public const string name_ShowCurrencyConv2Alt = "ShowCurrencyConv2Alt";
        public const string name_UseCurrencyConvAlt = "UseCurrencyConvAlt";

        public const string name_ActiveCurrencyOffsetAlt = "ActiveCurrencyOffsetAlt";

        /// <summary>
        /// These are further Pri/Alt setting pairs: list on one line and use cents.
        /// </summary>
        public const string name_ListOnOneLinePri = "ListOnOneLinePri";
        public const string name_ListOnOneLineAlt = "ListOnOneLineAlt";

        public const string name_UseCentsPri = "UseCentsPri";
        public const string name_UseCentsAlt = "UseCentsAlt";

        public const string name_AltPriceHeader1 = "AltPriceHeader1";
        public const string name_AltPriceHeader2 = "AltPriceHeader2";
        public const string name_AltPriceHeader3 = "AltPriceHeader3";
        public const string name_AltPriceHeader4 = "AltPriceHeader4";
        public const string name_AltPriceHeader5 = "AltPriceHeader5";

        /// <summary>
        /// The value is "CSVFilename" with a lowercase "n", while the constant name is CSVFileName.
        /// Case-sensitive comparisons need the value's spelling.
        /// </summary>
        public const string name_CSVFileName = "CSVFilename";
        public const string name_CrawlSeparatorFileName = "CrawlSeparatorFileName";

        /// <summary>
        /// Two separate colour keys for the clock.
        /// </summary>
        public const string name_ClockColorBlue = "ClockColorBlue";
        public const string name_ClockColorGray = "ClockColorGray";

        /// <summary>
        /// Three bar keys (top, middle, bottom) for Main and the same three for Alt.
        /// </summary>
        public const string name_bar_Main_Top = "Bar_Main_Top";
        public const string name_bar_Main_Middle = "Bar_Main_Middle";
        public const string name_bar_Main_Bottom = "Bar_Main_Bottom";

        public const string name_bar_Alt_Top = "Bar_Alt_Top";
        public const string name_bar_Alt_Middle = "Bar_Alt_Middle";
        public const string name_bar_Alt_Bottom = "Bar_Alt_Bottom";

        /// <summary>
        /// Several values drop or change words from their constant names, for example "Include1Gr"
        /// for Inc1 and "Lower3rdGr" for L3. The values are what gets compared.
        /// </summary>
        public const string name_txtTopItemGr = "TopItemGR";
        public const string name_txtItemGr = "ItemNumberGR";
        public const string name_txtDescGr = "DescriptionGR";
        public const string name_txtListHGr = "ListHeaderGr";
        public const string name_txtListGr = "ListGr";
        public const string name_txtPriceHGr = "PriceHeaderGr";
        public const string name_txtPriceGr = "PriceGr";
        public const string name_txtSpecialHGr = "SpecialHeaderGr";
        public const string name_txtSpecialGr = "SpecialPriceGr";
        public const string name_txtInc1Gr = "Include1Gr";
        public const string name_txtInc2Gr = "Include2Gr";
        public const string name_txtBotMessGr = "BotMessGr";
        public const string name_txtWebGr = "WebGr";
        public const string name_txtPhoneGr = "PhoneGr";
        public const string name_txtL3Gr = "Lower3rdGr";
        public const string name_txtCrawlGr = "CrawlGr";
        public const string name_txtTopCrawlGr = "TopCrawlGr";

        #endregion

        #region lower third strings

        public const string text_LL1_default = "";
        public const string text_LL2_default = "";

        #endregion

        #region old crawl mode enum replacements

        /// <summary>
        /// Crawl modes are strings. There is a stop mode, an initial-text mode, and active and hold
        /// modes for both flash card and crawl.
        /// </summary>
        public const string CrawlMode_InitialText = "InitialText";
        public const string CrawlMode_Stop = "Stop";
        public const string CrawlMode_FlashCardActive = "FlashCardActive";
        public const string CrawlMode_FlashCardHold = "FlashCardHold";
        public const string CrawlMode_CrawlActive = "CrawlActive";
        public const string CrawlMode_CrawlHold = "CrawlHold";

        #endregion

        #region DisplayLayout Elements

        /// <summary>
        /// "DisplayLayout" is the layout key, and "Group" and "Control" are the names of its parts.
        /// </summary>
        public const string name_DisplayLayout = "DisplayLayout";
        public const string name_DL_Group = "Group";
        public const string name_DL_Control = "Control";

        /// <summary>
        /// Per-control property keys. "ControlParms" is spelled as written.
        /// </summary>
        public const string name_DL_ControlID = "ControlID";
        public const string name_DL_ControlExtName = "ControlExtName";
        public const string name_DL_ControlIntName = "ControlIntName";
        public const string name_DL_ControlType = "ControlType";
        public const string name_DL_ControlRole = "ControlRole";
        public const string name_DL_ControlActive = "ControlActive";
        public const string name_DL_ControlParms = "ControlParms";

        /// <summary>
        /// "Text", "ItemInfo" and "Spacer" here have the same values as ET_Text, ET_ItemInfo and
        /// ET_Spacer.
        /// </summary>
        public const string name_DL_Text = "Text";
        public const string name_DL_Text_a = "Text_a";
        public const string name_DL_ItemInfo = "ItemInfo";
        public const string name_DL_Spacer = "Spacer";

        public const string name_DL_FontFamily = "FontFamily";
        public const string name_DL_FontSize = "FontSize";
        public const string name_DL_FontStyle = "FontStyle";

        public const string name_DL_BackColor = "BackColor";
        public const string name_DL_ForeColor = "ForeColor";
        public const string name_DL_AdjacentBackColor = "AdjacentBackColor";

        public const string name_DL_BarType = "BarType";

        /// <summary>
        /// The stored Corners value goes with the n_Corner_ bit values further down.
        /// </summary>
        public const string name_DL_Corners = "Corners";

        /// <summary>
        /// The alignment keys go with the Align_H_ and Align_V_ values, not with the Align_X_ and
        /// Align_Y_ defaults.
        /// </summary>
        public const string name_DL_StringAlignment = "StringAlignment";
        public const string name_DL_StringLineAlignment = "StringLineAlignment";

        public const string name_DL_Left = "Left";
        public const string name_DL_Top = "Top";

        public const string name_DL_Width = "Width";
        public const string name_DL_Height = "Height";

        public const string name_DL_Anchor_H = "Anchor_H";
        public const string name_DL_Anchor_V = "Anchor_V";

        /// <summary>
        /// The expansion factor goes with DefaultExpansionFactor, which is stored as the text
        /// "1.0".
        /// </summary>
        public const string name_DL_Expansion_H = "Expansion_H";
        public const string name_DL_Expansion_V = "Expansion_V";
        public const string name_DL_Expansion_Factor = "Expansion_Factor";

        public const string name_DL_DisplayTime = "DisplayTime";
        public const string name_DL_RotationTime = "RotationTime";
        public const string name_DL_NormallyHidden = "NormallyHidden";
        public const string name_DL_LockToPrice = "LockToPrice";

        public const string name_DL_AutoSize = "AutoSize";

        /// <summary>
        /// Three key binding names per element, which go with Key_Unassigned and Key_Delete.
        /// </summary>
        public const string name_DL_KeyShowHide = "KeyShowHide";
        public const string name_DL_KeyStartStop = "KeyStartStop";
        public const string name_DL_KeyPauseRun = "KeyPauseRun";

        public const string name_DL_ImagePath = "ImagePath";
        public const string name_DL_ImageDirectoryPath = "ImageDirectoryPath";
        public const string name_DL_ImageStretchMode = "ImageStretchMode";
        public const string name_DL_NetworkLogoFlag = "NetworkLogoFlag";
        public const string name_DL_ItemInfoFlag = "ItemInfoFlag";
        public const string name_DL_SpecialElementExclude = "SpecialElementExclude";

        public const string name_DL_TextListEntry = "TextListEntry";

        public const string name_DL_Crawl_FlashCardCurrentItem = "Crawl_FlashCardCurrentItem";
        public const string name_DL_Crawl_CurrentItem = "Crawl_CurrentItem";
        public const string name_DL_Crawl_SelectionItem = "Crawl_SelectionItem";
        public const string name_DL_Crawl_SelectedIndex = "Crawl_SelectedIndex";

        /// <summary>
        /// Six move types, matching the six NewElementDefaultMoveType constants. Their values come
        /// from the Move_ strings.
        /// </summary>
        public const string name_DL_MoveTypeShow = "MoveTypeShow";
        public const string name_DL_MoveTypeHide = "MoveTypeHide";
        public const string name_DL_MoveTypeOpen = "MoveTypeOpen";
        public const string name_DL_MoveTypeClose = "MoveTypeClose";
        public const string name_DL_MoveTypeUpdate1 = "MoveTypeUpdate1";
        public const string name_DL_MoveTypeUpdate2 = "MoveTypeUpdate2";

        /// <summary>
        /// The move time goes with NewElementDefaultMoveTime, which is 120. Group and element
        /// sequences are stored separately for open and close.
        /// </summary>
        public const string name_DL_MoveTime = "MoveTime";
        public const string name_DL_MoveSeqGroupOpen = "MoveSeqGroupOpen";
        public const string name_DL_MoveSeqGroupClose = "MoveSeqGroupClose";
        public const string name_DL_MoveSeqElementOpen = "MoveSeqElementOpen";
        public const string name_DL_MoveSeqElementClose = "MoveSeqElementClose";

        // deisgner non-persistent controls
        public const string name_DC_Ext_Main_ItemNumber = "Main_ItemNumber";
        public const string name_DC_Ext_Main_Description = "Main_Description";
        public const string name_DC_Ext_Main_ListPriceHeader = "Main_ListPriceHeader";
        public const string name_DC_Ext_Main_ListPrice = "Main_ListPrice";
        public const string name_DC_Ext_Main_PriceHeader = "Main_PriceHeader";
        public const string name_DC_Ext_Main_Price = "Main_Price";
        public const string name_DC_Ext_Main_SpecialPriceHeader = "Main_SpecialPriceHeader";
        public const string name_DC_Ext_Main_SpecialPrice = "Main_SpecialPrice";
        public const string name_DC_Ext_Main_Increments_1 = "Main_Increments_1";
        public const string name_DC_Ext_Main_Increments_2 = "Main_Increments_2";
        public const string name_DC_Ext_Main_BottomMessage = "BottomMessage";
        public const string name_DC_Ext_ItemInfoSpacer = "ItemInfoSpacer";
        public const string name_DC_Ext_Alt_ItemNumber = "Alt_ItemNumber";
        public const string name_DC_Ext_Alt_Description = "Alt_Description";
        public const string name_DC_Ext_Alt_ListPriceHeader = "Alt_ListPriceHeader";
        public const string name_DC_Ext_Alt_ListPrice = "Alt_ListPrice";
        public const string name_DC_Ext_Alt_PriceHeader = "Alt_PriceHeader";
        public const string name_DC_Ext_Alt_Price = "Alt_Price";
        public const string name_DC_Ext_Alt_SpecialPriceHeader = "Alt_SpecialPriceHeader";
        public const string name_DC_Ext_Alt_SpecialPrice = "Alt_SpecialPrice";
        public const string name_DC_Ext_Alt_Increments_1 = "Alt_Increments_1";
        public const string name_DC_Ext_Alt_Increments_2 = "Alt_Increments_2";
        public const string name_DC_Ext_Phone = "Phone";
        public const string name_DC_Ext_Website = "Website";
        public const string name_DC_Ext_Crawl = "Crawl";
        public const string name_DC_Ext_TopCrawl = "TopCrawl";
        public const string name_DC_Ext_LowerThird = "LowerThird";
        public const string name_DC_Ext_Logo = "Logo";
        public const string name_DC_Ext_SaleBug = "SaleBug";
        public const string name_DC_Ext_LowerBug = "LowerBug";
        public const string name_DC_Ext_QRCode = "QRCode";
        public const string name_DC_Ext_DateTime = "DateTime";
        public const string name_DC_Ext_Clock = "Clock";

        /// <summary>
        /// The internal names are control names such as "labelLL1". They differ from the external
        /// names: Phone maps to "labelLL1" and Website maps to "labelLL2".
        /// </summary>
        public const string name_DC_Int_Phone = "labelLL1";
        public const string name_DC_Int_Website = "labelLL2";
        public const string name_DC_Int_Crawl = "marqueeLabel1";
        public const string name_DC_Int_LowerThird = "labelLowerThird";
        public const string name_DC_Int_Logo = "pictureBoxLRLogo";
        /// <summary>
        /// Concatenating const strings is resolved at compile time, so this value is
        /// "DDCNP_SaleBug". The next two become "DDCNP_LowerBug" and "DDCNP_QRCode".
        /// </summary>
        public const string name_DC_Int_SaleBug = DDCNP + "SaleBug";
        public const string name_DC_Int_LowerBug = DDCNP + "LowerBug";
        public const string name_DC_Int_QRCode = DDCNP + "QRCode";
        public const string name_DC_Int_DateTime = "labelDateTime";

        public const string name_DC_DText_Phone = "";
        public const string name_DC_DText_Website = "M";
        public const string name_DC_DText_LowerThird = "";
        public const string name_DC_DText_DateTime = "";

        #endregion

        #region corner values

        /// <summary>
        /// Corner values are bit flags: UL 8, UR 4, LL 2, LR 1. The combinations are sums: Top is 8
        /// + 4 = 12, Bottom is 2 + 1 = 3, and All is 15. For Top, (12 &amp; n_Corner_UR) is 4,
        /// which is non-zero, so UR is set, while (12 &amp; n_Corner_LR) is 0.
        /// </summary>
        public const int n_Corner_None = 0;
        public const int n_Corner_UL = 8;
        public const int n_Corner_UR = 4;
        public const int n_Corner_LL = 2;
        public const int n_Corner_LR = 1;
        public const int n_Corner_Top = 12;
        public const int n_Corner_Bottom = 3;
        public const int n_Corner_All = 15;

        #endregion

        #region alignment values

        // StringAlignment and StringLineAlignmenet Values
        public const string Align_H_Left = "Align_H_Left";
        public const string Align_H_Center = "Align_H_Center";
        public const string Align_H_Right = "Align_H_Right";

        public const string Align_V_Top = "Align_V_Top";
        public const string Align_V_Center = "Align_V_Center";
        public const string Align_V_Bottom = "Align_V_Bottom";

        #endregion

        #region Custom Formatted Display Control Defaults

        /// <summary>
        /// This default is text, so it has to be parsed before use, like the new-element size
        /// strings.
        /// </summary>
        public const string DefaultExpansionFactor = "1.0";

        #endregion

        #region currency and ext price constants

        /// <summary>
        /// These are three-letter currency codes.
        /// </summary>
        public const string Curr_USD = "USD";
        public const string Curr_GBP = "GBP";
        public const string Curr_CAD = "CAD";
        public const string Curr_AUD = "AUD";

        /// <summary>
        /// Each price format joins a currency code, a comma and a space, then "cents" or "no
        /// cents". The text "USD, no cents" contains the substring "cents", so only an exact
        /// comparison tells the two apart.
        /// </summary>
        public const string Price_USD_Cents = "USD, cents";
        public const string Price_USD_No_Cents = "USD, no cents";
        public const string Price_GBP_Cents = "GBP, cents";
        public const string Price_GBP_No_Cents = "GBP, no cents";
        public const string Price_CAD_Cents = "CAD, cents";
        public const string Price_CAD_No_Cents = "CAD, no cents";
        public const string Price_AUD_Cents = "AUD, cents";
        public const string Price_AUD_No_Cents = "AUD, no cents";

        #endregion

        #region host message constants

        /// <summary>
        /// This is the default value for the key on the next line.
        /// </summary>
        public const string HostMessageId_Default = "Production";
        public const string name_HostMessageId = "HostMessageId";

        #endregion

        #region break clip constants
        /// <summary>
        /// These marker texts are enclosed in angle brackets.
        /// </summary>
        public const string BreakClipText = "<break clip>";
        public const string UnclipText = "<unclip>";
        #endregion

        #region schema element directions

        /// <summary>
        /// Movement values are strings. Move_None, Up and Down are the ones the new-element
        /// defaults use.
        /// </summary>
        public const string Move_None = "None";
        public const string Move_Up = "Up";
        public const string Move_Down = "Down";
        public const string Move_LeftToRight = "LeftToRight";
        public const string Move_RightToLeft = "RightToLeft";
        /// <summary>
        /// Eight angle values in 45-degree steps from 000 to 315, each zero-padded to three digits
        /// and ending in the degree sign. Because the sign is outside ASCII, these strings survive
        /// being written and read only if the text encoding keeps that character.
        /// </summary>
        public const string Move_000 = "000°";
        public const string Move_045 = "045°";
        public const string Move_090 = "090°";
        public const string Move_135 = "135°";
        public const string Move_180 = "180°";
        public const string Move_225 = "225°";
        public const string Move_270 = "270°";
        public const string Move_315 = "315°";
        public const string Move_Center = "Center";
        public const string Move_Slide = "Slide";

        #endregion

    }
}
