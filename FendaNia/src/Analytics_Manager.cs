/*
 * Records click analytics in a local, encrypted SQL Server Compact database file under the user's
 * Personal folder. The constructor builds the connection string once. AddNewAnalyticsRecord opens
 * a fresh connection on each call, inserts one row with typed parameters, reads back the new
 * identity on that same connection, and closes the connection in finally. Get_Data maps a reader
 * row onto a c_Analytics and keeps the defaults for NULL columns.
 */
using System;
using System.Data.SqlServerCe;
using System.Data;

namespace FendaNia
{
    public class Analytics_Manager
    {
      
        #region Properties
        /// <summary>
        /// Only the constructor sets this, and each method opens its own SqlCeConnection from it.
        /// </summary>
        string connString = "";
        #endregion

        #region C-TOR
        public Analytics_Manager(DateTime p_DateTime_Now)
        {
            // The path comes from Environment.SpecialFolder.Personal when the manager is built, so
            // each manager points at the current user's database file.
            connString = "Data Source='" + Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Quatemex-Desktop\data\quatemex_desktop.sdf'; LCID=1033;  Password=DB_PASSWORD_PLACEHOLDER; Encrypt = TRUE;";
           
           
        }
        #endregion

        #region Methods

        /// <summary>
        /// Transforms datareader to c_Analytics
        /// </summary>
        private c_Analytics Get_Data(SqlCeDataReader reader)
        {
            // Each column is checked against DBNull, so a NULL keeps the c_Analytics default; a
            // NULL Link_ID, for example, stays 0. The direct casts throw if a column's stored type
            // differs from the field's type.
            c_Analytics ret_value = new c_Analytics();

            if (reader["id"] != System.DBNull.Value)
            {
                ret_value.o_id = (int)reader["id"];
            }

            if (reader["visitTime"] != System.DBNull.Value)
            {
                ret_value.o_visitTime = (DateTime)reader["visitTime"];
            }

            if (reader["clickType"] != System.DBNull.Value)
            {
                // clickType is written as an Int parameter, and this cast maps the stored number
                // straight onto ClickType with no range check.
                ret_value.o_clickType = (ClickType)reader["clickType"];
            }

            if (reader["Link_ID"] != System.DBNull.Value)
            {
                ret_value.o_Link_ID = (int)reader["Link_ID"];
            }

            if (reader["Category_ID"] != System.DBNull.Value)
            {
                ret_value.o_Category_ID = (int)reader["Category_ID"];
            }

            if (reader["Profile_ID"] != System.DBNull.Value)
            {
                ret_value.o_Profile_ID = (int)reader["Profile_ID"];
            }
            return ret_value;
        }

        #region Analytics Management

        /// <summary>
        /// Returns the identity of the inserted row, or 0 when opening, inserting or reading the
        /// identity fails. Failures go to ErrorWriter instead of being thrown, and p_analytics.o_id
        /// is not updated with the new id.
        /// </summary>
        public int AddNewAnalyticsRecord(c_Analytics p_analytics)
        {
            int ret_value = 0;
            SqlCeConnection conn = new SqlCeConnection(connString);

            try
            {
                conn.Open();

                var query = "";

                // id is left out of the column list because the database assigns it; the identity
                // is read back after the insert.
                query += " INSERT INTO ANALYTICS ";
                query += " ( ";
                query += " [visitTime], ";
                query += " [clickType], ";
                query += " [Link_ID], ";
                query += " [Category_ID], ";
                query += " [Profile_ID] ";
                query += " ) ";
                query += " VALUES ";
                query += " ( ";
                query += " @p_visitTime, ";
                query += " @p_clickType, ";
                query += " @p_Link_ID, ";
                query += " @p_Category_ID, ";
                query += " @p_Profile_ID ";
                query += " ) ";

                SqlCeCommand cmd = new SqlCeCommand(query, conn);
                cmd.Parameters.Add("@p_visitTime", SqlDbType.DateTime).Value = p_analytics.o_visitTime;
                // The enum goes in as its underlying integer, which is the form Get_Data casts
                // back to ClickType.
                cmd.Parameters.Add("@p_clickType", SqlDbType.Int).Value = p_analytics.o_clickType;
                cmd.Parameters.Add("@p_Link_ID", SqlDbType.Int).Value = p_analytics.o_Link_ID;
                cmd.Parameters.Add("@p_Category_ID", SqlDbType.Int).Value = p_analytics.o_Category_ID;
                cmd.Parameters.Add("@p_Profile_ID", SqlDbType.Int).Value = p_analytics.o_Profile_ID;
                cmd.ExecuteNonQuery();

                // @@IDENTITY belongs to this connection, so it has to run on conn after the insert
                // and before finally closes the connection.
                SqlCeCommand selectCommand = new SqlCeCommand("SELECT @@IDENTITY AS Id", conn);

                object obj = selectCommand.ExecuteScalar();
                if (obj != null)
                {
                    // The scalar is parsed from its text form: an identity of 42 becomes "42" and
                    // then 42.
                    ret_value = int.Parse(obj.ToString());
                }

            }
            catch (Exception exception)
            {
                ErrorWriter.WriteError("Analytics_Manager:AddNewAnalyticsRecord", exception.Message.ToString(), "");
            }
            finally
            {
                // Checking State stops Close from running when Open itself failed.
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return ret_value;
        }

        public void single_link_usage_for_last_month()
        {

        }
        #endregion

        #endregion
    }
}
