/*
 * Combines two strings into a 100-character result by XOR-ing them character by character.
 */
namespace BrineTra
{
    public class Small
    {
        private char[] c1 = new char[100];
        private char[] c2 = new char[100];
        private readonly char[] c3 = new char[100];

        /// <summary>
        /// s2 must hold at least 100 characters. Shorter input throws from Substring or from the c2
        /// indexing. The first characters of c1 come from s1, and each c1[a] is combined with
        /// s2[a].
        /// </summary>
        public string Smallx(string s1, string s2)
        {
            s1 += s2;
            s1 = s1.Substring(0, 100);
            c1 = s1.ToCharArray();
            c2 = s2.ToCharArray();
            for (int a = 0; a < 100; a++)
            {
                // c3 is reused across calls. Every call overwrites all 100 slots.
                c3[a] = (char)(c1[a] ^ c2[a]);
            }
            return new string(c3);
        }

    }


}
