/*
 * One patient's details as plain public fields, with the ids, a single-character gender, weight
 * and height as floats and the date of birth kept as text.
 */
namespace QuadeRo.PatientBAL
{
    class PatientBO
    {
        public int patientID;
        public int userID;
        public string name;
        public char gender;
        public string landlineNo;
        public string mobileNo;
        public string qualification;
        public string occupation;
        public float weight;
        public float height;
        public string bloodGroup;
        public string DOB;
        public string address_desc;
        public string place;
        public string state;
        public string country;
    }
}
