// Stand-in for osql.exe, which can't be had here: takes the flags RunOSQL passes
// (-S server -U user -P password -i script -o output), splits the script into batches at lines
// that read GO, sends each through System.Data.SqlClient (Initial Catalog master), writes each
// batch's rows and error messages to the output file, and goes on after a failed batch.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace OsqlStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> dicFlags = new Dictionary<string, string>();
            // Reads arguments strictly as flag-value pairs, so a flag that takes no value, such as
            // osql's -E, would shift every later pair.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                dicFlags[args[i].TrimStart('-', '/').ToUpperInvariant()] = args[i + 1];
            }
            SqlConnectionStringBuilder sbConnection = new SqlConnectionStringBuilder();
            sbConnection.DataSource = dicFlags["S"];
            sbConnection.UserID = dicFlags["U"];
            sbConnection.Password = dicFlags["P"];
            // Always opens master, whereas osql.exe without -d starts in the login's default
            // database.
            sbConnection.InitialCatalog = "master";
            sbConnection.Pooling = false;

            string strScript = File.ReadAllText(dicFlags["I"]);
            StringBuilder sbOutput = new StringBuilder();
            int nExit = 0;
            try
            {
                using (SqlConnection conSql = new SqlConnection(sbConnection.ConnectionString))
                {
                    conSql.Open();
                    foreach (string strBatch in Regex.Split(strScript, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        if (strBatch.Trim().Length == 0)
                        {
                            continue;
                        }
                        try
                        {
                            using (SqlCommand cmdBatch = new SqlCommand(strBatch, conSql))
                            using (SqlDataReader rdrBatch = cmdBatch.ExecuteReader())
                            {
                                do
                                {
                                    while (rdrBatch.Read())
                                    {
                                        object[] arrValues = new object[rdrBatch.FieldCount];
                                        rdrBatch.GetValues(arrValues);
                                        // Writes only tab-joined row values, with no column
                                        // headers or row-count lines, both of which osql.exe
                                        // prints by default.
                                        sbOutput.AppendLine(string.Join("\t", arrValues));
                                    }
                                }
                                while (rdrBatch.NextResult());
                            }
                        }
                        catch (SqlException ex)
                        {
                            nExit = 1;
                            foreach (SqlError errSql in ex.Errors)
                            {
                                sbOutput.AppendLine(string.Format("Msg {0}, Level {1}, State {2}, Line {3}", errSql.Number, errSql.Class, errSql.State, errSql.LineNumber));
                                sbOutput.AppendLine(errSql.Message);
                            }
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                nExit = 1;
                sbOutput.AppendLine(ex.Message);
            }
            if (dicFlags.ContainsKey("O"))
            {
                File.WriteAllText(dicFlags["O"], sbOutput.ToString());
            }
            else
            {
                Console.Write(sbOutput);
            }
            return nExit;
        }
    }
}
