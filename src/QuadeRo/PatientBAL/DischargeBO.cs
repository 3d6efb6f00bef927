/*
 * Holds the discharge summary's three texts statically, shared between forms, each starting empty.
 */
namespace QuadeRo.PatientBAL
{
    static class DischargeBO
    {
        public static string dischargeTo = "";
        public static string coveringNote = "";
        public static string endNote = "";
    }
}
