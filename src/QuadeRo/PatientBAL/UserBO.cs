/*
 * Static state for the signed-in user, the clinic and the licence; numOfUses starts as
 * unregistered until the licence state is read into it.
 */
namespace QuadeRo.PatientBAL
{
    static class UserBO
    {
        //-1: licensed, above 0: trial uses left, -2: unregistered
        public static int numOfUses = -2;
        public static int uid;
        public static int utype;
        public static string username;
        public static string password;
        public static string name;
        public static string securityQuest;
        public static string securityAns;
        public static string clinicName;
        public static string clinicAddress;
        public static string licence;
    }
}
