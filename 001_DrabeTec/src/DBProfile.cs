/*
 * Holds one database connection profile: a display name, three flags for the kind of source,
 * connection settings for a server or a local file, a table name, and the column names used for
 * each item field. Each value lives in a private field behind a plain get/set property, with no
 * checks or conversions. The constructor fills every field first, so a new profile starts with all
 * strings empty and all flags false.
 */
namespace DrabeTec
{
    public class DBProfile
    {
        /// <summary>
        /// Display name of the profile; ToString returns it.
        /// </summary>
        private string name;
        /// <summary>
        /// The three source-kind flags are separate fields, and setting one of them does not clear
        /// the others.
        /// </summary>
        private bool type_CSV_XLS;
        private bool type_LocalSQLite;
        private bool type_MySQL;

        /// <summary>
        /// Server, port and database are kept as strings, so the port is never parsed or
        /// range-checked here.
        /// </summary>
        private string server;
        private string port;
        private string database;
        /// <summary>
        /// File path of a local database, stored next to the server settings rather than in place
        /// of them.
        /// </summary>
        private string localDatabasePath;
        private string username;
        private string password;
        /// <summary>
        /// Name of the table that the ColumnName_* values refer to.
        /// </summary>
        private string table;
        /// <summary>
        /// Each ColumnName_* field holds the name of the source column for one item field; an empty
        /// string means no name has been set.
        /// </summary>
        private string columnName_ItemNumber;
        private string columnName_VendorNumber;
        private string columnName_VendorSKU;
        private string columnName_Description;
        private string columnName_ListPrice;
        private string columnName_TargetPrice;
        private string columnName_Quantity;
        private string columnName_AddedOn;
        private string columnName_ShowDate;

        /// <summary>
        /// Sets every string to "" and every flag to false, so a new profile never returns null
        /// from a getter until a caller assigns null.
        /// </summary>
        public DBProfile()
        {
            this.name = "";
            this.type_CSV_XLS = false;
            this.type_LocalSQLite = false;
            this.type_MySQL = false;
            this.server = "";
            this.port = "";
            this.database = "";
            this.localDatabasePath = "";
            this.username = "";
            this.password = "";
            this.table = "";
            this.columnName_ItemNumber = "";
            this.columnName_VendorNumber = "";
            this.columnName_VendorSKU = "";
            this.columnName_Description = "";
            this.columnName_ListPrice = "";
            this.columnName_TargetPrice = "";
            this.columnName_Quantity = "";
            this.columnName_AddedOn = "";
            this.columnName_ShowDate = "";
        }

        /// <summary>
        /// Returns only the name, so a list or format call that uses ToString shows the profile by
        /// its name, and an unnamed profile shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// The three flag properties only read and write their own field, so no setter changes the
        /// others.
        /// </summary>
        public bool Type_CSV_XLS
        {
            get
            {
                return this.type_CSV_XLS;
            }
            set
            {
                this.type_CSV_XLS = value;
            }
        }

        public bool Type_MySQL
        {
            get
            {
                return this.type_MySQL;
            }
            set
            {
                this.type_MySQL = value;
            }
        }

        public bool Type_LocalSQLite
        {
            get
            {
                return this.type_LocalSQLite;
            }
            set
            {
                this.type_LocalSQLite = value;
            }
        }


        /// <summary>
        /// Passes the path through unchanged, with no check that the file exists.
        /// </summary>
        public string LocalDatabasePath
        {
            get
            {
                return this.localDatabasePath;
            }
            set
            {
                this.localDatabasePath = value;
            }
        }

        public string Server
        {
            get
            {
                return this.server;
            }
            set
            {
                this.server = value;
            }
        }

        


        /// <summary>
        /// Both get and set use the raw string, so "3306" and "" are stored exactly as given.
        /// </summary>
        public string Port
        {
            get
            {
                return this.port;
            }
            set
            {
                this.port = value;
            }
        }


        public string Database
        {
            get
            {
                return this.database;
            }
            set
            {
                this.database = value;
            }
        }

        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
            }
        }

        /// <summary>
        /// Returns the password exactly as it was set.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public string Table
        {
            get
            {
                return this.table;
            }
            set
            {
                this.table = value;
            }
        }

        public string ColumnName_ItemNumber
        {
            get
            {
                return this.columnName_ItemNumber;
            }
            set
            {
                this.columnName_ItemNumber = value;
            }
        }

        public string ColumnName_VendorNumber
        {
            get
            {
                return this.columnName_VendorNumber;
            }
            set
            {
                this.columnName_VendorNumber = value;
            }
        }

        public string ColumnName_VendorSKU
        {
            get
            {
                return this.columnName_VendorSKU;
            }
            set
            {
                this.columnName_VendorSKU = value;
            }
        }

        public string ColumnName_Description
        {
            get
            {
                return this.columnName_Description;
            }
            set
            {
                this.columnName_Description = value;
            }
        }

        public string ColumnName_ListPrice
        {
            get
            {
                return this.columnName_ListPrice;
            }
            set
            {
                this.columnName_ListPrice = value;
            }
        }

        public string ColumnName_TargetPrice
        {
            get
            {
                return this.columnName_TargetPrice;
            }
            set
            {
                this.columnName_TargetPrice = value;
            }
        }


        public string ColumnName_Quantity
        {
            get
            {
                return this.columnName_Quantity;
            }
            set
            {
                this.columnName_Quantity = value;
            }
        }

        /// <summary>
        /// These last two properties sit in a different order than their fields, which has no
        /// effect on behaviour.
        /// </summary>
        public string ColumnName_ShowDate
        {
            get
            {
                return columnName_ShowDate;
            }
            set
            {
                columnName_ShowDate = value;
            }
        }

        public string ColumnName_AddedOn
        {
            get
            {
                return columnName_AddedOn;
            }
            set
            {
                columnName_AddedOn = value;
            }
        }
    }
}
