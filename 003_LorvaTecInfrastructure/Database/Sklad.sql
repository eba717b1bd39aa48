-- Stock database (connection string DefalutConnection). The stock table is named by the
-- setting UseTable.
create table Sklad (
    Nazov nvarchar(255),
    Cena decimal(18, 4),
    PovCena decimal(18, 4),
    Barcode nvarchar(50) not null primary key,
    Mnozstvo real,
    Kod nvarchar(100),
    Element nvarchar(100),
    Class nvarchar(100),
    Reserved bit,
    Surplus real,
    VIPnoDiscount bit,
    Barcode2nd nvarchar(50),
    Conv2ndtoBarcode int,
    BarcodeType int,
    DPHType tinyint,
    PurchasePrice decimal(18, 4),
    Dozen int,
    Box int,
    MenuPackage nvarchar(255),
    Picture nvarchar(255),
    Cena2 decimal(18, 4),
    WarningAt int,
    MoreSurplus nvarchar(255),
    ExpiryDate nvarchar(255),
    PurchaseCountry nvarchar(100),
    Supplier nvarchar(255),
    Shelves real,
    InstallDate datetime,
    LastInstallQty real
);

create table history (
    Nazov nvarchar(255),
    Cena decimal(18, 4),
    barcode nvarchar(50),
    Mnozstvo real,
    Kod nvarchar(100),
    Surplus real,
    VIPnoDiscount bit,
    DPHtype tinyint,
    WarningAt int,
    dateandtime datetime,
    Supplier nvarchar(255)
);

create table skladsetting (
    BarKod nvarchar(13),
    memostr nvarchar(10),
    RunOut bit,
    StateID nvarchar(100),
    CustomerID nvarchar(100)
);

create table ProofReading (
    ProofId int identity(1,1),
    WareHouseName nvarchar(255),
    ByUser nvarchar(100),
    CreateDate datetime
);

create table ProofReadingDetails (
    ProofId int,
    Id int,
    Nazov nvarchar(255),
    Cena decimal(18, 4),
    PovCena decimal(18, 4),
    Barcode nvarchar(50),
    Mnozstvo real,
    Kod nvarchar(100),
    Element nvarchar(100),
    Class nvarchar(100),
    Surplus real,
    VIPnoDiscount bit,
    Barcode2nd nvarchar(50),
    Conv2ndtoBarcode int,
    BarcodeType int,
    DPHType int,
    PurchasePrice decimal(18, 4),
    Dozen int,
    Box int,
    Cena2 decimal(18, 4),
    WarningAt int,
    MoreSurplus nvarchar(255)
);

create table Users (
    Id int not null primary key,
    Username nvarchar(100),
    Password nvarchar(255),
    MaxPasswordTryTime int,
    LastLogin datetime,
    UserRights nvarchar(255)
);
