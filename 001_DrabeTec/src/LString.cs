/*
 * Splits text held in memory into lines, and each line into values, by consuming it one character
 * at a time from the front of remainingFileString. GetNextLine refills the shared Pval array (up
 * to 40 entries, count in Pval_Index) and sets Line to the line's raw text, so a caller reads them
 * after each call and before the next. Spaces, commas, pipes and equals signs separate values.
 * Double quotes enclose a value that may contain separators, and backslashes carry the next
 * character into the value. Constructing the object or setting FileString restarts reading from
 * the beginning.
 */
namespace DrabeTec
{
    internal class LString
    {
        /// <summary>
        /// Capacity of pval; AddVal drops any values in one line beyond this count.
        /// </summary>
        private const int pval_lim = 40;
        /// <summary>
        /// Number of values stored by the last GetNextLine call.
        /// </summary>
        private int pval_index;

        private string fileString = "";
        /// <summary>
        /// Unread tail of fileString; each GetNextChar call removes its first character.
        /// </summary>
        private string remainingFileString = "";
        private readonly string[] pval = new string[pval_lim];
        private string line = "";


        public LString()
        {
        }

        public LString(string s)
        {
            fileString = s;
            remainingFileString = s;
        }

        /// <summary>
        /// Copies only the text. Reading restarts at the beginning instead of at ls's position, and
        /// ls's values aren't carried over.
        /// </summary>
        public LString(LString ls)
        {
            fileString = ls.fileString;
            remainingFileString = ls.fileString;
        }

        public string FileString
        {
            get => fileString;
            set
            {
                fileString = value;
                remainingFileString = value;
            }
        }

        public string RemainingFileString => remainingFileString;

        /// <summary>
        /// Returns the internal array itself, which the next GetNextLine call clears and refills.
        /// </summary>
        public string[] Pval => pval;

        public int Pval_Index => pval_index;

        public string Line => line;

        /// <summary>
        /// Pval and Line keep the values from the last call.
        /// </summary>
        public void Clear()
        {
            fileString = "";
            remainingFileString = "";
        }

        // returns false if file is empty, i.e., no lines, and no more are available

        public bool GetNextLine()
        {
            // e collects the value in progress. All 40 slots are reset so that entries past
            // Pval_Index read as empty.
            var e = "";
            line = "";

            for (var p = 0; p < pval_lim; p++)
            {
                pval[p] = "";
            }

            pval_index = 0;
            var valid = true;
            // ret_val turns true once a value is stored. It decides the result only when the text
            // ends without a newline, because a newline always returns true, even for a blank
            // line.
            var ret_val = false;

            while (valid)
            {
                var x = GetNextChar();

                switch (x)
                {
                    // End of text: any pending value is stored. Trailing text without a newline
                    // still counts as a line, but a tail made only of separators returns false.
                    case "":
                        if (e.Length > 0)
                        {
                            AddVal(e);
                            ret_val = true;
                        }

                        return ret_val;
                    // A separator closes a non-empty value, and a run of separators stores
                    // nothing, so "a,,b" gives "a" and "b".
                    case " ":
                        line += x;
                        if (e.Length > 0)
                        {
                            AddVal(e);
                            e = "";
                            ret_val = true;
                        }

                        continue;
                    case ",":
                        line += x;
                        if (e.Length > 0)
                        {
                            AddVal(e);
                            e = "";
                            ret_val = true;
                        }

                        continue;
                    // |
                    case "\u007c":
                        line += x;
                        if (e.Length > 0)
                        {
                            AddVal(e);
                            e = "";
                            ret_val = true;
                        }

                        continue;
                    case "=":
                        line += x;
                        if (e.Length > 0)
                        {
                            AddVal(e);
                            e = "";
                            ret_val = true;
                        }

                        continue;
                    case "\"":
                        {
                            line += x;

                            bool in_string;

                            // A quote opens a quoted value only at the start of a value. In the
                            // middle of a value it goes into Line but not into the value, so ab"c
                            // gives abc.
                            if (e.Length == 0)
                            {
                                in_string = true;
                            }
                            else
                            {
                                continue;
                            }

                            // Reads up to the closing quote, which stores the value even when it
                            // is empty, so "" gives one empty value. Separators and newlines
                            // inside are kept. If the text ends first, the end-of-text case stores
                            // what was collected.
                            while (in_string)
                            {
                                x = GetNextChar();

                                switch (x)
                                {
                                    case "":
                                        in_string = false;
                                        continue;
                                    case "\"":
                                        line += x;
                                        in_string = false;
                                        AddVal(e);
                                        e = "";
                                        ret_val = true;
                                        continue;
                                    // \" and \\ put only the quote or the backslash into the
                                    // value. Any other backslash keeps both itself and the next
                                    // character, so \n stays as two characters.
                                    case "\\":
                                        {
                                            line += x;
                                            var y = TestNextChar();
                                            switch (y)
                                            {
                                                case "\"":
                                                    {
                                                        var key_char = GetNextChar();
                                                        line += key_char;
                                                        e += key_char;
                                                        continue;
                                                    }
                                                case "\\":
                                                    {
                                                        var key_lit = GetNextChar();
                                                        line += key_lit;
                                                        e += key_lit;
                                                        continue;
                                                    }
                                            }

                                            line += x;
                                            e += x;
                                            var key = GetNextChar();
                                            line += key;
                                            e += key;
                                            continue;
                                        }
                                    default:
                                        line += x;
                                        e += x;
                                        continue;
                                }
                            }

                            continue;
                        }
                    // The newline stores the pending value even if it is empty. For example, "a
                    // \n" gives two values, "a" and "". After a closing quote the value is already
                    // stored.
                    case "\n":
                        if (e.Length > 0 || !line.EndsWith("\""))
                        {
                            AddVal(e);
                        }
                        return true;
                    // A carriage return ends the line only when a newline follows it; a lone one
                    // becomes part of the value.
                    case "\r":
                        {
                            var z = TestNextChar();
                            if (z == "\n")
                            {
                                GetNextChar();
                                if (e.Length > 0 || !line.EndsWith("\""))
                                {
                                    AddVal(e);
                                }
                                return true;
                            }

                            line += x;
                            e += x;
                            continue;
                        }
                    // Outside quotes, \\ gives one backslash. Any other backslash keeps itself and
                    // the next character, so \, stays in the value as two characters instead of
                    // splitting it.
                    case "\\":
                        {
                            var z = TestNextChar();
                            if (z == "\\")
                            {
                                line += z;
                                e += z;
                                GetNextChar();
                            }
                            else
                            {
                                line += x;
                                e += x;
                                var key = GetNextChar();
                                line += key;
                                e += key;
                            }
                            continue;
                        }
                    default:
                        {
                            line += x;
                            e += x;
                            continue;
                        }
                }
            }

            return ret_val;
        }

        /// <summary>
        /// Values beyond pval_lim are dropped without notice, and Pval_Index stays at 40.
        /// </summary>
        private void AddVal(string val)
        {
            if (pval_index < pval_lim)
            {
                pval[pval_index] = val;
                pval_index++;
            }
        }

        /// <summary>
        /// Returns "" at the end of the text, which GetNextLine treats as the end signal.
        /// </summary>
        private string GetNextChar()
        {
            if (remainingFileString.Length == 0)
            {
                return "";
            }

            var ret_val = remainingFileString.Substring(0, 1);
            remainingFileString = remainingFileString.Substring(1, remainingFileString.Length - 1);

            return ret_val;
        }

        /// <summary>
        /// Looks one character ahead without consuming it.
        /// </summary>
        private string TestNextChar()
        {
            // returns "" if the end of the file has been reached
            if (remainingFileString.Length == 0)
            {
                return "";
            }

            return remainingFileString.Substring(0, 1);
        }
    }
}
