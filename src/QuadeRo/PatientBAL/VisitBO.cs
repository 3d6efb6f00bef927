/*
 * Static state of the visit being recorded, read and written across forms; test and meds are
 * shared lists of text entries such as id:name:value, which stay until something clears them.
 */
using System.Collections;

namespace QuadeRo.PatientBAL
{
    static class VisitBO
    {
        public static int date_id;
        public static string visitDate;
        public static string complaints;
        public static string pulse;
        public static string bp;
        public static string temp;
        public static string diagnosis;
        public static string examination;
        public static string plan;
        public static int progressScore;
        public static float fees;
        public static ArrayList test = new ArrayList();
        public static ArrayList meds = new ArrayList();
    }
}
