using System.Configuration;

namespace Jaldelor
{
    /// <summary>
    /// Site-wide settings and helpers that both pages call.
    /// </summary>
    public static class JaldeloriTest
    {
        /// <summary>
        /// This code holds no licence, so it is never "1" and every page stops at its licence text.
        /// </summary>
        public static readonly string cfg_hasLicence = "0";

        /// <summary>
        /// "1" when online testing is enabled in Web.config.
        /// </summary>
        public static string cfg_testOnline
        {
            get { return ConfigurationManager.AppSettings["testOnline"]; }
        }

        /// <summary>
        /// The message an unlicensed site shows in place of its pages.
        /// </summary>
        public static string licence()
        {
            return "Phần mềm chưa có giấy phép sử dụng.";
        }

        /// <summary>
        /// The content of every page's head.
        /// </summary>
        public static string PageHeaders()
        {
            return "<meta charset=\"utf-8\" />";
        }

        /// <summary>
        /// The CSS display value of an option row: hidden when the option is blank once &amp;nbsp; is
        /// removed and it is trimmed.
        /// </summary>
        public static string displayDecision(string choice)
        {
            return choice.Replace("&nbsp;", "").Trim().Length == 0 ? "none" : "";
        }

        /// <summary>
        /// Replaces each wildcard [1] to [4], which names an original choice, with the letter at which
        /// that choice is shown. Digit k of the four-digit permutation, from the left, is the choice
        /// shown at the k-th letter, so for 3142 [1] becomes B and [3] becomes A.
        /// </summary>
        public static string replaceWildCard(string choice, int permutation)
        {
            string digits = permutation.ToString("0000");
            for (int position = 0; position < 4; position++)
            {
                choice = choice.Replace("[" + digits[position] + "]", "ABCD".Substring(position, 1));
            }
            return choice;
        }
    }
}
