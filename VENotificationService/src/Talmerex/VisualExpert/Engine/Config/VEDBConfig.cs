using System;

namespace Talmerex.VisualExpert.Engine.Config
{
    public static class VEDBConfig
    {
        /// <summary>
        /// Connection string of the master database (SQLite), e.g. "Data Source=/var/lib/ve/master.db",
        /// from the environment variable VE_MASTER_DATABASE_CS.
        /// </summary>
        public static string MasterDatabaseCS
        {
            get { return Environment.GetEnvironmentVariable("VE_MASTER_DATABASE_CS"); }
        }

        public static bool HasMasterDatabaseConfig
        {
            get { return !string.IsNullOrWhiteSpace(MasterDatabaseCS); }
        }
    }
}
