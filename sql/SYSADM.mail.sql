-- The KYC mail notices (GlobalFunctions.sendMail, SendMail, SaveEmailLog): templates, settings,
-- coordinators and the two logs; the rows a start needs.

-- One template per notice (DOC_TYPE 1 and 2 KDC, 3 and 4 KYC); sendMail fills the @ placeholders
-- and appends the registration to SUBJECT.
CREATE TABLE KYC_EMAIL_TEMPDEMO (DOC_TYPE VARCHAR2(2), SUBJECT VARCHAR2(200), TEMPLATE VARCHAR2(4000));
INSERT INTO KYC_EMAIL_TEMPDEMO VALUES ('1', 'KDC registration',
  '<p>Dear @NAME,</p><p>Your registration @REG (PAN @PAN) of @DATE is received.</p><p>Quote @REG in all mail.</p>');
INSERT INTO KYC_EMAIL_TEMPDEMO VALUES ('2', 'KDC under process: ',
  '<p>Dear @NAME,</p><p>Your registration @REG (PAN @PAN) of @DATE is being processed.</p>');
INSERT INTO KYC_EMAIL_TEMPDEMO VALUES ('3', 'KYC registration',
  '<p>Dear @name,</p><p>Your registration @REG (PAN @PAN, mobile @MOBILE) of @DATE is received.</p><p>Quote @REG in all mail.</p>');
INSERT INTO KYC_EMAIL_TEMPDEMO VALUES ('4', 'KYC observations',
  '<p>Dear @name,</p><p>Your registration @REG (PAN @PAN) of @DATE has observations; please see your branch.</p>');

-- The mail server: the stand-in that stubs/start runs (it sets MAILPORT from UTILITY_MAIL_PORT).
CREATE TABLE KYC_MSETTING (MAILSERVERIP VARCHAR2(50), MAILPORT VARCHAR2(6), TOEMAILID VARCHAR2(100),
  PASWRD VARCHAR2(50), STATUS VARCHAR2(1));
INSERT INTO KYC_MSETTING VALUES ('127.0.0.1', '2525', 'kycdesk@brokerage.example', 'kycdesk', 'Y');

CREATE TABLE KYC_COORDINATOR_BRANCHMASTER (BRANCHCODE VARCHAR2(20), COORDINATOR_EMAIL VARCHAR2(100),
  COORDINATOR_EMAIL2 VARCHAR2(100), COORDINATOR_EMAIL3 VARCHAR2(100));
-- The draft of each notice (TOKEN from SYSDBSEQUENCE) and the log of each send.
CREATE TABLE KYC_EMAILLOG (TOKEN NUMBER(12,0), USER_ID VARCHAR2(20), MACHINEIP VARCHAR2(50),
  DOC_TYPE VARCHAR2(2), TOID VARCHAR2(100), SUBJECT VARCHAR2(300), BODYTEMP VARCHAR2(50),
  DRAFT_DATE DATE, TYPE VARCHAR2(5));
CREATE TABLE KYC_MAILINGLOG (USERID VARCHAR2(20), MACHINEIP VARCHAR2(50), REG_NO VARCHAR2(20),
  CLIENTNAME VARCHAR2(100), TOMAIL VARCHAR2(100), CCMAIL1 VARCHAR2(300), CCMAIL2 VARCHAR2(100),
  BCCMAIL1 VARCHAR2(100), BCCMAIL2 VARCHAR2(100), STATUS VARCHAR2(20), REMARK VARCHAR2(200),
  ENTRYDATETIME DATE, TYPE VARCHAR2(5), SENDTYPE VARCHAR2(20));
