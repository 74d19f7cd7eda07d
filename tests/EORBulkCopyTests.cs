/*
 * Runs Example.Program.Main end to end against a SqlServerStandIn loaded with the ICS.sql script
 * and with settings rows for param set 3. ICSWithParamSet builds that server. RunExample writes
 * the records to a text file and captures everything Main prints. Each test then checks the exit
 * code, the printed lines, and the rows that reached tbl_EOR_Data.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class EORBulkCopyTests
    {
        // ICS made by running Others/ICS.sql's batches as sa, with param set 3's settings rows.
        private static SqlServerStandIn ICSWithParamSet()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            string strScript = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Others", "ICS.sql"));
            using (SqlConnection conSql = sql.Open())
            {
                // The script is cut at lines holding only GO, the SQL Server batch separator.
                // Pieces that are blank after trimming are dropped, so no empty command is sent.
                foreach (string strBatch in Regex.Split(strScript, @"^GO$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
                {
                    new SqlCommand(strBatch, conSql).ExecuteNonQuery();
                }
            }
            string[] arrColumns = Module1Tests.ColumnNames();
            // The first output-format column gets -1 and column i gets i. The printed field
            // positions therefore start "65535 1 2 3", since -1 is shown as 65535, the same 16-bit
            // wrap Module1Tests checks.
            sql.Scalar("INSERT INTO tbl_EOR_Data_Out_Format (fld_ParamSet_ID, " + string.Join(", ", arrColumns) + ") VALUES (3, "
                + string.Join(", ", arrColumns.Select((c, i) => i == 0 ? "-1" : i.ToString())) + ")", "ICS");
            // The second and third values, 12.5 and 720, are the ones the test later finds printed
            // as Target and AngleHiLimit.
            sql.Scalar("INSERT INTO tbl_Backout_Step_Parameters VALUES (3, 12.5, 720, 10, 1.5, 30.25, 20.75, 5.5, 900, 2.5, 1500, 300, 255)", "ICS");
            return sql;
        }

        private static int RunExample(SqlServerStandIn sql, string strRecords, string strParamSet, out string strOutput)
        {
            string strFile = Path.Combine(FormHarness.NewFolder(), "records.txt");
            File.WriteAllText(strFile, strRecords);
            TextWriter twConsole = Console.Out;
            StringWriter swOutput = new StringWriter();
            // Console.Out is process-wide. The writer is swapped in only for the call and put back
            // in finally even if Main throws. strOutput is also set there, so the out parameter
            // holds whatever was printed.
            Console.SetOut(swOutput);
            try
            {
                return Example.Program.Main(new[] { sql.Server, "sa", SqlServerStandIn.SaPassword, strFile, strParamSet });
            }
            finally
            {
                Console.SetOut(twConsole);
                strOutput = swOutput.ToString();
            }
        }

        [Fact]
        public void RecordsLandInTblEORDataWithEveryColumnInItsPlace()
        {
            SqlServerStandIn sql = ICSWithParamSet();
            // Record one holds 100..155 and record two holds 65535..65480. Every value of the
            // first is below every value of the second, so ORDER BY fld_Job_ID returns them in
            // file order whichever column fld_Job_ID is.
            string strRecords = string.Join(" ", Enumerable.Range(0, 56).Select(i => 100 + i)) + "\n"
                + string.Join(" ", Enumerable.Range(0, 56).Select(i => 65535 - i)) + "\n";
            string strOutput;
            Assert.Equal(0, RunExample(sql, strRecords, "3", out strOutput));
            Assert.Contains("2 rows written to tbl_EOR_Data", strOutput);
            Assert.Contains("Field positions: 65535 1 2 3", strOutput);
            Assert.Contains("Target=12.5 AngleHiLimit=720", strOutput);

            string[] arrColumns = Module1Tests.ColumnNames();
            using (SqlConnection conICS = sql.Open("ICS"))
            using (SqlDataReader rdrEOR = new SqlCommand("SELECT " + string.Join(", ", arrColumns) + " FROM tbl_EOR_Data ORDER BY fld_Job_ID", conICS).ExecuteReader())
            {
                Assert.True(rdrEOR.Read());
                for (int i = 0; i < 56; i++)
                {
                    Assert.Equal(100f + i, rdrEOR.GetFloat(i));
                }
                // In ColumnNames' order these are columns 14 and 24, so they hold 100 + 14 and 100
                // + 24.
                Assert.Equal(114f, rdrEOR.GetFloat(rdrEOR.GetOrdinal("fdl_Cycle_Time")));
                Assert.Equal(124f, rdrEOR.GetFloat(rdrEOR.GetOrdinal("fld_Dual_Slop_A_Hi")));
                Assert.True(rdrEOR.Read());
                for (int i = 0; i < 56; i++)
                {
                    Assert.Equal(65535f - i, rdrEOR.GetFloat(i));
                }
                Assert.False(rdrEOR.Read());
            }
        }

        [Fact]
        public void ExampleStopsOnABadRecordOrAMissingParamSet()
        {
            SqlServerStandIn sql = ICSWithParamSet();
            string strOutput;
            // A three-word line ends the run with exit code 1, and the count below shows no row
            // was written.
            Assert.Equal(1, RunExample(sql, "1 2 3\n", "3", out strOutput));
            Assert.Contains("A record has 56 words, not 3", strOutput);
            Assert.Equal(0L, Convert.ToInt64(sql.Scalar("SELECT COUNT(*) FROM tbl_EOR_Data", "ICS")));

            // Param set 4 has no settings row. The expected text is what .NET gives when row 0 of
            // an empty DataTable is read.
            Assert.Equal(1, RunExample(sql, string.Join(" ", Enumerable.Repeat("1", 56)), "4", out strOutput));
            Assert.Contains("There is no row at position 0.", strOutput);
        }
    }
}
