-- 本地库 Location.mdb 的表结构：程序首次连接时由此脚本建库
CREATE TABLE input_data (
    ID TEXT,
    BILL_NO TEXT,
    QTY TEXT,
    checked_QTY TEXT,
    STATUS TEXT,
    OPERATOR TEXT,
    supplier_code TEXT,
    supplier_name TEXT,
    CREATE_BY TEXT,
    CREATE_DATE TEXT,
    UPDATE_BY TEXT,
    UPDATE_DATE TEXT,
    AUDIT_BY TEXT,
    AUDIT_DATE TEXT,
    REMARK TEXT
);

CREATE TABLE input_data_item (
    ID TEXT,
    BILL_NO TEXT,
    SN TEXT,
    Check_QTY TEXT,
    Checked_QTY TEXT,
    create_by TEXT,
    create_date TEXT,
    update_by TEXT,
    update_date TEXT,
    REMARK TEXT
);

CREATE TABLE SYS_BILLNO (
    BILLNO TEXT PRIMARY KEY,
    TYPE TEXT,
    CreateTime TEXT
);

CREATE TABLE data (
    ID TEXT,
    mac1 TEXT,
    mac2 TEXT,
    Operation_time TEXT,
    iCheck_sta TEXT,
    BILL_NO TEXT
);
