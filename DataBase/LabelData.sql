-- 标签打印记录附加数据库（LabelData.db）结构。
CREATE TABLE PrintLog (
    LabelCode TEXT NOT NULL,
    EntryAccount TEXT,
    Remark TEXT,
    Qty INTEGER NOT NULL DEFAULT 0,
    EntryTime DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);
