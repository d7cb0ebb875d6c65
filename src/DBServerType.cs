namespace DI5_DB
{
    /// <summary>
    /// The kind of database a DataBase object talks to.
    /// </summary>
    public enum DBServerType : int
    {
        /// <summary>
        /// MySQL or MariaDB through MySql.Data.
        /// </summary>
        DXSERVER_MYSQL = 0,
        /// <summary>
        /// An Access database through OleDb.
        /// </summary>
        DXSERVER_MSACCESS = 1
    }
}
