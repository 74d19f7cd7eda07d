/*
 * Bulk-loads result records from a text file into tbl_EOR_Data of the ICS database, then reads one
 * param set back as field positions and a reverse step and prints them. Every step shares one open
 * connection. Module1 shapes a float table, fills one row per 56-word record through a pinned
 * pointer, and maps the columns for the bulk copy. Any exception prints its message and returns 1;
 * success returns 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Example
{
    //Example.exe <server> <user> <password> <records file> <param set id>
    public static unsafe class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                //Connect to the local database ICS.
                SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
                strSqlBuilder.DataSource = args[0];
                strSqlBuilder.UserID = args[1];
                strSqlBuilder.Password = args[2];
                strSqlBuilder.InitialCatalog = "ICS";
                // This is parsed before the connection opens, so a non-numeric ID fails with
                // FormatException before any database work.
                int nParamSetID = Convert.ToInt32(args[4]);

                using (SqlConnection conSql = new SqlConnection(strSqlBuilder.ConnectionString))
                {
                    conSql.Open();

                    //Read the records, one line of 56 words each, and make each a row.
                    DataTable tblEOR = new DataTable();
                    Module1.GetEORTableParam(tblEOR);
                    // Blank lines are skipped and separators collapse, so "1, 2\t3" gives three
                    // words; ushort.Parse rejects negatives and values above 65535.
                    foreach (string strLine in File.ReadAllLines(args[3]).Where(l => l.Trim().Length > 0))
                    {
                        ushort[] arrRecord = strLine.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(ushort.Parse).ToArray();
                        // GetEORRowData reads offsets 0 to 55 with no bounds check, so a shorter
                        // array would be read past its end.
                        if (arrRecord.Length != 56)
                        {
                            throw new FormatException("A record has 56 words, not " + arrRecord.Length + ": " + strLine);
                        }
                        DataRow rowEOR = tblEOR.NewRow();
                        // Pinning keeps the array from moving while the pointer is in use.
                        fixed (ushort* ptrRecord = arrRecord)
                        {
                            Module1.GetEORRowData(rowEOR, ptrRecord);
                        }
                        tblEOR.Rows.Add(rowEOR);
                    }

                    //Write the rows into tbl_EOR_Data.
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(conSql))
                    {
                        bulkCopy.DestinationTableName = "tbl_EOR_Data";
                        Module1.GetEORBulkCopyColumnMap(bulkCopy);
                        bulkCopy.WriteToServer(tblEOR);
                    }
                    Console.WriteLine(tblEOR.Rows.Count + " rows written to tbl_EOR_Data");

                    //The field positions of the param set.
                    ushort[] arrPositions = new ushort[56];
                    fixed (ushort* ptrPositions = arrPositions)
                    {
                        // Only the first matching row is used; a param set with no row makes
                        // Rows[0] throw, which ends in exit code 1.
                        Module1.GetEORFieldValues(ptrPositions, ParamSetRow(conSql, "tbl_EOR_Data_Out_Format", nParamSetID));
                    }
                    Console.WriteLine("Field positions: " + string.Join(" ", arrPositions));

                    //The reverse step of the param set.
                    CZaldaVikConfigStep objStep = new CZaldaVikConfigStep();
                    // The setters write straight into the local objStep through its address, and
                    // objStep then holds the values printed below.
                    Module1.GetReverseStepData(nParamSetID, &objStep, ParamSetRow(conSql, "tbl_Backout_Step_Parameters", nParamSetID));
                    Console.WriteLine("Reverse step: ShutOffType={0} ShutOffMode={1} Target={2} AngleHiLimit={3} AngleLoLimit={4} TorqueThreshold={5} TorqueHiLimit={6} TorqueLoLimit={7} TorqueShiftdown={8} StepTimeout={9} Acceleration={10} FreeSpeed={11} ShiftdownSpeed={12} Mask={13}",
                        objStep.ShutOffType, objStep.ShutOffMode, objStep.Target, objStep.AngleHiLimit, objStep.AngleLoLimit, objStep.TorqueThreshold, objStep.TorqueHiLimit,
                        objStep.TorqueLoLimit, objStep.TorqueShiftdown, objStep.StepTimeout, objStep.Acceleration, objStep.FreeSpeed, objStep.ShiftdownSpeed, objStep.Mask);
                }
                return 0;
            }
            catch (Exception ex)
            {
                // WriteToServer has already returned when the param-set steps run, so a later
                // failure leaves the written rows in tbl_EOR_Data.
                Console.WriteLine(ex.Message);
                return 1;
            }
        }

        //The param set's rows of a settings table.
        private static DataTable ParamSetRow(SqlConnection conSql, string strTable, int nParamSetID)
        {
            // Only the ID is a parameter; the table name is joined into the text, so callers pass
            // fixed table names.
            SqlCommand cmdSettings = new SqlCommand("SELECT * FROM " + strTable + " WHERE fld_ParamSet_ID = @ParamSetID", conSql);
            cmdSettings.Parameters.AddWithValue("@ParamSetID", nParamSetID);
            DataTable tblSettings = new DataTable();
            new SqlDataAdapter(cmdSettings).Fill(tblSettings);
            return tblSettings;
        }
    }
}
