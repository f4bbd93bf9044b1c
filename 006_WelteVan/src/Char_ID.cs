/*
 * Classifies a single character into a set of public boolean flags, so a parser can test it by
 * category instead of comparing codes. Setting the character through the one-argument constructor
 * or the Char_Code setter clears every flag and then recomputes them, so the flags describe only
 * the current character. The default constructor clears the flags without classifying, which
 * leaves the object on character zero with every flag false. Several flags overlap: an underscore,
 * letter or digit sets Letter_Digit_Underscore, and a space or tab sets Space_Or_Horizontal_Tab.
 */
using System;

namespace WelteVan
{
    // This class converts the parameter character into a list of indicators.

    public class Char_ID
    {
        // Instance variables

        private Char    char_Code;

        // Indicators will be set when the char_Code is set.

        public bool End;                        // (char) 4 = Ctrl-D
        public bool Equal_Sign;                 // EqualSign
        public bool Semicolon;                  // Semicolon
        public bool Quote;                      // Quote
        public bool Underscore;                 // Underscore
        public bool Period;                     // Period
        public bool Space;                      // Space
        public bool Horizontal_Tab;             // Horizontal_Tab
        public bool Space_Or_Horizontal_Tab;    // Space or Horizontal Tab
        public bool Parenthesis_Opening;        // Parenthesis_Opening
        public bool Parenthesis_Closing;        // Parenthesis_Closing
        public bool Brace_Opening;              // Brace_Opening
        public bool Brace_Closing;              // Brace_Closing
        public bool Letter;                     // Letter
        public bool Digit;                      // Digit
        public bool Letter_Or_Digit;            // Letter or Digit
        public bool Letter_Digit_Underscore;    // Letter, Digit, or Underscore
        /// <summary>
        /// True for a period, an underscore, or any character Char.IsLetterOrDigit accepts;
        /// Set_Field_Character sets it, not the main switch.
        /// </summary>
        public bool Field_Character;            // Character allowed in a field
        /// <summary>
        /// Newline and Linefeed are both set only for '\n', and '\r' sets just Carriage_Return, so
        /// a CRLF pair is seen as two separate characters.
        /// </summary>
        public bool Newline;                    // Hex 0A
        public bool Linefeed;                   // Hex 0A
        public bool Carriage_Return;            // Hex 0D

        public bool Field_Separator;
        public bool Field_Terminator;
        public bool Row_Terminator;

        public bool Block_Delimiter_Opening;    // Opening brace
        public bool Block_Delimiter_Closing;    // Closing brace

        //*********************************************************************
        // Constructors

        public Char_ID()                // Default constructor
        {
            // Char.MinValue is character zero; only the flags are cleared here, so no
            // classification runs and every flag stays false.
            char_Code = Char.MinValue;
            Initialize_Indicators();
        }

        public Char_ID(Char c)          // Constructor -- sets character
        {                               //  up for processing
            char_Code = c;
            Set_Indicators();
        }

        //********************************************************************
        // Getters and setters.

        public Char Char_Code
        {
            get {return this.char_Code; }   
            set {
               // Each assignment reclassifies, so reading any flag right after setting Char_Code
               // gives the new character's flags.
               this.char_Code = value; // Sets the char code and
               Set_Indicators();              // also sets indicators.
            }
        }

        //******************************************************************
        // Private methods

        private void Set_Indicators()
        {
            // The switch and the tests below only ever set flags to true, so without this reset a
            // flag left from the previous character would survive a Char_Code change.
            Initialize_Indicators();            // Turn off all indicators
            Set_Field_Character();

            switch (char_Code)      // Common character codes
            {
                case (Char) 4: End = true;
                    break;
                case '=': Equal_Sign = true;
                    break;
                case ';': Semicolon = true;
                    break;
                case '\"': Quote = true;
                    break;
                // For '_', Underscore and Letter_Digit_Underscore are set here and Field_Character
                // by Set_Field_Character, while Letter, Digit and Letter_Or_Digit stay false.
                case '_': Underscore = true;
                    Letter_Digit_Underscore = true;
                    break;
                case '.': Period = true;
                    break;
                case ' ': Space = true;
                    Space_Or_Horizontal_Tab = true;
                    break;
                case '\t': Horizontal_Tab = true;
                    Space_Or_Horizontal_Tab = true;
                    break;
                case '(': Parenthesis_Opening = true;
                    break;
                case ')': Parenthesis_Closing = true;
                    break;
                case '{': Brace_Opening = true;
                    Block_Delimiter_Opening = true;
                    break;
                case '}': Brace_Closing = true;
                    Block_Delimiter_Closing = true;
                    break;
            }

            // Char.IsLetter and Char.IsDigit go by Unicode categories, so accented letters and
            // non-ASCII decimal digits set these flags too, not only A–Z and 0–9.
            if (Char.IsLetter(char_Code))
            {
                Letter = true;
                Letter_Or_Digit = true;
                Letter_Digit_Underscore = true;
            }

            if (Char.IsDigit(char_Code))
            {
                Digit = true;
                Letter_Or_Digit = true;
                Letter_Digit_Underscore = true;
            }

            if (char_Code.Equals('\n'))
            {
                Linefeed = true;
                Newline = true;
            }

            if (char_Code.Equals('\r'))
            {
                Carriage_Return = true;
            }
        }

        private void Set_Field_Character()
        {
            switch(this.char_Code)
            {
                case '.' : Field_Character = true;
                    break;
                case '_' : Field_Character = true;
                    break;
            }

            // Char.IsLetterOrDigit accepts the same characters as the two tests in Set_Indicators,
            // so Field_Character is true whenever Letter_Or_Digit is.
            if (Char.IsLetterOrDigit (char_Code))
            {   Field_Character = true;
            }
        }

        /// <summary>
        /// Any new flag must be cleared here too, or a true value set for one character would carry
        /// over to the next.
        /// </summary>
        private void Initialize_Indicators()
        {
            End = false;
            Equal_Sign = false;
            Semicolon = false;
            Quote = false;
            Underscore = false;
            Period = false;
            Space = false;
            Horizontal_Tab = false;
            Space_Or_Horizontal_Tab = false;
            Parenthesis_Opening = false;
            Parenthesis_Closing = false;
            Brace_Opening = false;
            Brace_Closing = false;
            Letter = false;
            Digit = false;
            Letter_Or_Digit = false;
            Letter_Digit_Underscore = false;
            Field_Character = false;
            Newline = false;
            Linefeed = false;
            Carriage_Return = false;

            Field_Separator = false;
            Field_Terminator = false;
            Row_Terminator = false;

            Block_Delimiter_Opening = false;
            Block_Delimiter_Closing = false;
        }
    }
}
