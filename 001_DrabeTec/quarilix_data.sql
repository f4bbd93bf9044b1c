-- The item table of 001 DrabeTec (QUARILIX DBManagement) for MySQL/MariaDB, with a profile's
-- default table and column names. The program creates this table only for SQLite
-- (MDIParent.EnsureLocalSQLiteSchema); for MySQL it must exist. As there, every value is text:
-- item numbers and SKUs are numbered by MAX + 1 over strings, prices and quantities are stored
-- as typed, and dates stay text (Add and Update write yyyy-MM-dd, import writes M/d/yyyy).
CREATE TABLE IF NOT EXISTS quarilix_data (
    ItemNumber VARCHAR(255) NOT NULL PRIMARY KEY,
    Description TEXT,
    VendorSKU VARCHAR(255),
    TargetPrice VARCHAR(255),
    ListPrice VARCHAR(255),
    VendorNumber VARCHAR(255),
    Quantity VARCHAR(255),
    AddedOn VARCHAR(255),
    ShowDate VARCHAR(255)
);
