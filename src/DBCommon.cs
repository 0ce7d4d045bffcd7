using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Jaldelor
{
    /// <summary>
    /// The site's database access over the connection string "ConnectionString" in Web.config.
    /// </summary>
    public class DBCommon
    {
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);

        /// <summary>
        /// Runs a query and returns all of its rows.
        /// </summary>
        public DataTable OpenRS(string sql)
        {
            DataTable table = new DataTable();
            new SqlDataAdapter(sql, conn).Fill(table);
            return table;
        }

        /// <summary>
        /// Runs a statement that returns no rows.
        /// </summary>
        public void DoSQL(string sql)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            new SqlCommand(sql, conn).ExecuteNonQuery();
        }

        public void CloseConn()
        {
            conn.Close();
        }
    }
}
