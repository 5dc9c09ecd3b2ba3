/*
 * Turns a fixed slice of an input string into a 12-digit UPC-A code ending in a modulo-10 check
 * digit.
 */
namespace ZenleNia {
    using System.Collections.Generic;
    using System.Linq;



    public static class BarcodeUtils
    {
        public static string Kickback2UPC_A(string kbp)
        {
            // Needs at least 16 characters: the 10 taken from index 6 plus the leading 4 make the
            // 11 digits that the check digit is computed over.
            string partial = "4" + kbp.Substring(6, 10);
            return partial + BarcodeUtils.CheckDigit(partial);
        }

        public static int CheckDigit(string str)
        {
            // int.Parse throws on any character that is not a digit.
            var ints = str.ToCharArray().Select(x => int.Parse(x.ToString())).ToList();

            var odd = new List<int>();
            var even = new List<int>();

            for (int i = 0; i < ints.Count; i++)
            {
                if (i % 2 == 0)
                {
                    even.Add(ints[i]);
                }
                else
                {
                    odd.Add(ints[i]);
                }
            }
            int sum = even.Sum() * 3 + odd.Sum();
            // Zero-based even positions weigh 3. For 03600029145 that gives 14*3 + 16 = 58, so the
            // check digit is 2; the outer % 10 turns a result of 10 into 0.
            return (10 - (sum % 10)) % 10;
        }

    }
}
