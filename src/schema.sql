CREATE TABLE IF NOT EXISTS employee (
  staffid int NOT NULL PRIMARY KEY,
  role int NOT NULL DEFAULT 0,
  fname varchar(50) NOT NULL DEFAULT '',
  lname varchar(50) NOT NULL DEFAULT '',
  enddate datetime NULL
);
