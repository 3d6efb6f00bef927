/*
 * Static data-access layer for a SQLite clinic database. Each method builds one or more SQL
 * strings by concatenation, opens a fresh DatabaseConnection, runs them through ExecuteQuery,
 * returnDataReader or returnDataTable, and calls Closeconn in a finally block. Results come back
 * as bools, ints, strings or ArrayLists, or are written into the static fields of VisitBO,
 * DischargeBO and UserBO for other code to read. Some calls depend on earlier ones: insertNewVisit
 * and updateDischarge read VisitBO state, and returnSecurityDetails and returnPassword use
 * UserBO.uid as set by checkUsernameSecurity. The users row with uid 1 holds the main account and
 * the first-run flag, while the row with uid 2 stores either a licence key or a usage count.
 */
using System;
using System.Linq;
using QuadeRo.PatientBAL;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Globalization;

namespace QuadeRo.PatientBAL
{
    /// <summary>
    /// Every member is static and keeps no state of its own; any state shared between calls lives
    /// in the database or in the static BO classes.
    /// </summary>
    class BAL
    {
        /// <summary>
        /// Doubles each single quote so the text can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null is returned unchanged, and concatenating null into a string adds
        /// nothing, so the literal becomes ''.
        /// </summary>
        private static string escapeValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Marks the uid 2 row as licensed by setting its username to 'luser' and storing the key
        /// in its password column. returnLicence reads the key back only while the username is
        /// 'luser'. Returns true whenever ExecuteQuery does not throw, whether or not a row was
        /// changed.
        /// </summary>
        public static bool registerLicence(string licence)
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "update users set username = 'luser', password = '" + escapeValue(licence) + "' where uid = 2";
            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                // The error is shown to the user and then rethrown, so the caller still sees the
                // failure.
                MessageBox.Show(exc.Message);
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Switches the uid 2 row to trial mode: username 'tuser' and the use count stored as text
        /// in the password column. After this, returnLicence returns "NONE" and returnUses parses
        /// the count, e.g. uses 5 is stored as '5' and read back as 5.
        /// </summary>
        public static bool registernonLicence(int uses)
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "update users set username = 'tuser', password = '" + uses + "' where uid = 2";
            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Returns the trial use count parsed from the uid 2 password column, or -1 when that row
        /// is not in 'tuser' mode. A value that is not an integer makes int.Parse throw, which is
        /// shown and rethrown.
        /// </summary>
        public static int returnUses()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "select password from users where uid = '2' and username = 'tuser';";
            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                if (sqlReader.HasRows)
                {
                    // Only the first matching row is read, because the loop returns on its first
                    // pass.
                    while (sqlReader.Read())
                    {
                        return int.Parse(sqlReader[0].ToString());
                    }
                    return int.Parse(sqlReader[0].ToString());
                }
                return -1;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Tells whether a medicine (lab false) or a test (lab true) with exactly this name already
        /// exists. The parameter order is (lab, name), the reverse of addNewEntity. Returns true as
        /// soon as the reader reports any row.
        /// </summary>
        public static bool checkDuplicateEntities(bool lab, string name)
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query;
            if(!lab)
                query = "select medicine_name from medicine_Description where medicine_name = '" + escapeValue(name) + "';";
            else
                query = "select test_name from tests where test_name = '" + escapeValue(name) + "';";
            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                if (sqlReader.HasRows)
                    return true;
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }
        
        /// <summary>
        /// Returns the licence key stored by registerLicence, or "NONE" when the uid 2 row is not
        /// in 'luser' mode.
        /// </summary>
        public static string returnLicence()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "select password from users where uid = '2' and username = 'luser';";
            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        return sqlReader[0].ToString();
                    }
                    return sqlReader[0].ToString();
                }
                return "NONE";
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Serves two roles. With check true it reads the first-run flag of uid 1. With check false
        /// it clears that flag to 'N' and returns true.
        /// </summary>
        public static bool isFirstTime(bool check)
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query;

            if (check)
            {
                query = "select isfirsttime from users where uid =1;";
                try
                {
                    SQLiteDataReader sqlReader = oCnn.returnDataReader(query);

                    while (sqlReader.Read())
                    {
                        // Only an exact "Y" counts as first time. 'N', 'y' or an empty value
                        // returns false.
                        if (((sqlReader[0].ToString()) == "Y"))
                        {
                            return true;
                        }
                        return false;
                    }
                    // Reached only when uid 1 has no row, which is then also treated as a first
                    // run.
                    return true;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                    throw exc;
                }
                finally
                {
                    oCnn.Closeconn();
                }
            }
            else
            {
                // Writing 'N' makes later calls with check true return false.
                query = "update users set isfirsttime = 'N' where uid =1;";
                try
                {
                    oCnn.ExecuteQuery(query);
                    return true;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                    throw exc;
                }
                finally
                {
                    oCnn.Closeconn();
                }
            }
        }

        /// <summary>
        /// Returns pid, name and birth for patients whose name starts with the given text. For
        /// example, "Jo" yields LIKE 'Jo%', and SQLite's LIKE ignores ASCII case, so "john" also
        /// matches. An empty name yields '%' and lists every patient. A null name throws
        /// NullReferenceException from Replace before any query runs.
        /// </summary>
        public static DataTable BindSearchGrid(PatientBO oPatient)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "Select pid,name,birth from patient_personal";
            // Quotes are doubled inline here, with the same effect as escapeValue.
            query = query + " where name like '" + (oPatient.name).Replace("'", "''") + "%'";

            try
            {
                return oCnn.returnDataTable(query);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Walks every pid and keeps the value from the last row the reader yields, then adds one.
        /// For example, rows 1, 2, 5 in that order give 6, and an empty table gives 1. A pid that
        /// is not an integer makes int.Parse throw.
        /// </summary>
        public static int returnLatestPID()
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "select pid from patient_personal";
            int counter = 0;

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                while (sqlReader.Read())
                {
                    counter = int.Parse(sqlReader[0].ToString());
                }
                return counter + 1;
            }
            catch (Exception exc)
            {
                // Unlike the methods above, errors from here on are rethrown without a message
                // box, so callers must report them.
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Same scheme as returnLatestPID, applied to visits.date_id. An empty table gives 1.
        /// </summary>
        public static int returnLatestVisitID()
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "select date_id from visits";
            int counter = 0;

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                while (sqlReader.Read())
                {
                    counter = int.Parse(sqlReader[0].ToString());
                }
                return counter + 1;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }
        

        /// <summary>
        /// Writes a new patient as two rows: patient_personal (uid fixed to 2) and an address row
        /// linked by pid. Returns true only if both ExecuteQuery calls complete without throwing.
        /// </summary>
        public static bool insertNewPatient(PatientBO oPatient)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            // Weight and height use the invariant culture so the SQL always gets a dot decimal.
            // For example, 72.5 stays 72.5 rather than becoming 72,5 under a comma-decimal locale,
            // which would split the value list.
            string query = "insert into patient_personal(uid,name,gender,landlineno,mobileno,qualification,occupation,weight,height,blood_group,birth) values(2,'" + oPatient.name.Replace("'","''") + "',";
            query = query + "'" + oPatient.gender + "','" + escapeValue(oPatient.landlineNo) + "','" + escapeValue(oPatient.mobileNo) + "','" + escapeValue(oPatient.qualification) + "','" + escapeValue(oPatient.occupation) + "'," + oPatient.weight.ToString(CultureInfo.InvariantCulture) + ",";
            query = query + oPatient.height.ToString(CultureInfo.InvariantCulture) + ",'" + escapeValue(oPatient.bloodGroup) + "','" + escapeValue(oPatient.DOB) + "');";

            // returnLatestPID runs here, while query2 is being built and before the patient insert
            // below, so the address row gets the current last pid plus one. That is the pid the
            // new patient row is expected to receive.
            string query2 = "insert into address(pid,address_desc,place,state,country) values(" + returnLatestPID() + ",'" + escapeValue(oPatient.address_desc) + "','" + escapeValue(oPatient.place) + "','" + escapeValue(oPatient.state) + "','" + escapeValue(oPatient.country) + "');";
            
            try
            {
                // The personal row is inserted before the address row, in that fixed order.
                oCnn.ExecuteQuery(query);
                oCnn.ExecuteQuery(query2);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Inserts one visit for oPatient.patientID with uid fixed to 2. Every other field comes
        /// from the static VisitBO, so the caller must fill VisitBO first. fees is passed
        /// separately and formatted with the invariant culture.
        /// </summary>
        public static bool insertNewVisit(PatientBO oPatient, float fees)
        {
            DatabaseConnection oCnn = new DatabaseConnection();


            string query = "insert into visits(pid,visit_date,uid,diagnosis,examination,plan,progress,fee,pulse,bloodpressure,temperature,complaints) values(" + oPatient.patientID + ",'" + escapeValue(VisitBO.visitDate) + "',2,'" + escapeValue(VisitBO.diagnosis) + "','" + escapeValue(VisitBO.examination) + "','" + escapeValue(VisitBO.plan) + "'," + VisitBO.progressScore.ToString() + "," + fees.ToString(CultureInfo.InvariantCulture) + ", '" + escapeValue(VisitBO.pulse) + "','" + escapeValue(VisitBO.bp) + "','" + escapeValue(VisitBO.temp) + "','" + escapeValue(VisitBO.complaints) + "');";

            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }
        /// <summary>
        /// Builds a PatientBO from the first patient_personal row and the first address row for
        /// this pid. id must parse as an integer; otherwise int.Parse throws FormatException while
        /// the queries are built, before the try block. The patient needs a row in both tables for
        /// the column reads to succeed.
        /// </summary>
        public static PatientBO loadPatientDetails(string id)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            PatientBO oPatient = new PatientBO();
            string query = "select pid,uid,name,gender,landlineno,mobileno,qualification,occupation,weight,height,blood_group,birth from patient_personal where pid =" + int.Parse(id) + ";";
            string query2 = "select aid,pid,address_desc,place,state,country from address where pid =" + int.Parse(id) + ";";
            string query3 = "select phid,pid,description from past_history where pid = " + int.Parse(id) + ";";


            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                SQLiteDataReader sqlReader2 = oCnn.returnDataReader(query2);
                SQLiteDataReader sqlReader3 = oCnn.returnDataReader(query3);
                sqlReader.Read();
                sqlReader2.Read();

                // patientID is taken from the argument rather than from the row.
                oPatient.patientID = int.Parse(id);
                oPatient.userID = int.Parse(sqlReader[1].ToString());
                oPatient.name = (sqlReader[2].ToString());
                // Only the first character of the stored gender is kept. An empty value makes the
                // [0] index throw.
                oPatient.gender = (sqlReader[3].ToString().ToCharArray()[0]);
                oPatient.landlineNo = sqlReader[4].ToString();
                oPatient.mobileNo = sqlReader[5].ToString();
                oPatient.qualification = sqlReader[6].ToString();
                oPatient.occupation = sqlReader[7].ToString();
                // float.Parse here uses the current culture, as does the reader's ToString, so the
                // text round-trips within the same locale.
                oPatient.weight = float.Parse(sqlReader[8].ToString());
                oPatient.height = float.Parse(sqlReader[9].ToString());
                oPatient.bloodGroup = sqlReader[10].ToString();
                oPatient.DOB = sqlReader[11].ToString();
                oPatient.address_desc = sqlReader2[2].ToString();
                oPatient.place = sqlReader2[3].ToString();
                oPatient.state = sqlReader2[4].ToString();
                oPatient.country = sqlReader2[5].ToString();

                return oPatient;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        

        /// <summary>
        /// Returns a two-element list for uid 2 visits of one patient: [0] holds visit_date strings
        /// and [1] holds the matching date_id strings, aligned by index. For example, dates {d1,
        /// d2} with ids {"4", "9"} mean that choosing d2 loads visit 9. With no visits, both inner
        /// lists are empty but still present.
        /// </summary>
        public static ArrayList returnVisitsList(string id)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "select date_id,visit_date from visits where pid =" + int.Parse(id) + " and uid = 2;";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                ArrayList mainAL = new ArrayList();
                ArrayList aryList = new ArrayList();
                ArrayList aryList2 = new ArrayList();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        aryList.Add(sqlReader[1].ToString());
                        aryList2.Add(sqlReader[0].ToString());
                    }
                }
                mainAL.Add(aryList);
                mainAL.Add(aryList2);
                return mainAL;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Collects the progress value of every visit of the patient, as strings in reader order,
        /// across all uids. Returns an empty list when there are none.
        /// </summary>
        public static ArrayList returnProgressScores(int pid)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "select progress from visits where pid = " + pid + ";";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                ArrayList scores = new ArrayList();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        scores.Add(sqlReader[0].ToString());
                    }
                }

                return scores;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        
        /// <summary>
        /// Loads one visit into static state rather than returning it: scalar fields go to VisitBO
        /// and DischargeBO, and the test and medicine lines go to VisitBO.test and VisitBO.meds.
        /// updateDischarge later reuses VisitBO.date_id set here. If no visit has this date_id, the
        /// VisitBO and DischargeBO fields keep their previous values, while test and meds are still
        /// replaced with empty lists.
        /// </summary>
        public static void loadVisitDetails(int date_id)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "select visit_date, diagnosis, examination, plan, progress,fee,pulse,bloodpressure,temperature,complaints,dischargeTo,dischargeCoveringNote,dischargeEndNote from visits where date_id = " + date_id.ToString() + ";";
            string query2 = "select v.tid,t.test_name,v.value from labs v, tests t where v.date_id =" + date_id + " and v.tid = t.tid;";
            string query3 = "select m.mdid,d.medicine_name,m.frequency from meds m, medicine_description d where m.date_id =" + date_id + " and m.mdid = d.mdid;";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                SQLiteDataReader sqlReader2 = oCnn.returnDataReader(query2);
                SQLiteDataReader sqlReader3 = oCnn.returnDataReader(query3);

                ArrayList arylst1 = new ArrayList();
                ArrayList arylst2 = new ArrayList();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        // date_id is the key, so at most one row is expected. With more rows, each
                        // pass overwrites the fields.
                        VisitBO.date_id = date_id;
                        VisitBO.visitDate = sqlReader[0].ToString();
                        VisitBO.diagnosis = sqlReader[1].ToString();
                        VisitBO.examination = sqlReader[2].ToString();
                        VisitBO.plan = sqlReader[3].ToString();
                        VisitBO.pulse = sqlReader[6].ToString();
                        VisitBO.bp = sqlReader[7].ToString();
                        VisitBO.temp = sqlReader[8].ToString();
                        VisitBO.complaints = sqlReader[9].ToString();
                        // An empty or non-numeric progress value makes int.Parse throw, which
                        // aborts the whole load.
                        VisitBO.progressScore = int.Parse(sqlReader[4].ToString());
                        // Prefixing "0" lets an empty fee parse as 0 and leaves numbers unchanged
                        // in value, e.g. "250" becomes "0250", which parses to 250.
                        VisitBO.fees = float.Parse("0" + sqlReader[5].ToString());
                        DischargeBO.dischargeTo = "" + sqlReader[10].ToString();
                        DischargeBO.coveringNote = "" + sqlReader[11].ToString();
                        DischargeBO.endNote = "" + sqlReader[12].ToString();
                        
                    }
                }

                if (sqlReader2.HasRows)
                {
                    while (sqlReader2.Read())
                    {
                        // Each test becomes "tid:test_name:value", e.g. "3:CBC:12.5". A colon
                        // inside the name or value adds extra fields for anyone splitting on ':'.
                        arylst1.Add(sqlReader2[0].ToString() + ":" + sqlReader2[1].ToString() + ":" + sqlReader2[2].ToString());
                    }
                    
                }

                if (sqlReader3.HasRows)
                {
                    while (sqlReader3.Read())
                    {
                        // Medicines use the same "mdid:medicine_name:frequency" shape.
                        arylst2.Add(sqlReader3[0].ToString() + ":" + sqlReader3[1].ToString() + ":" + sqlReader3[2].ToString());
                    }

                }
                // Clear empties the old list objects, so any other reference still held to them
                // sees empty lists. The fields are then pointed at the freshly built lists.
                VisitBO.test.Clear();
                VisitBO.meds.Clear();
                VisitBO.test = arylst1;
                VisitBO.meds = arylst2;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Overwrites every personal and address column for oPatient.patientID. It returns true
        /// when neither statement throws, even if no row had that pid.
        /// </summary>
        public static bool updatePatientDetails(PatientBO oPatient)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "update patient_personal set name = '" + escapeValue(oPatient.name) + "',";
            query = query + "gender = '" + oPatient.gender + "',landlineno = '" + escapeValue(oPatient.landlineNo) + "',mobileno = '" + escapeValue(oPatient.mobileNo) + "',";
            query = query + "qualification ='" + escapeValue(oPatient.qualification) + "',occupation='" + escapeValue(oPatient.occupation) + "',weight=" + oPatient.weight.ToString(CultureInfo.InvariantCulture) + ",height=";
            query = query + oPatient.height.ToString(CultureInfo.InvariantCulture) + ",blood_group = '" + escapeValue(oPatient.bloodGroup) + "',birth='" + escapeValue(oPatient.DOB) + "'";
            query = query + " where pid=" + oPatient.patientID + ";";

            // The address update matches on pid alone, so every address row of that patient
            // receives the same values.
            string query2 = "update address set address_desc = '" + escapeValue(oPatient.address_desc) + "',place='" + escapeValue(oPatient.place) + "',state='" + escapeValue(oPatient.state) + "',country='" + escapeValue(oPatient.country) + "'";
            query2 = query2 + "where pid = " + oPatient.patientID + ";";

            try
            {
                oCnn.ExecuteQuery(query);
                oCnn.ExecuteQuery(query2);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Adds a test (lab true) or a medicine (lab false) by name. There is no duplicate check
        /// here; checkDuplicateEntities, whose arguments come in the opposite order, provides one.
        /// </summary>
        public static bool addNewEntity(string entityName, bool lab)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "";
            if (lab)
            {
                query = "insert into tests(test_name) values('" + escapeValue(entityName) + "');";
            }
            else
            {
                query = "insert into medicine_description(medicine_name) values('" + escapeValue(entityName) + "');";
            }

            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch(Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Returns [0] tid strings and [1] test names, aligned by index and sorted by name. This
        /// order is the reverse of returnVisitsList, where [0] holds the display values. A tid
        /// taken from [0] is the eid that addEntityValue expects for labs.
        /// </summary>
        public static ArrayList loadTests ()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            
            string query = "";
            
                query = "select tid,test_name from tests order by test_name;";
       

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                ArrayList aryList1 = new ArrayList();
                ArrayList aryList2 = new ArrayList();
                ArrayList mainList = new ArrayList();

                while (sqlReader.Read())
                {
                    aryList1.Add(sqlReader[1].ToString());
                    aryList2.Add(sqlReader[0].ToString());
                }

                mainList.Add(aryList2);
                mainList.Add(aryList1);

                return mainList;
            }
            catch(Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Same shape as loadTests: [0] mdid strings and [1] medicine names sorted by name. The ids
        /// feed addEntityValue for meds.
        /// </summary>
        public static ArrayList loadMeds()
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "";

            query = "select mdid,medicine_name from medicine_description order by medicine_name;";


            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                ArrayList aryList1 = new ArrayList();
                ArrayList aryList2 = new ArrayList();
                ArrayList mainList = new ArrayList();

                while (sqlReader.Read())
                {
                    aryList1.Add(sqlReader[1].ToString());
                    aryList2.Add(sqlReader[0].ToString());
                }

                mainList.Add(aryList2);
                mainList.Add(aryList1);

                return mainList;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Checks credentials in two steps: find the first uid with this username, then look for
        /// that uid with the given password. The result is int[3]: {1, uid, utype_id} on success,
        /// or {0, 0, 0} when either step finds nothing, since unset slots stay 0.
        /// </summary>
        public static int[] checkLogin(string username, string password)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            int[] arr = new int[3];

            query = "select uid from users where username='" + escapeValue(username) + "';";

            try
            {

                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);

                if (sqlReader.Read())
                {

                    // The uid from the first lookup is placed unquoted into the second query, so
                    // only the first user with a duplicate username is ever tried.
                    query = "select uid,utype_id from users where uid = " + sqlReader[0] + " and password = '" + escapeValue(password) + "';";

                    sqlReader = oCnn.returnDataReader(query);
                    if (sqlReader.Read())
                    {
                        arr[0] = 1;
                        arr[1] = int.Parse(sqlReader[0].ToString());
                        arr[2] = int.Parse(sqlReader[1].ToString());
                    }
                    else
                    {
                        arr[0] = 0;
                    }

                    return arr;
                }
                else
                {
                    arr[0] = 0;
                    return arr;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Looks up a user by username and, if found, stores uid and utype in UserBO. Returns false
        /// and leaves UserBO untouched otherwise. returnSecurityDetails and returnPassword rely on
        /// the UserBO.uid set here.
        /// </summary>
        public static bool checkUsernameSecurity(string username)
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "";

            query = "select uid,utype_id from users where username='" + escapeValue(username) + "';";

            try
            {

                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);

                if (sqlReader.Read())
                {
                    UserBO.uid = int.Parse(sqlReader[0].ToString());
                    UserBO.utype = int.Parse(sqlReader[1].ToString());
                    return true;
                    
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

            finally
            {
                oCnn.Closeconn();
            }
        }
       

        /// <summary>
        /// Copies the security question and answer for UserBO.uid into UserBO. When no row matches,
        /// those fields keep their previous values.
        /// </summary>
        public static void returnSecurityDetails()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "select security_question,security_answer from users where uid =" + UserBO.uid + ";";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                

                if (sqlReader.Read())
                {
                    UserBO.securityQuest = sqlReader[0].ToString();
                    UserBO.securityAns = sqlReader[1].ToString();
                }
                
            }
            catch(Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Returns the stored password for UserBO.uid, or an empty string when no user has that
        /// uid.
        /// </summary>
        public static string returnPassword()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "select password from users where uid =" + UserBO.uid + ";";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);


                if (sqlReader.Read())
                {
                    return sqlReader[0].ToString();
                }
                else
                    return "";

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Builds one entry per patient and visit_date with the summed fee, shaped "pid:b-c:sum"
        /// from a stored date of the form a-b-c. For example, pid 7 with two visits on the same
        /// stored date, at fees 200 and 300, gives one entry ending ":500". With no visits, the
        /// list holds the single entry "none".
        /// </summary>
        public static ArrayList returnReportDetails()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query;

            ArrayList al = new ArrayList();

            query = "select pid,visit_date,SUM(fee) from visits GROUP BY pid, visit_date;";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        // Only the second and third '-' separated parts of visit_date are kept. A
                        // date with fewer than two hyphens makes GetValue throw
                        // IndexOutOfRangeException.
                        al.Add(sqlReader[0].ToString() + ":" + sqlReader[1].ToString().Split('-').GetValue(1) + "-" + sqlReader[1].ToString().Split('-').GetValue(2) + ":" + sqlReader[2].ToString());
                    }
                }
                else
                    al.Add("none");
                return al;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Links a test result (lab true, into labs with tid) or a medicine frequency (lab false,
        /// into meds with mdid) to the visit date_id. eid must be the matching id from loadTests or
        /// loadMeds. loadVisitDetails reads these rows back through joins on those ids.
        /// </summary>
        public static bool addEntityValue(bool lab, int eid, int date_id, string value)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            if (lab)
            {
                query = "insert into labs(date_id,tid,value) values(" + date_id.ToString() + "," + eid.ToString() + ",'" + escapeValue(value) + "');";
            }
            else
            {
                query = "insert into meds(date_id,mdid,frequency) values(" + date_id.ToString() + "," + eid.ToString() + ",'" + escapeValue(value) + "');";
            }

            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Returns {clinic_name, address} from the first clinic_details row, or the single entry
        /// "none". Callers can tell the cases apart by a count of 2 or 1.
        /// </summary>
        public static ArrayList returnClinicDetails()
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;
            ArrayList aryList = new ArrayList();

            query = "select clinic_name,address from clinic_details;";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                if (sqlReader.Read())
                {
                    aryList.Add(sqlReader[0].ToString());
                    aryList.Add(sqlReader[1].ToString());
                }
                else
                    aryList.Add("none");

                return aryList;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Fills UserBO for a management screen from three queries. The clinic name and address
        /// come from the last clinic_details row read. Username, password, name and security
        /// details come from uid 1. UserBO.licence receives the uid 2 password column, which holds
        /// the licence key in 'luser' mode but the use count in 'tuser' mode.
        /// </summary>
        public static void returnManagementDetails()
        {
            DatabaseConnection oCnn = new DatabaseConnection();
            string query = "select clinic_name,address from clinic_details;";
            string query2 = "select username,password,name,security_question,security_answer from users where uid = 1;";
            string query3 = "select username,password from users where uid = 2";
            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                SQLiteDataReader sqlReader2 = oCnn.returnDataReader(query2);
                SQLiteDataReader sqlReader3 = oCnn.returnDataReader(query3);

                while (sqlReader.Read())
                {
                    UserBO.clinicName = sqlReader[0].ToString();
                    UserBO.clinicAddress = sqlReader[1].ToString();
                }

                while (sqlReader2.Read())
                {
                    UserBO.username = sqlReader2[0].ToString();
                    UserBO.password = sqlReader2[1].ToString();
                    UserBO.name = sqlReader2[2].ToString();
                    UserBO.securityQuest = sqlReader2[3].ToString();
                    UserBO.securityAns = sqlReader2[4].ToString();
                    
                }

                while (sqlReader3.Read())
                {
                    UserBO.licence = sqlReader3[1].ToString();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Expects clinicDetails[0] to be the name and [1] the address, the same order
        /// returnClinicDetails produces, and writes them to the clinic_details row with id 1.
        /// </summary>
        public static bool updateClinicDetails(ArrayList clinicDetails)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update clinic_details set clinic_name = '" + clinicDetails[0].ToString().Replace("'","''") + "' , address = '" + escapeValue(clinicDetails[1].ToString()) + "' where id = 1;";

            // The UserBO copies change before the update runs, so they hold the new values even if
            // ExecuteQuery then throws.
            UserBO.clinicName = clinicDetails[0].ToString();
            UserBO.clinicAddress = clinicDetails[1].ToString();

            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Changes the password of uid 1 specifically, not of UserBO.uid. Openconn is called before
        /// ExecuteQuery here and in the methods below.
        /// </summary>
        public static bool updatePassword(string changedPassword)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update users set password = '" + escapeValue(changedPassword) + "' where uid =1 ;";
            try
            {
                oCnn.Openconn();
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Renames uid 1. Because checkLogin searches by username, the old name stops matching.
        /// </summary>
        public static bool updateUsername(string changedUsername)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update users set username = '" + escapeValue(changedUsername) + "' where uid =1 ;";
            try
            {
                oCnn.Openconn();
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Stores both the question and the answer for uid 1 in one statement.
        /// </summary>
        public static bool updateSecurityQuestion(string securityQuestion, string securityAnswer)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update users set security_question = '" + escapeValue(securityQuestion) + "',security_answer = '" + escapeValue(securityAnswer) + "' where uid =1 ;";
            try
            {
                oCnn.Openconn();
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Sets the display name column of uid 1.
        /// </summary>
        public static bool updateName(string name)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update users set name = '" + escapeValue(name) + "' where uid =1 ;";
            try
            {
                oCnn.Openconn();
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Writes the three DischargeBO texts into the visit whose date_id is in VisitBO.date_id,
        /// normally set by loadVisitDetails. A null DischargeBO field makes Replace throw before
        /// anything is written; loadVisitDetails always leaves them non-null.
        /// </summary>
        public static bool updateDischarge()
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update visits set dischargeTo = '" + DischargeBO.dischargeTo.Replace("'","''") + "', dischargeCoveringNote = '" + DischargeBO.coveringNote.Replace("'","''") + "', dischargeEndNote = '" + DischargeBO.endNote.Replace("'","''") + "' where date_id =" + VisitBO.date_id.ToString() + " ;";

            try
            {
                oCnn.Openconn();
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Sets cancelStatus to the text 'true' on appointments that match the patient, date and
        /// time exactly as stored. returnAppointmentsList then skips them, because it shows only
        /// rows whose value is 'false'.
        /// </summary>
        public static bool cancelAppointment(int pid, string date, string time)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "update appointments set cancelStatus = 'true' where patient_id = " + pid + " and date = '" + escapeValue(date) + "' and time = '" + escapeValue(time) + "';";

            try
            {
                oCnn.Openconn();
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Adds an appointment without setting cancelStatus, so the column's default decides
        /// whether returnAppointmentsList, which shows only 'false', lists it.
        /// </summary>
        public static bool addAppointment(int patientID, string date, string time, string comment)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            query = "insert into appointments(patient_id, date, time, comment) values('" + patientID + "','" + escapeValue(date) + "','" + escapeValue(time) + "','" + escapeValue(comment) + "');";

            try
            {
                oCnn.ExecuteQuery(query);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Returns the uncancelled appointments for one date as "patient_id,date,time,comment"
        /// strings. A comma inside the comment produces more than four parts when the string is
        /// split.
        /// </summary>
        public static ArrayList returnAppointmentsList(string date)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query;

            ArrayList alist = new ArrayList();

            // time is ordered as text, so "09:30" sorts before "10:00" but "9:30" sorts after it.
            query = "select patient_id,date,time,comment from appointments where date='" + escapeValue(date) + "' and cancelStatus = 'false' order by time;";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                while (sqlReader.Read())
                {
                    alist.Add(sqlReader[0].ToString() + "," + sqlReader[1].ToString() + "," + sqlReader[2].ToString() + "," + sqlReader[3].ToString());
                }
                return alist;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }

        /// <summary>
        /// Reads the name of the first row for this pid. The pid must exist for the column read
        /// after Read to succeed.
        /// </summary>
        public static string returnPatientName(int id)
        {
            DatabaseConnection oCnn = new DatabaseConnection();

            string query = "select name from patient_personal where pid=" + id.ToString() + ";";

            try
            {
                SQLiteDataReader sqlReader = oCnn.returnDataReader(query);
                sqlReader.Read();
                return sqlReader[0].ToString();
            
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                oCnn.Closeconn();
            }
        }
    }
}
