/*
 * Brand colours as #RRGGBB hex strings and the company name; Company carries a leading slash for
 * path use, CompanyName does not.
 */
namespace BeltaFen.Core.Constants
{
    public class CompanyConstants
    {
        public const string CompanyColour = "#1b335f";

        public const string CompanyDarkTextColour = "#000000";

        public const string CompanyLightTextColour = "#FFFFFF";

        public const string Company = "/SyvoRio";

        public const string CompanyName = "SyvoRio";

        public const string BeltaFenFontColour = "#000000";
    }
}
