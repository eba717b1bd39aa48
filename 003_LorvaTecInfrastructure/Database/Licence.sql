-- Licence data (connection string Licence).
create table Licence (
    UserName nvarchar(100),
    UserID nvarchar(100),
    LastQueryDate nvarchar(255),
    EndDate datetime
);
