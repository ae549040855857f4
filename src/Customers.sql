-- The Customers table of database EntLibQuickStarts. Both reports take its first five columns by
-- position, under the headings Name, Address, City, Country and PostalCode.
CREATE TABLE [Customers] (
    [Name] NVARCHAR(50) NOT NULL,
    [Address] NVARCHAR(100) NOT NULL,
    [City] NVARCHAR(50) NOT NULL,
    [Country] NVARCHAR(50) NOT NULL,
    [PostalCode] NVARCHAR(20) NOT NULL
);
