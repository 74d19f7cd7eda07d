// Stand-in for the SQL Server Browser discovery of System.Data.Sql.SqlDataSourceEnumerator, which
// Mono does not implement (GetDataSources throws NotImplementedException). Compiled into Migrate off
// Windows only. No browser answers here, so the table has the browser's columns and no rows.
using System.Data;

namespace System.Data.Sql
{
    public sealed class SqlDataSourceEnumerator
    {
        public static SqlDataSourceEnumerator Instance { get; } = new SqlDataSourceEnumerator();

        public DataTable GetDataSources()
        {
            DataTable dtSources = new DataTable("SqlDataSources");
            dtSources.Columns.Add("ServerName", typeof(string));
            dtSources.Columns.Add("InstanceName", typeof(string));
            dtSources.Columns.Add("IsClustered", typeof(string));
            dtSources.Columns.Add("Version", typeof(string));
            return dtSources;
        }
    }
}
