using System.Collections.Generic;
using System.Threading;
using NewTek.NDI;

namespace ItemView.Services
{
    /// <summary>
    /// Lists the NDI sources on the network. NDI names a source "COMPUTER (Source)"; the name is
    /// split at the first '(' and the last ')', so inner parentheses stay in the source part.
    /// </summary>
    public class NDIService
    {
        public List<Source> GetNDISources()
        {
            using (Finder finder = new Finder(true, null, null))
            {
                // Discovery is asynchronous; the wait gives sources time to appear.
                Thread.Sleep(500);
                return finder.Sources;
            }
        }

        public string ExtractComputerName(string fullName)
        {
            int open = fullName.IndexOf('(');
            return open > 0 ? fullName.Substring(0, open).Trim() : fullName;
        }

        public string ExtractSourceName(string fullName)
        {
            int open = fullName.IndexOf('(');
            int close = fullName.LastIndexOf(')');
            return open > 0 && close > open ? fullName.Substring(open + 1, close - open - 1).Trim() : fullName;
        }
    }
}
