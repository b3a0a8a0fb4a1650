/*
 * Builds the connection string from the current user's registry preferences and the application
 * settings. While IsDeployingSqlServerChanges is true, both branches return the
 * sqlConnectionString setting. Otherwise it returns an OLE DB string for an Access file. The
 * provider is chosen by process bitness, and the file path comes either from the registry or from
 * the connectionString setting relative to the application folder.
 */
namespace Jalvovan.Print.Data
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlClient;

    using Adapdev;
    using System.Configuration;
    using Microsoft.Win32;

    public class DbConstants
    {
        public const string KEY_VERSION = "Version";
        public const string VERSION_EVALUATION = "Evaluation";

        public const string SYSTEM_TYPE = "System Type";
        public const string SYSTEM_LOCAL = "Local";
        public const string SYSTEM_NETWORK = "Network";
        public const string SYSTEM_DB = "Database";

        public const string DATABASE_NAME = "WelsaLor";

        public static string REGISTER_KEY = @"SOFTWARE\{0}\Preferences";

        public static string ConnectionString
        {
            get
            {
                RegistryKey mKey;
                // The Reference setting is placed into REGISTER_KEY, so a setting of X opens
                // HKEY_CURRENT_USER\SOFTWARE\X\Preferences; a missing key gives null and leads to
                // the else branch.
                mKey = Registry.CurrentUser.OpenSubKey(String.Format(DbConstants.REGISTER_KEY, ConfigurationManager.AppSettings["Reference"]));
                // Once the key is found, a missing Version value, or a missing System Type when
                // Version matches, makes GetValue return null and ToString throw.
                if (mKey != null && mKey.GetValue(DbConstants.KEY_VERSION).ToString().Equals(VERSION_EVALUATION)
                        && mKey.GetValue(DbConstants.SYSTEM_TYPE).ToString().Equals(SYSTEM_NETWORK))
                {
                    if (IsDeployingSqlServerChanges)
                    {
                        return ConfigurationManager.AppSettings["sqlConnectionString"];
                    }

                    // A 4-byte pointer means a 32-bit process, which uses the Jet 4.0 provider; a
                    // 64-bit process uses ACE 12.0 instead.
                    if (IntPtr.Size == 4)
                    {
                        return "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + mKey.GetValue(DbConstants.SYSTEM_DB).ToString().Replace("\\", "\\") + "; User ID=; Password=;";
                    }
                    else
                    {
                        return "Provider=Microsoft.ACE.OLEDB.12.0; Data Source=" + mKey.GetValue(DbConstants.SYSTEM_DB).ToString().Replace("\\", "\\") + "; User ID=; Password=;";
                    }

                }
                else
                {
                    if (IsDeployingSqlServerChanges)
                    {
                        return ConfigurationManager.AppSettings["sqlConnectionString"];
                    }
                    if (IntPtr.Size == 4)
                    {
                        // The setting is joined to BaseDirectory by plain concatenation, so it
                        // must be a path relative to the application folder.
                        return "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["connectionString"] + "; User ID=; Password=;";
                    }
                    else
                    {
                        return "Provider=Microsoft.ACE.OLEDB.12.0; Data Source=" + AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["connectionString"] + "; User ID=; Password=;";
                    }
                }
            }
        }

        public static string Username = "";
        /// <summary>
        /// Starts true, so ConnectionString returns the SQL setting in every case until some caller
        /// sets this to false.
        /// </summary>
        public static bool IsDeployingSqlServerChanges = true;


    }
}
