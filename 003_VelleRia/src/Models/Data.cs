/*
 * Property bags that MessageParser fills from named-field messages. Every string property starts
 * as "" rather than null, so a field missing from a message reads as "" and SpecialPriceActive
 * reads as false.
 */
namespace VelleRia.Models
{
    public class ItemData
    {
        public string ItemNumber { get; set; } = "";
        public string VSKU { get; set; } = "";
        public string Description { get; set; } = "";
        public string HeaderListPrice { get; set; } = "";
        public string ListPrice { get; set; } = "";
        public string HeaderPrice { get; set; } = "";
        public string Price { get; set; } = "";
        public string HeaderSpecialPrice { get; set; } = "";
        public string SpecialPrice { get; set; } = "";
        public bool SpecialPriceActive { get; set; } = false;
    }

    public class ClockData
    {
        public string Time { get; set; } = "";
        public string Message { get; set; } = "";
        public string Title { get; set; } = "";
        /// <summary>
        /// MessageParser sets this from the key that carried the message or from a tl field. It
        /// stays empty when no recognized key or tl arrives.
        /// </summary>
        public string ClockType { get; set; } = ""; // "HC", "SC", "TOI", "PC"
        public bool IsClear { get; set; } = false;
    }

    public class ArtSizeData
    {
        public string Width { get; set; } = "";
        public string Height { get; set; } = "";
    }

    public class AVData
    {
        public string LotNumber { get; set; } = "";
        public string Audio { get; set; } = "";
        public string Video { get; set; } = "";
    }
}
