-- The tables and columns that the Letter Inward Report's SQL uses (MariaDB, loaded into an empty database).
CREATE TABLE collinfo (college_code INT PRIMARY KEY, collname VARCHAR(200));
CREATE TABLE CO_MasterValues (MasterCode INT AUTO_INCREMENT PRIMARY KEY, MasterValue VARCHAR(200), MasterCriteria VARCHAR(20), CollegeCode INT);
CREATE TABLE New_InsSettings (LinkName VARCHAR(100), LinkValue VARCHAR(4000), user_code VARCHAR(50), college_code VARCHAR(20));
CREATE TABLE staffmaster (staff_code VARCHAR(50) PRIMARY KEY, staff_name VARCHAR(200), appl_no VARCHAR(50), resign INT DEFAULT 0, settled INT DEFAULT 0);
CREATE TABLE staff_appl_master (appl_no VARCHAR(50), appl_id INT, appl_name VARCHAR(200), dept_code VARCHAR(20), desig_code VARCHAR(20));
CREATE TABLE hrdept_master (dept_code VARCHAR(20), dept_name VARCHAR(200), college_code INT);
CREATE TABLE desig_master (desig_code VARCHAR(20), desig_name VARCHAR(200));
CREATE TABLE hr_privilege (dept_code VARCHAR(20), college_code INT);
CREATE TABLE Department (Dept_Code VARCHAR(20), Dept_Name VARCHAR(200), College_Code INT);
CREATE TABLE Degree (Degree_Code VARCHAR(20), Course_Id VARCHAR(20), Dept_Code VARCHAR(20));
CREATE TABLE course (Course_Id VARCHAR(20), Course_Name VARCHAR(200));
CREATE TABLE Registration (App_No VARCHAR(50), Roll_No VARCHAR(50), Reg_No VARCHAR(50), Stud_Name VARCHAR(200), Stud_Type VARCHAR(50),
  degree_code VARCHAR(20), Current_Semester INT, Sections VARCHAR(10), Batch_Year INT, CC INT DEFAULT 0, DelFlag INT DEFAULT 0, Exam_Flag VARCHAR(20) DEFAULT 'OK');
CREATE TABLE applyn (app_no VARCHAR(50), stud_name VARCHAR(200), parent_name VARCHAR(200), parent_addressP VARCHAR(400), parent_pincodec VARCHAR(20),
  Streetp VARCHAR(200), Cityp VARCHAR(100), parent_statep VARCHAR(20), StuPer_Id VARCHAR(100), Student_Mobile VARCHAR(20));
CREATE TABLE TextValTable (TextCode VARCHAR(20), TextVal VARCHAR(200));
CREATE TABLE FM_FinBankMaster (BankPK VARCHAR(20), BankName VARCHAR(200));
CREATE TABLE RQ_RequestHierarchy (RequestType INT, ReqStaffAppNo INT, ReqAppStaffAppNo INT, ReqApproveStage INT, ReqAppPriority INT);
CREATE TABLE TapalInward (TapalMovementsID INT AUTO_INCREMENT PRIMARY KEY, TapalCode VARCHAR(50), TapalInwardDate DATETIME, TapalInwardTime TIME,
  MemType INT, type BOOLEAN, App_No VARCHAR(50), staff_code VARCHAR(50), FromName VARCHAR(200), MagazineName VARCHAR(200), MagazineType VARCHAR(100),
  individual_code VARCHAR(400), ccindividual_code VARCHAR(400), ToDeptCode VARCHAR(50), ToCCDeptCode VARCHAR(50), MoveTo VARCHAR(50),
  tostudentno VARCHAR(50), RefNo VARCHAR(100), TapalSubject VARCHAR(400), TapalType VARCHAR(100), Priority VARCHAR(20), PaymentType VARCHAR(50),
  DDNo VARCHAR(50), DDName VARCHAR(200), DDDate DATETIME, Paymentamount VARCHAR(50), BankCode VARCHAR(20), BranchName VARCHAR(200),
  ActionDesc VARCHAR(400), ActionStatus INT, ActionDate DATETIME, ActionTime TIME, ResponseStaff VARCHAR(200), ReceivedPerson VARCHAR(50), SendNote INT, ViewStatus BOOLEAN,
  ReqAppStatus INT, ReqApproveStage INT, ReqApprovedStaffAppNo VARCHAR(50));
CREATE TABLE letterForwardDetails (TapalMovementID INT, ForwardPerson VARCHAR(50), CCPerson VARCHAR(400), ActionStatus INT,
  DocumentStatus VARCHAR(20), Remarks VARCHAR(400), DateTime DATETIME, agreestatus INT, finalcompletioncheck INT);
CREATE TABLE lettertbl (fileid VARCHAR(50), filename VARCHAR(200), filedata LONGBLOB, filetype VARCHAR(100), Memtype INT, MemCode VARCHAR(50),
  TapalInwardFk VARCHAR(50), date DATE);
