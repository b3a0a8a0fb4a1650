// Stand-in for SQL Server Management Objects (the served package needs Microsoft.Data.SqlClient,
// which does not run under Mono): only the members the project calls.
namespace Microsoft.SqlServer.Management.Common
{
    using System.Data;
    using System.Data.SqlClient;

    public class ServerConnection
    {
        private readonly SqlConnection connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            connection = sqlConnection;
        }

        public int ExecuteNonQuery(string sqlCommand)
        {
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            using (var command = new SqlCommand(sqlCommand, connection))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    using Microsoft.SqlServer.Management.Common;

    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
        }

        public ServerConnection ConnectionContext { get; private set; }
    }
}
