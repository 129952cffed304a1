-- RepairHub back end: tables and the seed rows that the jobs read (MariaDB).

CREATE TABLE Devices (DeviceId INT AUTO_INCREMENT PRIMARY KEY, DeviceToken VARCHAR(200) NOT NULL UNIQUE, CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE Users (UserCode INT AUTO_INCREMENT PRIMARY KEY, UserName VARCHAR(100) NOT NULL UNIQUE, Password VARCHAR(200) NOT NULL, Name VARCHAR(100), MobNo VARCHAR(20), Email VARCHAR(100), UserType VARCHAR(20) NOT NULL, TeamId INT NULL);
CREATE TABLE ContactUs (ContactUsId INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100), Email VARCHAR(100), ContactNo VARCHAR(20), Message TEXT, CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE FeedBacks (FeedBackId INT AUTO_INCREMENT PRIMARY KEY, UserCode INT NOT NULL, FeedBackType VARCHAR(50), Subject VARCHAR(200), Message TEXT, CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE StaticPages (PageName VARCHAR(50) PRIMARY KEY, PageContent TEXT NOT NULL);
CREATE TABLE SysMailSettings (MailSettingId INT AUTO_INCREMENT PRIMARY KEY, UserId VARCHAR(100), Password VARCHAR(200), SMTPServer VARCHAR(100), SMTPPort INT, IsEnableSSL BOOLEAN, Active BOOLEAN);
CREATE TABLE SysSMSSettings (SMSSettingId INT AUTO_INCREMENT PRIMARY KEY, SMSLink VARCHAR(500), Active BOOLEAN);
CREATE TABLE UserLog (UserLogId INT AUTO_INCREMENT PRIMARY KEY, CompId VARCHAR(10), SiteId VARCHAR(20), UserId VARCHAR(50), Activity VARCHAR(100), DocNo VARCHAR(50), DocId VARCHAR(50), Remarks TEXT, CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE ServiceLog (ServiceLogId INT AUTO_INCREMENT PRIMARY KEY, LogType VARCHAR(20), LogData TEXT, CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE Lookups (LookupType VARCHAR(30), Code VARCHAR(20), Description VARCHAR(100), PRIMARY KEY (LookupType, Code));
CREATE TABLE ContactMaster (ContactId INT AUTO_INCREMENT PRIMARY KEY, UserCode INT NOT NULL, Name VARCHAR(100), MobNo VARCHAR(20), Email VARCHAR(100), AreaCode VARCHAR(20), Address VARCHAR(300), MembershipType VARCHAR(20), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE Services (ServiceId INT PRIMARY KEY, ServiceName VARCHAR(100));
CREATE TABLE TimeSlots (SlotId INT PRIMARY KEY, SlotName VARCHAR(50));
CREATE TABLE JobOrders (JobOrderNo INT AUTO_INCREMENT PRIMARY KEY, UserCode INT NOT NULL, ContactId INT, ServiceId INT NOT NULL, JobDate DATE NOT NULL, SlotId INT NULL, IsEmergency BOOLEAN NOT NULL DEFAULT 0, Remarks VARCHAR(500), Status VARCHAR(20) NOT NULL, TeamId INT NULL, CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP, LastModifiedBy VARCHAR(50), LastModifiedDate DATETIME NULL);
CREATE TABLE Teams (TeamId INT PRIMARY KEY, TeamName VARCHAR(100));
CREATE TABLE AdditionalPackages (PackageId INT PRIMARY KEY, PackageName VARCHAR(100), Amount DECIMAL(10,3));
CREATE TABLE Invoices (InvoiceNo INT AUTO_INCREMENT PRIMARY KEY, UserCode INT NOT NULL, JobOrderNo INT, Description VARCHAR(200), InvoiceDate DATE, Amount DECIMAL(10,3), PaidAmount DECIMAL(10,3) NOT NULL DEFAULT 0);

INSERT INTO Lookups VALUES ('Area', 'MAN', 'Manama'), ('Area', 'MUH', 'Muharraq'), ('MembershipType', 'STD', 'Standard'), ('MembershipType', 'GLD', 'Gold');
INSERT INTO Services VALUES (1, 'AC Repair'), (2, 'Plumbing');
INSERT INTO TimeSlots VALUES (1, '08:00 - 10:00'), (2, '10:00 - 12:00'), (3, '14:00 - 16:00');
INSERT INTO Teams VALUES (1, 'Team A'), (2, 'Team B');
INSERT INTO AdditionalPackages VALUES (1, 'Gas refill', 15.000), (2, 'Filter change', 5.500);
INSERT INTO StaticPages VALUES ('AboutUs', 'RepairHub sends repair teams to your home.'), ('Terms', 'Services are billed after each visit.');
-- Password holds DBConnMgr.Encryption('mailpass').
INSERT INTO SysMailSettings (UserId, Password, SMTPServer, SMTPPort, IsEnableSSL, Active) VALUES ('app@repairhub.example', '2q72fmBMegKLEJpYVM+PfA==', '127.0.0.1', 2525, 0, 1);
INSERT INTO SysSMSSettings (SMSLink, Active) VALUES ('http://127.0.0.1:8089/sms?to=<MOBILENO>&text=<MESSAGE>', 1);
