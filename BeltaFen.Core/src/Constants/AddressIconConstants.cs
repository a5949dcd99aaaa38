/*
 * Icon name strings per address kind; Work maps to "city" and Other to "map", so values do not
 * follow the constant names.
 */
namespace BeltaFen.Core.Constants
{
    public class AddressIconConstants
    {
        public const string Home = "home";
        public const string Work = "city";
        public const string School = "school";
        public const string Other = "map";
        public const string History = "history";
        public const string Popular = "bookmark";
    }
}
