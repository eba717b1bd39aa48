-- The customer file (setting Customer) that stands in for the Access database.
create table firmclient (
    firmicdph nvarchar(50)
);
