/*
 * Two plain data classes for one item's displayable text, with no logic beyond get and set. IIData
 * carries five strings: Item, VSKU, Description, ListPrice and Price. IIValue carries the first
 * three plus separate sections for list, regular and special pricing. Each section has a present
 * flag with an int index, and header and price text; the regular and special prices also have
 * suffixes. The class also holds a special-price-active flag, two increment strings and a list of
 * RichTextSegment pieces for the description. Nothing converts one class into the other.
 */
using System.Collections.Generic;

namespace BrineTra
{
    public class IIData
    {
        /// <summary>
        /// All string fields start as "", so a new IIData never returns null unless a setter is
        /// given null.
        /// </summary>
        private string item = "";
        private string vSKU = "";
        private string description = "";
        private string listPrice = "";
        private string price = "";

        /// <summary>
        /// Empty constructor; every value is supplied through the setters after construction.
        /// </summary>
        public IIData()
        {

        }

        public string Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public string VSKU
        {
            get
            {
                return vSKU;
            }
            set
            {
                vSKU = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public string ListPrice
        {
            get
            {
                return listPrice;
            }
            set
            {
                listPrice = value;
            }
        }

        public string Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
            }
        }

    }
    public class IIValue
    {
        private string item = "";
        private string vSKU = "";
        private string description = "";
        /// <summary>
        /// Each IndexPresent flag pairs with the int stored next to it. Since the int defaults to
        /// 0, the flag is the only way to tell a real index 0 from "no index".
        /// </summary>
        private bool listHeaderIndexPresent;
        private int listHeaderIndex;
        private string listHeader = "";
        private string listPrice = "";
        private bool headerIndexPresent;
        private int headerIndex;
        private string header = "";
        private string price = "";
        /// <summary>
        /// The price text and its suffix are stored separately and are never joined in this class.
        /// </summary>
        private string price_suffix = "";
        private bool specialHeaderIndexPresent;
        private int specialHeaderIndex;
        private string specialHeader = "";
        private string specialPrice = "";
        private string specialPrice_suffix = "";
        /// <summary>
        /// Defaults to false. Nothing here ties it to SpecialPrice being non-empty, so the flag and
        /// the text can disagree.
        /// </summary>
        private bool specialPriceActive;
        private string increments1 = "";
        private string increments2 = "";
        /// <summary>
        /// Starts as an empty list, so a new IIValue can be iterated without a null check.
        /// </summary>
        private List<RichTextSegment> descriptionSegments = new List<RichTextSegment>();

        public IIValue()
        {

        }

        public string Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public string VSKU
        {
            get
            {
                return vSKU;
            }
            set
            {
                vSKU = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public bool ListHeaderIndexPresent
        {
            get
            {
                return listHeaderIndexPresent;
            }
            set
            {
                listHeaderIndexPresent = value;
            }
        }

        public int ListHeaderIndex
        {
            get
            {
                return listHeaderIndex;
            }
            set
            {
                listHeaderIndex = value;
            }
        }

        public string ListHeader
        {
            get
            {
                return listHeader;
            }
            set
            {
                listHeader = value;
            }
        }

        public string ListPrice
        {
            get
            {
                return listPrice;
            }
            set
            {
                listPrice = value;
            }
        }

        public bool HeaderIndexPresent
        {
            get
            {
                return headerIndexPresent;
            }
            set
            {
                headerIndexPresent = value;
            }
        }

        public int HeaderIndex
        {
            get
            {
                return headerIndex;
            }
            set
            {
                headerIndex = value;
            }
        }

        public string Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        public string Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
            }
        }

        public string Price_suffix
        {
            get
            {
                return price_suffix;
            }
            set
            {
                price_suffix = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this has no initializer, so it is null until set. Only code in
        /// the same assembly can set it.
        /// </summary>
        public string Price_prefix { get; internal set; }

        public bool SpecialHeaderIndexPresent
        {
            get
            {
                return specialHeaderIndexPresent;
            }
            set
            {
                specialHeaderIndexPresent = value;
            }
        }

        public int SpecialHeaderIndex
        {
            get
            {
                return specialHeaderIndex;
            }
            set
            {
                specialHeaderIndex = value;
            }
        }

        public string SpecialHeader
        {
            get
            {
                return specialHeader;
            }
            set
            {
                specialHeader = value;
            }
        }

        public string SpecialPrice
        {
            get
            {
                return specialPrice;
            }
            set
            {
                specialPrice = value;
            }
        }

        public string SpecialPrice_suffix
        {
            get
            {
                return specialPrice_suffix;
            }
            set
            {
                specialPrice_suffix = value;
            }
        }

        public bool SpecialPriceActive
        {
            get
            {
                return specialPriceActive;
            }
            set
            {
                specialPriceActive = value;
            }
        }

        public string Increments1
        {
            get
            {
                return increments1;
            }
            set
            {
                increments1 = value;
            }
        }

        public string Increments2
        {
            get
            {
                return increments2;
            }
            set
            {
                increments2 = value;
            }
        }

        /// <summary>
        /// The getter hands out the same list instance, so callers that add to it change this
        /// object. The setter can replace the list, including with null.
        /// </summary>
        public List<RichTextSegment> DescriptionSegments
        {
            get
            {
                return descriptionSegments;
            }
            set
            {
                descriptionSegments = value;
            }
        }



    }
}
