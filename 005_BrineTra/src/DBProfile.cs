/*
 * Holds one named data-source profile as plain settable state: four boolean source-kind flags,
 * connection settings (server, port, database, local path, username, password), a table name and
 * seven column-name strings. No setter validates, converts or cross-checks a value, and nothing
 * here opens a connection. The object only carries text and flags between whatever fills it and
 * whatever reads it. Its ToString returns the profile name.
 */
namespace BrineTra
{
    public class DBProfile
    {
        /// <summary>
        /// Display name of the profile. ToString returns it, so list and combo controls that show
        /// items through ToString label each profile with this text.
        /// </summary>
        private string name;
        /// <summary>
        /// The four Type_ flags are independent booleans. Nothing in this class stops several from
        /// being true at once, or all from staying false, so code reading a profile must decide
        /// which flag takes precedence.
        /// </summary>
        private bool type_CSV_XLS;
        private bool type_MySQL;
        private bool type_MSSQL;
        private bool type_LocalSQLite;
        private string server;
        /// <summary>
        /// Port is kept as text rather than a number, so any parsing or range check happens
        /// wherever the profile is used.
        /// </summary>
        private string port;
        private string database;
        /// <summary>
        /// The local file path is stored alongside the server fields, and both sets are kept
        /// whichever Type_ flag is set.
        /// </summary>
        private string localDatabasePath;
        private string username;
        /// <summary>
        /// Stored and returned exactly as assigned, with no transformation.
        /// </summary>
        private string password;
        private string table;
        /// <summary>
        /// Each ColumnName_ field holds a column name exactly as given. This class does no quoting,
        /// trimming or check that the column exists in Table.
        /// </summary>
        private string columnName_ItemNumber;
        private string columnName_VendorNumber;
        private string columnName_VendorSKU;
        private string columnName_Description;
        private string columnName_ListPrice;
        private string columnName_TargetPrice;
        private string columnName_Selection_Condition;

        /// <summary>
        /// Starts every string at "" and every flag at false, so a fresh profile never returns null
        /// from its getters. A setter given null will still store null.
        /// </summary>
        public DBProfile()
        {
            name = "";
            type_CSV_XLS = false;
            type_MySQL = false;
            type_MSSQL = false;
            type_LocalSQLite = false;
            server = "";
            port = "";
            database = "";
            localDatabasePath = "";
            username = "";
            password = "";
            table = "";
            columnName_ItemNumber = "";
            columnName_VendorNumber = "";
            columnName_VendorSKU = "";
            columnName_Description = "";
            columnName_ListPrice = "";
            columnName_TargetPrice = "";
            columnName_Selection_Condition = "";
        }

        /// <summary>
        /// Because only the name is returned, an unnamed profile shows as an empty entry wherever
        /// it is displayed.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public bool Type_CSV_XLS
        {
            get
            {
                return type_CSV_XLS;
            }
            set
            {
                type_CSV_XLS = value;
            }
        }

        public bool Type_MySQL
        {
            get
            {
                return type_MySQL;
            }
            set
            {
                type_MySQL = value;
            }
        }

        public bool Type_MSSQL
        {
            get
            {
                return type_MSSQL;
            }
            set
            {
                type_MSSQL = value;
            }
        }

        public bool Type_LocalSQLite
        {
            get
            {
                return type_LocalSQLite;
            }
            set
            {
                type_LocalSQLite = value;
            }
        }

        public string Server
        {
            get
            {
                return server;
            }
            set
            {
                server = value;
            }
        }

        public string Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
            }
        }

        public string LocalDatabasePath
        {
            get
            {
                return localDatabasePath;
            }
            set
            {
                localDatabasePath = value;
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public string Table
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
            }
        }

        public string ColumnName_ItemNumber
        {
            get
            {
                return columnName_ItemNumber;
            }
            set
            {
                columnName_ItemNumber = value;
            }
        }

        public string ColumnName_VendorNumber
        {
            get
            {
                return columnName_VendorNumber;
            }
            set
            {
                columnName_VendorNumber = value;
            }
        }

        public string ColumnName_VendorSKU
        {
            get
            {
                return columnName_VendorSKU;
            }
            set
            {
                columnName_VendorSKU = value;
            }
        }

        public string ColumnName_Description
        {
            get
            {
                return columnName_Description;
            }
            set
            {
                columnName_Description = value;
            }
        }

        public string ColumnName_ListPrice
        {
            get
            {
                return columnName_ListPrice;
            }
            set
            {
                columnName_ListPrice = value;
            }
        }

        public string ColumnName_TargetPrice
        {
            get
            {
                return columnName_TargetPrice;
            }
            set
            {
                columnName_TargetPrice = value;
            }
        }

        public string ColumnName_Selection_Condition
        {
            get
            {
                return columnName_Selection_Condition;
            }
            set
            {
                columnName_Selection_Condition = value;
            }
        }

    }
}
