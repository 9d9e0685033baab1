/*
 * Spells a decimal amount in Indian-style words by recursively splitting off crore, lakh, thousand
 * and hundred groups; each group's count is spelled by the same recursion.
 */
using System;

namespace AmountInWords
{
    // Amount in words as Indian receipts write it (crore, lakh, thousand, hundred), whole rupees.
    public class AmountInWords
    {
        static readonly string[] Units = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        public string ConvertIntoWords(decimal amount)
        {
            // Paise are dropped, so 12.75 becomes 12 and then "Twelve Only".
            long rupees = (long)decimal.Truncate(amount);
            // Zero is handled here because Units[0] is empty.
            return (rupees == 0 ? "Zero" : Words(rupees)) + " Only";
        }

        static string Words(long n)
        {
            // Example: 12345678 gives One Crore, then 2345678 gives Twenty Three Lakh Forty Five
            // Thousand Six Hundred Seventy Eight.
            if (n >= 10000000)
                return Join(Words(n / 10000000) + " Crore", n % 10000000);
            if (n >= 100000)
                return Join(Words(n / 100000) + " Lakh", n % 100000);
            if (n >= 1000)
                return Join(Words(n / 1000) + " Thousand", n % 1000);
            if (n >= 100)
                return Join(Units[n / 100] + " Hundred", n % 100);
            // 45 gives Forty plus Five.
            return n < 20 ? Units[n] : Join(Tens[n / 10], n % 10);
        }

        static string Join(string head, long rest)
        {
            // A zero remainder adds nothing, so 40 gives "Forty" with no trailing space.
            return rest == 0 ? head : head + " " + Words(rest);
        }
    }
}
