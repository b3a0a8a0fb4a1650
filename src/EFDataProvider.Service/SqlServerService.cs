/*
 * Checks whether the application's database exists and builds it from a SQL script.
 * CheckSQLDatabaseExists asks a WelsaLorContext and turns any exception into false.
 * CreateNewDatabase reads Scripts/CreateWelsaLorDatabase.sql and runs it batch by batch through
 * SMO on the local SQLEXPRESS instance with Windows authentication. The two methods share no
 * state.
 */
#region

using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Microsoft.SqlServer.Management.Smo;

#endregion

namespace EFDataProvider.Service
{
    public class SqlServerService
    {
        public bool CheckSQLDatabaseExists()
        {
            // Stays false if opening the context or the existence check throws, so an unreachable
            // server reads as "no database".
            bool dbExists = false;

            try
            {
                using (WelsaLorContext db = new WelsaLorContext())
                {
                    dbExists = db.Database.Exists();
                }
            }
            catch
            { }

            return dbExists;
        }

        public void CreateNewDatabase()
        {
            string filename = "CreateWelsaLorDatabase.sql";
            // The relative path resolves against the process's current directory, not the
            // assembly's folder.
            string path = Path.Combine("Scripts", filename);
            FileInfo file = new FileInfo(path);

            if (file.Exists)
            {
                using (SqlConnection connection = new SqlConnection())
                {
                    //Build configuration string
                    connection.ConnectionString = "Data Source=.\\SQLEXPRESS;Integrated Security=SSPI;Persist Security Info=True";
                    Microsoft.SqlServer.Management.Common.ServerConnection serverConnection = new Microsoft.SqlServer.Management.Common.ServerConnection(connection);
                    Server server = new Server(serverConnection);

                    try
                    {
                        StringBuilder builder = new StringBuilder();
                        // Empty lines are dropped; all other lines collect into the current batch.
                        foreach (string line in File.ReadAllLines(path))
                        {
                            if (!string.IsNullOrEmpty(line))
                            {
                                // Only a line exactly equal to "GO" ends a batch; "go" or " GO" is
                                // kept as SQL. Lines after the last GO are never executed.
                                if (line == "GO")
                                {
                                    //end part
                                    server.ConnectionContext.ExecuteNonQuery(builder.ToString());

                                    // A fresh builder starts the next batch so earlier statements
                                    // are not sent again.
                                    builder = new StringBuilder();

                                }
                                else
                                {
                                    builder.AppendLine(line);
                                }
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            else
            {
                // The message names only the file, not the Scripts folder it was looked for in.
                string message = string.Format("The file {0} does not exist!", filename);
                throw new System.Exception(message);
            }
        }
    }
}
