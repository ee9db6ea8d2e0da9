/*
 * Builds a SQL Server connection string from separate server, database, credential and intent
 * values with SqlConnectionStringBuilder. It stores the result in the base class's plain string
 * field, which the base then hands out either unchanged or encoded with the session ID.
 */
using System.Data.SqlClient;

namespace PWConnectionStringManager
{
    public class MSSqlConnectionString : PWAbstractConnectionString
    {
        public MSSqlConnectionString(string name, string server, string database, string login, string password, bool integratedSecurity, bool read, string sessionID, ConnEncodeType connEncodeType)
            : base(name, sessionID, connEncodeType)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server;
            builder.InitialCatalog = database;
            builder.UserID = login;
            builder.Password = password;
            builder.IntegratedSecurity = integratedSecurity;
            // Only a read request sets ApplicationIntent, so only then does
            // ApplicationIntent=ReadOnly appear in the built string.
            if (read)
            {
                builder.ApplicationIntent = ApplicationIntent.ReadOnly;
            }
            // The base constructor has already run, so the field stays null until this line fills
            // it.
            plainConnectionString = builder.ConnectionString;
        }
    }
}
