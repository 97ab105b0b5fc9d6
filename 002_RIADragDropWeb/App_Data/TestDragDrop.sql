CREATE TABLE "User" (
    "UserID" INTEGER PRIMARY KEY AUTOINCREMENT,
    "UserName" nvarchar(50) NOT NULL,
    "Active" bit NOT NULL
);
CREATE TABLE "Subscriber" (
    "SubscriberID" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar(50) NOT NULL
);
INSERT INTO "User" ("UserName", "Active") VALUES ('Alice', 1);
INSERT INTO "User" ("UserName", "Active") VALUES ('Bob', 1);
INSERT INTO "User" ("UserName", "Active") VALUES ('Carol', 0);
