/*
 * Produces the document number that follows a given one, keeping its four-character prefix and a
 * seven-digit zero-padded counter.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System.Linq;

namespace belmedor.api.Belmedor.Functions
{
    public class newnum
    {
        public static string MaxNumber(string maxdoc)
        {
            // Characters 4 to 10 must be digits, so "INV-0000041" gives 42 and then "INV-0000042".
            // Shorter input throws, any characters after the eleventh are dropped, and a counter
            // of 9999999 makes zeroCount negative, which Enumerable.Repeat rejects.
            var maxaNumber = int.Parse(maxdoc.Substring(4, 7)) + 1;
            var surfix = maxaNumber.ToString();
            var zeroCount = 7 - surfix.Length;
            string zeroString = string.Concat(Enumerable.Repeat("0", zeroCount));
            var returnstring = maxdoc.Substring(0, 4) + zeroString + surfix;
            return returnstring;
        }
    }
}
