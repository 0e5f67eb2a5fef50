-- Master database of VENotificationService (SQLite): the notification e-mails the service sends.
-- Dates are UTC text 'yyyy-MM-dd HH:mm:ss[.fff]'. Recipients are separated by ';'.
CREATE TABLE IF NOT EXISTS NotificationEmail (
    Id              INTEGER PRIMARY KEY AUTOINCREMENT,
    FromAddress     TEXT    NOT NULL,
    FromDisplayName TEXT,
    Recipients      TEXT    NOT NULL,
    Subject         TEXT    NOT NULL,
    Body            TEXT    NOT NULL,
    IsHtml          INTEGER NOT NULL DEFAULT 0,
    CreatedDate     TEXT    NOT NULL DEFAULT CURRENT_TIMESTAMP,
    SentDate        TEXT,
    LastAttemptDate TEXT,
    LastError       TEXT
);
