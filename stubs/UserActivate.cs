// Stand-in for the vendor's licence activation, which can't be had here: it refuses every licence number.
namespace QuadeRo
{
    class UserActivate
    {
        public static bool checkValidLicence(string licence)
        {
            return false;
        }
    }
}
