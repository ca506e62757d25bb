/*
 * String keys named for the primary and secondary theme colors.
 */
namespace Brivevio.Gestor.Forms.Common
{
    public class Constants
    {
        public const string PRIMARY_COLOR = "PrimaryColor";
        public const string SECONDARY_COLOR = "SecondaryColor";
    }
}
