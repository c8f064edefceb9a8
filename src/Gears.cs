using System.Data;
using System.Data.SqlClient;

namespace GearsLibrary
{
    /// <summary>
    /// The part of the accounting system's shared library that GAccounting calls: the parameter
    /// object that a screen fills, and the helper that runs a query on the caller's database.
    /// </summary>
    public class Gears
    {
        #region GearsParameter
        /// <summary>
        /// What a screen hands to each GAccounting method. Every method checks the members it
        /// needs before any SQL runs.
        /// </summary>
        public class GearsParameter
        {
            public string _DocNo;
            public string _UserId;
            public string _TransType;
            /// <summary>
            /// 1 applies a step and -1 undoes it; 0 is refused by every method that reads it.
            /// </summary>
            public int _Factor;
            public string _Table;
            /// <summary>
            /// The connection string of the accounting database, handed in by the caller.
            /// </summary>
            public string _Connection;
        }
        #endregion

        #region RetriveData2
        /// <summary>
        /// Runs the SQL text as one batch on the given connection string and returns its first
        /// result set; the table is empty when no rows come back. Errors, such as a
        /// SqlException, reach the caller.
        /// </summary>
        public static DataTable RetriveData2(string sql, string connection)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connection))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
            {
                da.Fill(dt);
            }
            return dt;
        }
        #endregion
    }
}
