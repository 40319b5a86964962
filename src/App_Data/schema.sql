create table EmpTbl (EmpID integer primary key, UserName nvarchar(50) unique, Password nvarchar(50));
create table PayTypeTbl (PTypeID integer primary key, PType nvarchar(20));
create table PassResetTbl (EmpID int, ReqDate datetime);
create table ProductTbl (ProductID integer primary key, ProductName nvarchar(50), Price decimal(10,2), QTY int);
create table DailyOrderTbl (OID int, EmpID int, CustomerName nvarchar(50), ProductID int, QTY int, PaymentType nvarchar(20), SubTotal decimal(10,2), ODate datetime);
create table OrderMasterTbl (OID int primary key, EmpID int, Total decimal(10,2), ODate datetime);
insert into EmpTbl values (1, 'asha', 'asha123'), (2, 'ravi', 'ravi123');
insert into PayTypeTbl values (1, 'Cash'), (2, 'Card');
insert into ProductTbl values (1, 'Rice', 40.5, 100), (2, 'Rice Flour', 30, 50), (3, 'Sugar', 45, 80), (4, 'Tea', 120, 20);
