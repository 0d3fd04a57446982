CREATE TABLE MailManage (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserID INT,
    Email NVARCHAR(255),
    Postfix NVARCHAR(255),
    State BIT,
    SubscribeToType NVARCHAR(50),
    AddTime DATETIME,
    BackMostTime DATETIME
);
