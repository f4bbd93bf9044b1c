/*
 * Holds shared state as plain get/set properties: a reference to MDIParent1, two groups of name,
 * text and open-flag values prefixed MW and PV, two ItemInfoBox references, an IIValue, a show
 * flag, price header texts and currency settings. No property checks or reacts to its value; each
 * one only stores and returns its backing field. A value therefore changes only when some caller
 * sets it, and readers see the last value assigned.
 */
using System.Windows.Forms;

namespace BrineTra
{
    public class MainConnect
    {
        private MDIParent1 mdp;

        /// <summary>
        /// String fields start as empty strings rather than null, so their getters return "" until
        /// they are set.
        /// </summary>
        private string mw_Name = "";
        private string mw_Text = "";
        /// <summary>
        /// Bool fields default to false until they are set.
        /// </summary>
        private bool mw_Open;

        private string pv_Name = "";
        private string pv_Text = "";
        private bool pv_Open;

        /// <summary>
        /// Both references stay null until they are assigned through their properties.
        /// </summary>
        private ItemInfoBox itemBox_Display;
        private ItemInfoBox itemBox_Preview;

        private IIValue itemValue;

        private bool show;

        /// <summary>
        /// Fields declared without a modifier are private in C#, so they are reachable only through
        /// the properties below.
        /// </summary>
        string listPriceHeader1 = "";
        string priceHeader1 = "";
        string priceHeader2 = "";
        string priceHeader3 = "";
        string specialPriceHeader1 = "";

        string activeCurrency = "";
        bool showCurrencyConv1;
        bool showCurrencyConv2;
        bool useCurrencyConv;
        /// <summary>
        /// Defaults to 0 until it is set.
        /// </summary>
        int activeCurrencyOffset;

        /// <summary>
        /// Sets nothing, so MDP and the other references stay null until callers assign them.
        /// </summary>
        public MainConnect()
        {

        }

        /// <summary>
        /// Gives access to the MDIParent1 instance; it is stored as assigned and never replaced
        /// here.
        /// </summary>
        public MDIParent1 MDP
        {
            get { return mdp; }
            set { mdp = value; }
        }
        public string MW_Name
        {
            get { return mw_Name; }
            set { mw_Name = value; }
        }
        public string MW_Text
        {
            get { return mw_Text; }
            set { mw_Text = value; }
        }
        public bool MW_Open
        {
            get { return mw_Open; }
            set { mw_Open = value; }
        }
        public string PV_Name
        {
            get { return pv_Name; }
            set { pv_Name = value; }
        }
        public string PV_Text
        {
            get { return pv_Text; }
            set { pv_Text = value; }
        }
        public bool PV_Open
        {
            get { return pv_Open; }
            set { pv_Open = value; }
        }
        public ItemInfoBox ItemBox_Display
        {
            get { return itemBox_Display; }
            set { itemBox_Display = value; }
        }
        public ItemInfoBox ItemBox_Preview
        {
            get { return itemBox_Preview; }
            set { itemBox_Preview = value; }
        }
        public IIValue ItemValue
        {
            get { return itemValue; }
            set { itemValue = value; }
        }
        public bool Show
        {
            get { return show; }
            set { show = value; }
        }
        public string ListPriceHeader1
        {
            get { return listPriceHeader1; }
            set { listPriceHeader1 = value; }
        }
        public string PriceHeader1
        {
            get { return priceHeader1; }
            set { priceHeader1 = value; }
        }
        public string PriceHeader2
        {
            get { return priceHeader2; }
            set { priceHeader2 = value; }
        }
        public string PriceHeader3
        {
            get { return priceHeader3; }
            set { priceHeader3 = value; }
        }
        public string SpecialPriceHeader1
        {
            get { return specialPriceHeader1; }
            set { specialPriceHeader1 = value; }
        }
        public string ActiveCurrency
        {
            get { return activeCurrency; }
            set { activeCurrency = value; }
        }
        public bool ShowCurrencyConv1
        {
            get { return showCurrencyConv1; }
            set { showCurrencyConv1 = value; }
        }
        public bool ShowCurrencyConv2
        {
            get { return showCurrencyConv2; }
            set { showCurrencyConv2 = value; }
        }
        public bool UseCurrencyConv
        {
            get { return useCurrencyConv; }
            set { useCurrencyConv = value; }
        }
        public int ActiveCurrencyOffset
        {
            get { return activeCurrencyOffset; }
            set { activeCurrencyOffset = value; }
        }
    }
}
