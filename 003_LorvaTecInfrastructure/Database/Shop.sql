-- Shopping lists and inventory counts (connection string Shop).
create table ShoppingListSummary (
    DocumentId int identity(1,1),
    Suma decimal(18, 4),
    DateCreate datetime,
    ByUser nvarchar(100),
    isPrinted bit
);

create table ShoppingList (
    DocumentId int,
    DateCreate datetime,
    Id int,
    ProductName nvarchar(255),
    PriceBeforeDiscount decimal(18, 4),
    PriceAfterDiscount decimal(18, 4),
    PriceOriginal decimal(18, 4),
    Barcode nvarchar(50),
    BarcodeType tinyint,
    ProductCode nvarchar(100),
    Quantity real,
    VatCatagory tinyint,
    MoreSurplus nvarchar(255),
    VipId int,
    NoMoreDiscountForVip bit,
    QuantityConvert nvarchar(255)
);

create table Inventory (
    Id int,
    Nazov nvarchar(255),
    Barcode nvarchar(50),
    Cena decimal(18, 4),
    Kod nvarchar(100),
    Surplus real,
    Actual real,
    Byuser nvarchar(100)
);
