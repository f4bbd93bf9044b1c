using System;
using System.Text;

namespace N_B_array
{
    public class B_array
    {
        public byte[] b_array = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER");
    }
    /// <summary>
    /// Returns a new array the same length as `b`; the input array is not modified.
    /// </summary>
    public class Fillc
    {
        public byte[] fillc(byte[] b, int skip)
        {
            DateTime dt = DateTime.Now;
            B_array b_obj = new B_array();

            int b_len = b.Length;
            int ba_len = b_obj.b_array.Length;
            byte[] final = new byte[b_len];

            // The starting key index comes from the year digits followed by the day-of-year
            // digits, read as one integer and taken modulo the key length. Day 5 and day 50 of
            // the same year give different integers, so the start shifts from day to day.
            // Output from one day can only be reversed with the same start index.
            int ba_count = int.Parse(dt.Date.Year.ToString() + dt.Date.DayOfYear.ToString()) % ba_len;

            // Applying XOR twice with the same key sequence and the same skip gives back the
            // input. The same routine therefore works in both directions, as long as both
            // calls fall on the same calendar day.
            for (int i = 0; i < b_len; i++)
            {
                // The first `skip` bytes are copied unchanged and do not advance the key
                // index. If `skip` is at least the input length, the output is a plain copy.
                if (i < skip)
                {
                    final[i] = b[i];
                }
                else
                {
                    final[i] = (byte)(b[i] ^ b_obj.b_array[ba_count]);
                    ba_count += 1;
                    // The key index wraps to zero, so inputs longer than the key reuse it
                    // cyclically.
                    if (ba_count >= ba_len) ba_count = 0;
                }
            }

            return final;
        }
    }
}
