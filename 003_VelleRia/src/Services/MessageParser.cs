/*
 * Turns named-field message strings into model objects. Each Parse method runs the text through
 * NFS.Process_Field_String, walks the Named_Field list and copies recognized names into a fresh
 * object. Unknown names are ignored, and a repeated name overwrites the earlier value.
 * ParseClockData also remembers the last message key, so that a following tm field inherits that
 * key's clock type. Only the three ItemData price fields are reformatted.
 */
using System;
using System.Collections.Generic;
using WelteVan;
using VelleRia.Models;

namespace VelleRia.Services
{
    public class MessageParser
    {
        private WelteVan.Named_Field_String NFS = new WelteVan.Named_Field_String();

        public ItemData ParseItemData(string msg)
        {
            ItemData data = new ItemData();
            System.Collections.ArrayList carr = NFS.Process_Field_String(msg);
            
            // Header fields (hdlp, hdpr, hdsp) are stored raw, while list, prce and sppr go
            // through FormatPrice.
            foreach (Named_Field nf in carr)
            {
                switch (nf.Name)
                {
                    case "item":
                        data.ItemNumber = nf.Field;
                        break;
                    case "vsku":
						data.VSKU = nf.Field;
						break;
                    case "desc":
                        data.Description = nf.Field;
                        break;
                    case "hdlp":
                        data.HeaderListPrice = nf.Field;
                        break;
                    case "list":
                        data.ListPrice = FormatPrice(nf.Field);
                        break;
                    case "hdpr":
                        data.HeaderPrice = nf.Field;
                        break;
                    case "prce":
                        data.Price = FormatPrice(nf.Field);
                        break;
                    case "hdsp":
                        data.HeaderSpecialPrice = nf.Field;
                        break;
                    case "sppr":
                        data.SpecialPrice = FormatPrice(nf.Field);
                        break;
                    case "spa":
                        // TryParse accepts "true" or "false" in any case; any other value leaves
                        // SpecialPriceActive false.
                        if (bool.TryParse(nf.Field, out bool active))
                        {
                            data.SpecialPriceActive = active;
                        }
                        break;
                }
            }
            return data;
        }

        public ArtSizeData ParseArtSize(string msg)
        {
            ArtSizeData data = new ArtSizeData();
            System.Collections.ArrayList carr = NFS.Process_Field_String(msg);

			foreach (Named_Field nf in carr)
            {
                switch (nf.Name)
                {
                    case "asx":
                        data.Width = nf.Field;
                        break;
                    case "asy":
                        data.Height = nf.Field;
                        break;
                }
            }
            return data;
        }

        public AVData ParseAVData(string msg)
        {
            AVData data = new AVData();
            System.Collections.ArrayList carr = NFS.Process_Field_String(msg);

            foreach (Named_Field nf in carr)
            {
                switch (nf.Name)
                {
                    case "avln":
                        data.LotNumber = nf.Field;
                        break;
                    case "ava":
                        data.Audio = nf.Field;
                        break;
                    case "avv":
                        data.Video = nf.Field;
                        break;
                }
            }
            return data;
        }

        public List<ClockData> ParseClockData(string msg)
        {
            List<ClockData> list = new List<ClockData>();
            // Null or empty input yields an empty list, not a list holding a blank entry.
            if (string.IsNullOrEmpty(msg)) return list;

			if (msg.StartsWith("$")) msg = msg.Substring(1);

            System.Collections.ArrayList carr = NFS.Process_Field_String(msg);
            // Every field fills this one object, so the returned list never has more than one
            // entry.
            ClockData data = new ClockData();
            // Name of the most recent message key. A tm that arrives before any message key leaves
            // ClockType unchanged.
            string currentSource = "";
            bool hasData = false;

            foreach (Named_Field nf in carr)
            {
                if (nf.Name == "clr")
                {
                    data.IsClear = true;
                    hasData = true;
                }
                else if (nf.Name == "tm")
                {
                    data.Time = nf.Field;
                    hasData = true;
                    
                    // Determine type based on previous field name (key)
                    if (currentSource == "live" || currentSource == "ivt1")
                    {
                        data.ClockType = "HC";
                    }
                    else if (currentSource == "clock1" || currentSource == "ivc1")
                    {
                        data.ClockType = "SC";
                    }
                    else if (currentSource == "clock2")
                    {
                        data.ClockType = "TOI";
                    }
                    else if (currentSource == "ivp1")
                    {
                        if (string.IsNullOrEmpty(data.ClockType)) data.ClockType = "PC";
                    }
                }
                else if (nf.Name == "tl")
                {
                    data.Title = nf.Field;
                    data.ClockType = "PC"; // Title implies PC message
                    hasData = true;
                }
                else
                {
                    // This is a message (live, ivt1, clock1, ivc1, clock2, ivp1)
                    data.Message = nf.Field;
                    hasData = true;
                    
                    // Set type based on key
                    if (nf.Name == "live") data.ClockType = "HC";
                    else if (nf.Name == "ivt1") data.ClockType = "HC";
                    else if (nf.Name == "clock1" || nf.Name == "ivc1") data.ClockType = "SC";
                    else if (nf.Name == "clock2") data.ClockType = "TOI";
                    else if (nf.Name == "ivp1") data.ClockType = "PC";
                    
                    currentSource = nf.Name;
                }
            }

            if (hasData)
            {
                list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// Strips '$' and ',', parses the rest in the current culture, formats it as currency, then
        /// cuts the text at the last ".00". Example: "1,250" becomes 1250, which formats as
        /// "$1,250.00" under en-US and is returned as "$1,250". "12.5" formats as "$12.50" and is
        /// returned whole because it contains no ".00". Null, empty or unparseable input comes back
        /// unchanged.
        /// </summary>
        private string FormatPrice(string rawPrice)
        {
            if (string.IsNullOrEmpty(rawPrice)) return rawPrice;
            try
            {
                // Remove commas and $ if they exist to parse standard
                string cleanPrice = rawPrice.Replace("$", "").Replace(",", "");
                if (double.TryParse(cleanPrice, out double priceVal))
                {
                    // Format as currency and remove trailing .00
                    string formatted = priceVal.ToString("C");
                    int decimalIndex = formatted.LastIndexOf(".00");
                    if (decimalIndex > 0)
                    {
                        return formatted.Substring(0, decimalIndex);
                    }
                    return formatted;
                }
                return rawPrice;
            }
            catch
            {
                return rawPrice;
            }
        }
    }
}
