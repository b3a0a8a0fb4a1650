/*
 * Checks that ConnectionString gives the SQL Server form while the deployment switch is on, and
 * otherwise an OLE DB file form. In that form, registry values under a per-user test key decide
 * whether the data source is a network path or the application folder.
 */
namespace EFDataProvider.Tests
{
    using System;
    using Jalvovan.Print.Data;
    using Microsoft.Win32;
    using Xunit;

    public class DbConstantsTests
    {
        private const string Key = @"SOFTWARE\WelsaLorTests\Preferences";

        [Fact]
        public void ConnectionStringFollowsTheDeploymentSwitchAndTheRegistry()
        {
            try
            {
                // The false argument keeps this from throwing when the key does not exist yet.
                Registry.CurrentUser.DeleteSubKeyTree(Key, false);
                DbConstants.IsDeployingSqlServerChanges = true;
                Assert.Equal("Data Source=tcp:dbserver.example,1433;Initial Catalog=WelsaLorAUS", DbConstants.ConnectionString);

                DbConstants.IsDeployingSqlServerChanges = false;
                // A 4-byte IntPtr means a 32-bit process, which expects the Jet provider; a 64-bit
                // process expects ACE.
                string provider = IntPtr.Size == 4 ? "Microsoft.Jet.OLEDB.4.0" : "Microsoft.ACE.OLEDB.12.0";
                Assert.Equal("Provider=" + provider + "; Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "WelsaLor.mdb; User ID=; Password=;",
                    DbConstants.ConnectionString);

                using (var key = Registry.CurrentUser.CreateSubKey(Key))
                {
                    // With the network system type set, the SYSTEM_DB path replaces the
                    // application folder as the data source.
                    key.SetValue(DbConstants.KEY_VERSION, DbConstants.VERSION_EVALUATION);
                    key.SetValue(DbConstants.SYSTEM_TYPE, DbConstants.SYSTEM_NETWORK);
                    key.SetValue(DbConstants.SYSTEM_DB, @"\\server\share\WelsaLor.mdb");
                }
                Assert.Equal("Provider=" + provider + @"; Data Source=\\server\share\WelsaLor.mdb; User ID=; Password=;", DbConstants.ConnectionString);

                using (var key = Registry.CurrentUser.CreateSubKey(Key))
                {
                    key.SetValue(DbConstants.SYSTEM_TYPE, DbConstants.SYSTEM_LOCAL);
                }
                Assert.StartsWith("Provider=" + provider + "; Data Source=" + AppDomain.CurrentDomain.BaseDirectory, DbConstants.ConnectionString);
            }
            finally
            {
                // The switch is left on and the key removed, so other tests see the same state
                // whether or not this one passed.
                DbConstants.IsDeployingSqlServerChanges = true;
                Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            }
        }
    }
}
