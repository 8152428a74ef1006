-- 标签管理主数据库（LabelDB.db）结构。
CREATE TABLE SysLabelTypeMtr (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);
INSERT INTO SysLabelTypeMtr (Id, Name) VALUES (1, '普通标签');
INSERT INTO SysLabelTypeMtr (Id, Name) VALUES (2, '序列标签');
INSERT INTO SysLabelTypeMtr (Id, Name) VALUES (5, '序列扩展标签');

CREATE TABLE Category (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL
);

CREATE TABLE Department (
    ID INTEGER PRIMARY KEY,
    Code TEXT,
    Name TEXT
);

CREATE TABLE Label (
    Code TEXT PRIMARY KEY,
    CategoryID INTEGER NOT NULL,
    Name TEXT,
    LabelTypeID INTEGER NOT NULL,
    FileName TEXT,
    DefaultPrinter TEXT,
    DepartmentID INTEGER,
    Effectiveness INTEGER NOT NULL DEFAULT 1,
    EntryAccount TEXT,
    EntryTime DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE LabelAccessory (
    LabelCode TEXT PRIMARY KEY,
    LabelWidth NUMERIC,
    LabelHeight NUMERIC,
    Material TEXT,
    Color TEXT,
    CustomerNo TEXT,
    CustomerType TEXT,
    CustomerRemark TEXT
);

CREATE TABLE GeneralSpec (
    LabelCode TEXT NOT NULL,
    Code TEXT NOT NULL,
    Name TEXT,
    DefaultValue TEXT,
    EntryAccount TEXT,
    EntryTime DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    PRIMARY KEY (LabelCode, Code)
);

CREATE TABLE SequenceSpec (
    LabelCode TEXT PRIMARY KEY,
    OriginSequenceNo TEXT NOT NULL,
    StartIndex INTEGER NOT NULL,
    EndIndex INTEGER NOT NULL,
    TimeType TEXT,
    UseSysSequenceNo INTEGER NOT NULL DEFAULT 0,
    EntryAccount TEXT,
    EntryTime DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE LabelSequenceNo (
    LabelCode TEXT NOT NULL,
    Date TEXT NOT NULL,
    NextNo INTEGER NOT NULL,
    EntryTime DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    PRIMARY KEY (LabelCode, Date)
);

CREATE TABLE LabelLog (
    LabelCode TEXT NOT NULL,
    Status TEXT,
    Remark TEXT,
    EntryAccount TEXT,
    EntryTime DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);
