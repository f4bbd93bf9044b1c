/*
 * Splits a text buffer into lines, and each line into tokens, reading one character at a time.
 * Setting FileString, or passing a string to the constructor, loads the buffer and starts reading
 * at its beginning. Each GetNextLine call then consumes one line from RemainingFileString, fills
 * Pval with up to 40 tokens, sets Pval_Index to their count and keeps the line's text in Line.
 * Tokens are separated by spaces, commas, pipes or equals signs, may be double-quoted to keep
 * separators, and a backslash makes the next character literal. GetNextChar consumes the remaining
 * text and TestNextChar only peeks at it.
 */
using System.Linq;

namespace BrineTra
{
    class LString
    {
        // LString wraps a string that is parsed character - by - character.
        #region fields and properties

        // for csv files
        private string fileString = "";
        public string FileString
        {
            get { return fileString; }
            set
            {
                fileString = value;
                // Resetting the remaining text here means that assigning FileString restarts
                // parsing from the first character.
                remainingFileString = value;
            }
        }
        private string remainingFileString = "";
        public string RemainingFileString
        {
            // Holds what GetNextLine has not yet consumed, and is empty once the whole buffer has
            // been read.
            get { return remainingFileString; }
        }

        // tokens parsed from the current line
        private const int pval_lim = 40;
        /// <summary>
        /// The size is fixed, so AddVal drops any token after the 40th.
        /// </summary>
        private readonly string[] pval = new string[pval_lim];
        /// <summary>
        /// Returns the internal array itself, so a caller holding it sees its contents overwritten
        /// by the next GetNextLine call; slots at or past Pval_Index hold "".
        /// </summary>
        public string[] Pval { get { return pval; } }
        private int pval_index = 0;
        public int Pval_Index { get { return pval_index; } }

        // full line of text
        private string line = "";
        /// <summary>
        /// Holds the last parsed line without its line ending; quotes and escaping backslashes are
        /// kept in it.
        /// </summary>
        public string Line { get { return line; } }
        #endregion

        public LString()
        {

        }
        public LString(string s)
        {
            fileString = s;
            remainingFileString = s;
        }
        /// <summary>
        /// Copies only the text and starts reading it from the beginning; the other instance's read
        /// position, tokens and line are not copied.
        /// </summary>
        public LString(LString ls)
        {
            fileString = ls.fileString;
            remainingFileString = ls.fileString;
        }
        /// <summary>
        /// Empties only the buffer; Pval, Pval_Index and Line keep the values from the last line.
        /// </summary>
        public void Clear()
        {
            fileString = "";
            remainingFileString = "";
        }

        public bool GetNextLine()
        {
            // called to parse next line
            // sets pvals array

            for (int i = 0; i < pval_lim; i++) pval[i] = "";
            // Blanking every slot first, as the loop above does, stops values from a longer
            // earlier line from lingering past Pval_Index.
            pval_index = 0;

            string token = "";
            line = "";
            bool MoreRecordsInFile = true;
            bool foundOne = false;

            // The loop is only left through a return, either at end of input or at a line ending.
            while (MoreRecordsInFile)
            {
                string c = GetNextChar();
                switch (c)
                {
                    // At end of input the pending token is added; a last line that produced no
                    // token returns false.
                    case "":
                        if (token.Length > 0)
                        {
                            AddVal(token);
                            foundOne = true;
                        }
                        return foundOne;

                    // Separators flush a non-empty token, so a run such as ",," adds no empty
                    // values.
                    case " ":
                        line += c;
                        if (token.Length > 0) // skip multiple spaces
                        {
                            AddVal(token);
                            token = "";
                            foundOne = true;
                        }
                        break;

                    case ",":
                        line += c;
                        if (token.Length > 0)
                        {
                            AddVal(token);
                            token = "";
                            foundOne = true;
                        }
                        break;

                    case "|":
                        line += c;
                        if (token.Length > 0)
                        {
                            AddVal(token);
                            token = "";
                            foundOne = true;
                        }
                        break;

                    case "=":
                        line += c;
                        if (token.Length > 0)
                        {
                            AddVal(token);
                            token = "";
                            foundOne = true;
                        }
                        break;

                    // A quote starts a value only when no token is pending, and inside it
                    // separators and line endings are ordinary characters. A quote in the middle
                    // of a token, as in ab"c, goes to Line but not to the token, and the token
                    // ends up as abc.
                    case "\"":
                        {
                            line += c;
                            bool moreToken = true;
                            if (token.Length == 0)
                            {
                                while (moreToken)
                                {
                                    c = GetNextChar();
                                    switch (c)
                                    {
                                        // For an unterminated quote the inner loop stops here; the
                                        // next outer read then returns "", so the collected text
                                        // is still added at end of input.
                                        case "":
                                            moreToken = false;
                                            break;
                                        case "\"":
                                            line += c;
                                            moreToken = false;
                                            // The value is added even when empty, so "" yields an
                                            // empty value.
                                            AddVal(token);
                                            token = "";
                                            foundOne = true;
                                            break;
                                        // Inside quotes, a backslash before a quote or another
                                        // backslash keeps only that second character in the token;
                                        // before any other character, both the backslash and that
                                        // character are kept.
                                        case "\\":
                                            line += c;
                                            string c2 = TestNextChar();
                                            switch (c2)
                                            {
                                                case "\"":
                                                    string c3 = GetNextChar();
                                                    line += c3;
                                                    token += c3;
                                                    break;
                                                case "\\":
                                                    string c4 = GetNextChar();
                                                    line += c4;
                                                    token += c4;
                                                    break;
                                                default:
                                                    line += c;
                                                    token += c;
                                                    string c5 = GetNextChar();
                                                    line += c5;
                                                    token += c5;
                                                    break;
                                            }
                                            break;
                                        default:
                                            line += c;
                                            token += c;
                                            break;
                                    }
                                }
                            }
                            break;
                        }
                    // Adds the pending token even when empty, so a line ending in a separator
                    // yields a trailing "", unless a closing quote has just added the value.
                    case "\n":
                        if (token.Length > 0 || !line.EndsWith("\""))
                        {
                            AddVal(token);
                        }
                        return true;
                    // A carriage return that is not followed by a newline is kept as an ordinary
                    // character of the token.
                    case "\r":
                        {
                            string c2 = TestNextChar();
                            if (c2 == "\n") // windows
                            {
                                // Consuming the \n here makes \r\n count as one line ending.
                                string dummy = GetNextChar();
                                if (token.Length > 0 || !line.EndsWith("\""))
                                {
                                    AddVal(token);
                                }
                                return true;
                            }
                            else
                            {
                                line += c;
                                token += c;
                                break;
                            }

                        }
                    // Outside quotes, a double backslash gives one backslash. Any other backslash
                    // is kept and takes the next character into the token without treating it as a
                    // separator, so a\,b stays one token.
                    case "\\":
                        {
                            string c2 = TestNextChar();
                            if (c2 == "\\")
                            {
                                line += c2;
                                token += c2;
                                string dummy = GetNextChar();
                            }
                            else
                            {
                                line += c;
                                token += c;
                                line += c2;
                                token += c2;
                                string dummy = GetNextChar();
                            }
                            break;
                        }
                    default:
                        line += c;
                        token += c;
                        break;
                }
            }
            return foundOne;
        }

        private void AddVal(string val)
        {
            // Once 40 values are stored, later values are ignored and Pval_Index stays at 40.
            if (pval_index < pval_lim)
            {
                pval[pval_index] = val;
                pval_index++;
            }
        }
        private string GetNextChar()
        {
            // The empty string is the end-of-input signal that GetNextLine tests for.
            if (remainingFileString.Length == 0) return "";
            string c = remainingFileString.Substring(0, 1);
            remainingFileString = remainingFileString.Substring(1, remainingFileString.Length - 1);
            return c;
        }
        private string TestNextChar()
        {
            // Looks at the next character without consuming it, so the caller can decide whether
            // to advance.
            if (remainingFileString.Length == 0) return "";
            string c = remainingFileString.Substring(0, 1);
            return c;
        }
    }
}
