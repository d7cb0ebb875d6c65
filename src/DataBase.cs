using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace DI5_DB
{
    /// <summary>
    /// One database connection, opened once and kept open, so that statements run one after the
    /// other share a session (an INSERT and the SELECT @@IDENTITY after it).
    /// </summary>
    public class DataBase
    {
        private DBServerType meServerType;
        private DbConnection moConnection;

        /// <summary>
        /// Opens the connection: MySql.Data for DXSERVER_MYSQL, OleDb otherwise.
        /// </summary>
        public DataBase(DBServerType eServerType, string sConnectionString)
        {
            meServerType = eServerType;
            if (meServerType == DBServerType.DXSERVER_MYSQL)
            {
                moConnection = new MySqlConnection(sConnectionString);
            }
            else
            {
                moConnection = new OleDbConnection(sConnectionString);
            }
            moConnection.Open();
        }

        public DBServerType ServerType
        {
            get { return meServerType; }
        }

        /// <summary>
        /// The open connection: a MySqlConnection or an OleDbConnection, by ServerType.
        /// </summary>
        public IDbConnection GetConnection
        {
            get { return moConnection; }
        }

        private DbCommand CreateCommand(string sSQL)
        {
            DbCommand oCommand = moConnection.CreateCommand();
            oCommand.CommandText = sSQL;
            return oCommand;
        }

        /// <summary>
        /// Runs the query and returns its result sets, the first as Tables[0].
        /// </summary>
        public DataSet ExecuteDataset(string sSQL)
        {
            DataSet oDataSet = new DataSet();
            using (DbCommand oCommand = CreateCommand(sSQL))
            {
                DbDataAdapter oAdapter;
                if (meServerType == DBServerType.DXSERVER_MYSQL)
                {
                    oAdapter = new MySqlDataAdapter((MySqlCommand)oCommand);
                }
                else
                {
                    oAdapter = new OleDbDataAdapter((OleDbCommand)oCommand);
                }
                using (oAdapter)
                {
                    oAdapter.Fill(oDataSet);
                }
            }
            return oDataSet;
        }

        /// <summary>
        /// Runs the statement and returns the number of rows it affected.
        /// </summary>
        public int ExecuteNonQuery(string sSQL)
        {
            using (DbCommand oCommand = CreateCommand(sSQL))
            {
                return oCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the query and returns the first column of its first row.
        /// </summary>
        public object ExecuteScalar(string sSQL)
        {
            using (DbCommand oCommand = CreateCommand(sSQL))
            {
                return oCommand.ExecuteScalar();
            }
        }
    }
}
