/*
 * Keeps a set of global HTML-style colour strings, one per named text element, each starting as
 * black "#000000" and settable from anywhere in the process. On request, these strings are turned
 * into 1-pixel outline pens. Every GetOutlinePenFor method reads its matching property at the
 * moment of the call and passes it to one shared converter. As a result, a pen reflects the string
 * as it is then, and changing the string later does not alter pens already handed out.
 */
using System.Drawing;

namespace BrineTra
{
    public class FontColors
    {

        //General Font Colors (unless changed later by user)
        public static string FontColorTopItem { get; set; } = "#000000";
        public static string FontColorItem { get; set; } = "#000000";
        public static string FontColorItemAlt { get; set; } = "#000000";
        public static string FontColorDesc { get; set; } = "#000000";
        public static string FontColorListH { get; set; } = "#000000";
        public static string FontColorList { get; set; } = "#000000";
        public static string FontColorPriceH { get; set; } = "#000000";
        public static string FontColorPrice { get; set; } = "#000000";
        public static string FontColorIncrement1 { get; set; } = "#000000";
        public static string FontColorIncrement2 { get; set; } = "#000000";
        public static string FontColorBottomMessage { get; set; } = "#000000";
        public static string FontColorSpecialH { get; set; } = "#000000";
        public static string FontColorSpecial { get; set; } = "#000000";
        public static string FontColorAddItemH { get; set; } = "#000000";
        public static string FontColorAddItem { get; set; } = "#000000";
        public static string FontColorCrawl { get; set; } = "#000000";
        public static string FontColorTopCrawl { get; set; } = "#000000";
        public static string FontColorL3 { get; set; } = "#000000";
        public static string FontColorPhone { get; set; } = "#000000";
        public static string FontColorWeb { get; set; } = "#000000";
        public static string FontColorSingleL3 { get; set; } = "#000000";
        public static string FontColorClock { get; set; } = "#000000";
        public static string FontColorArt { get; set; } = "#000000";
        public static string FontColorFeatured { get; set; } = "#000000";
        public static string FontColorText { get; set; } = "#000000";
        public static string FontColorTopStack { get; set; } = "#000000";

        //Font Color Outline Pens

        public static Pen GetOutlinePenForTopItem()
        {
            return CreatePenFromColorString(FontColorTopItem);
        }

        public static Pen GetOutlinePenForItem()
        {
            return CreatePenFromColorString(FontColorItem);
        }

        public static Pen GetOutlinePenForItemAlt()
        {
            return CreatePenFromColorString(FontColorItemAlt);
        }

        public static Pen GetOutlinePenForDesc()
        {
            return CreatePenFromColorString(FontColorDesc);
        }

        public static Pen GetOutlinePenForListH()
        {
            return CreatePenFromColorString(FontColorListH);
        }

        public static Pen GetOutlinePenForList()
        {
            return CreatePenFromColorString(FontColorList);
        }

        public static Pen GetOutlinePenForPriceH()
        {
            return CreatePenFromColorString(FontColorPriceH);
        }

        public static Pen GetOutlinePenForPrice()
        {
            return CreatePenFromColorString(FontColorPrice);
        }

        public static Pen GetOutlinePenForIncrement1()
        {
            return CreatePenFromColorString(FontColorIncrement1);
        }

        public static Pen GetOutlinePenForIncrement2()
        {
            return CreatePenFromColorString(FontColorIncrement2);
        }

        public static Pen GetOutlinePenForBottomMessage()
        {
            return CreatePenFromColorString(FontColorBottomMessage);
        }

        public static Pen GetOutlinePenForSpecialH()
        {
            return CreatePenFromColorString(FontColorSpecialH);
        }

        public static Pen GetOutlinePenForSpecial()
        {
            return CreatePenFromColorString(FontColorSpecial);
        }

        public static Pen GetOutlinePenForAddItemH()
        {
            return CreatePenFromColorString(FontColorAddItemH);
        }

        public static Pen GetOutlinePenForAddItem()
        {
            return CreatePenFromColorString(FontColorAddItem);
        }

        public static Pen GetOutlinePenForCrawl()
        {
            return CreatePenFromColorString(FontColorCrawl);
        }

        public static Pen GetOutlinePenForTopCrawl()
        {
            return CreatePenFromColorString(FontColorTopCrawl);
        }

        public static Pen GetOutlinePenForL3()
        {
            return CreatePenFromColorString(FontColorL3);
        }

        public static Pen GetOutlinePenForPhone()
        {
            return CreatePenFromColorString(FontColorPhone);
        }

        public static Pen GetOutlinePenForWeb()
        {
            return CreatePenFromColorString(FontColorWeb);
        }

        public static Pen GetOutlinePenForSingleL3()
        {
            return CreatePenFromColorString(FontColorSingleL3);
        }

        public static Pen GetOutlinePenForClock()
        {
            return CreatePenFromColorString(FontColorClock);
        }

        public static Pen GetOutlinePenForArt()
        {
            return CreatePenFromColorString(FontColorArt);
        }

        public static Pen GetOutlinePenForFeatured()
        {
            return CreatePenFromColorString(FontColorFeatured);
        }

        public static Pen GetOutlinePenForTopStack()
        {
            return CreatePenFromColorString(FontColorTopStack);
        }



        // Utility method to create a Pen from a color string
        private static Pen CreatePenFromColorString(string colorString)
        {
            Color color = ColorTranslator.FromHtml(colorString);  // Convert the string to a Color object
            // Width is fixed at 1 here. A caller wanting a thicker outline sets Width on the
            // returned pen.
            return new Pen(color, 1);  // Create a Pen with a 1-pixel width
        }
    }
}
