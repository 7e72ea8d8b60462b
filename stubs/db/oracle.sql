-- Stand-in for what the Oracle host itself provides to the program (loaded by stubs/start into
-- the user's schema, SYSADM): the Oracle functions MariaDB lacks, the DBA_TABLES view, and plain
-- stand-ins for the host procedures the program calls.
SET sql_mode = DEFAULT;

DELIMITER //

-- TO_DATE(text, mask): Oracle masks (DD, MM, MON, YYYY, RR, HH24, MI, SS...); with no mask the
-- text is a date as MariaDB writes it, or Oracle's default DD-MON-YY(YY). A date handed in
-- (MariaDB passes it as text as it writes it) is that date, mask or not: Oracle writes it by the
-- session's format, which the program's masks agree with, and reads it back.
CREATE FUNCTION TO_DATE(s VARCHAR(100), fmt VARCHAR(100)) RETURNS DATETIME DETERMINISTIC
BEGIN
  DECLARE f VARCHAR(200);
  IF s IS NULL THEN RETURN NULL; END IF;
  IF s REGEXP '^[0-9]{4}-[0-9]{2}-[0-9]{2}( [0-9]{2}:[0-9]{2}:[0-9]{2}(\\.[0-9]+)?)?$' THEN RETURN CAST(s AS DATETIME); END IF;
  IF fmt IS NULL THEN
    IF s REGEXP '^[0-9]{4}-' THEN RETURN CAST(s AS DATETIME); END IF;
    RETURN COALESCE(STR_TO_DATE(s, '%d-%b-%Y'), STR_TO_DATE(s, '%d-%b-%y'));
  END IF;
  SET f = UPPER(fmt);
  SET f = REPLACE(f, 'HH24', '%H');
  SET f = REPLACE(f, 'HH12', '%h');
  SET f = REPLACE(f, 'HH', '%h');
  SET f = REPLACE(f, 'MI', '%i');
  SET f = REPLACE(f, 'SS', '%s');
  SET f = REPLACE(f, 'YYYY', '%Y');
  SET f = REPLACE(f, 'RRRR', '%Y');
  SET f = REPLACE(f, 'YY', '%y');
  SET f = REPLACE(f, 'RR', '%y');
  SET f = REPLACE(f, 'MONTH', '%M');
  SET f = REPLACE(f, 'MON', '%b');
  SET f = REPLACE(f, 'MM', '%m');
  SET f = REPLACE(f, 'DD', '%d');
  SET f = REPLACE(f, 'AM', '%p');
  SET f = REPLACE(f, 'PM', '%p');
  -- As Oracle does, any of - / . stands for another in the text.
  RETURN STR_TO_DATE(REPLACE(REPLACE(TRIM(s), '/', '-'), '.', '-'), REPLACE(REPLACE(f, '/', '-'), '.', '-'));
END //

-- TO_CHAR(value, mask), called as SYSADM.TO_CHAR since MariaDB's own takes no numbers and
-- writes MON as Dec: a date by its mask, the month name in the mask's case (MON: DEC), or with
-- no mask as DD-MON-YY; a number as Oracle writes it (12.5, .5, 25000).
CREATE FUNCTION TO_CHAR(v VARCHAR(4000), fmt VARCHAR(100)) RETURNS VARCHAR(4000) DETERMINISTIC
BEGIN
  DECLARE r VARCHAR(4000);
  DECLARE d DATETIME;
  IF v IS NULL THEN RETURN NULL; END IF;
  IF v REGEXP '^[0-9]{4}-[0-9]{2}-[0-9]{2}( [0-9]{2}:[0-9]{2}:[0-9]{2})?$' THEN
    SET d = CAST(v AS DATETIME);
    IF fmt IS NULL THEN RETURN UPPER(DATE_FORMAT(d, '%d-%b-%y')); END IF;
    SET r = TO_CHAR(d, fmt);
    IF BINARY fmt LIKE '%MON%' THEN
      SET r = REPLACE(REPLACE(r, MONTHNAME(d), UPPER(MONTHNAME(d))), LEFT(MONTHNAME(d), 3), UPPER(LEFT(MONTHNAME(d), 3)));
    ELSEIF BINARY fmt LIKE '%mon%' THEN
      SET r = REPLACE(REPLACE(r, MONTHNAME(d), LOWER(MONTHNAME(d))), LEFT(MONTHNAME(d), 3), LOWER(LEFT(MONTHNAME(d), 3)));
    END IF;
    RETURN r;
  END IF;
  IF fmt IS NOT NULL THEN RETURN TO_CHAR(v, fmt); END IF;
  IF v REGEXP '^-?[0-9]*\\.[0-9]+$' THEN
    RETURN REGEXP_REPLACE(TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM v)), '^(-?)0\\.', '\\1.');
  END IF;
  RETURN v;
END //

-- TRUNC(date): the day, time cut off.
CREATE FUNCTION TRUNC(d DATETIME) RETURNS DATETIME DETERMINISTIC
  RETURN CAST(DATE(d) AS DATETIME) //

-- INITCAP(text): each word's first letter upper case, the rest lower case.
CREATE FUNCTION INITCAP(s VARCHAR(4000)) RETURNS VARCHAR(4000) DETERMINISTIC
BEGIN
  DECLARE r VARCHAR(4000) DEFAULT '';
  DECLARE i INT DEFAULT 1;
  DECLARE c VARCHAR(1);
  DECLARE prev VARCHAR(1) DEFAULT ' ';
  IF s IS NULL THEN RETURN NULL; END IF;
  WHILE i <= CHAR_LENGTH(s) DO
    SET c = SUBSTRING(s, i, 1);
    IF prev REGEXP '[[:alnum:]]' THEN SET r = CONCAT(r, LOWER(c)); ELSE SET r = CONCAT(r, UPPER(c)); END IF;
    SET prev = c;
    SET i = i + 1;
  END WHILE;
  RETURN r;
END //

-- TO_NUMBER(text): the number it holds.
CREATE FUNCTION TO_NUMBER(s VARCHAR(100)) RETURNS DECIMAL(38,10) DETERMINISTIC
  RETURN CAST(s AS DECIMAL(38,10)) //

-- SYS_CONTEXT('USERENV', 'IP_ADDRESS'): the client's address.
CREATE FUNCTION SYS_CONTEXT(ns VARCHAR(30), param VARCHAR(30)) RETURNS VARCHAR(255) DETERMINISTIC
  RETURN IF(UPPER(param) = 'IP_ADDRESS', SUBSTRING_INDEX(USER(), '@', -1), NULL) //

-- MASTER_UPDATE(PCODE): the host refreshes a party's master data; here the call is recorded.
CREATE TABLE MASTER_UPDATE_CALLS (PCODE VARCHAR(30), CALLED DATETIME) //
CREATE PROCEDURE MASTER_UPDATE(PCODE VARCHAR(30))
  INSERT INTO MASTER_UPDATE_CALLS VALUES (PCODE, NOW()) //

DELIMITER ;

CREATE VIEW DBA_TABLES AS
  SELECT UPPER(TABLE_SCHEMA) AS OWNER, UPPER(TABLE_NAME) AS TABLE_NAME
  FROM information_schema.TABLES WHERE TABLE_TYPE = 'BASE TABLE';

-- SYSTEM.PKG_BOPARAM_CTX.SET_CONTEXT(NAME, VALUE): the session value is recorded.
CREATE TABLE SYSTEM.BOPARAM_CTX (NAME VARCHAR(30) PRIMARY KEY, VALUE VARCHAR(100));

SET sql_mode = 'ORACLE';
DELIMITER //
CREATE PACKAGE SYSTEM.PKG_BOPARAM_CTX AS
  PROCEDURE SET_CONTEXT(NAME VARCHAR2, VALUE VARCHAR2);
END //
CREATE PACKAGE BODY SYSTEM.PKG_BOPARAM_CTX AS
  PROCEDURE SET_CONTEXT(NAME VARCHAR2, VALUE VARCHAR2) AS
  BEGIN
    REPLACE INTO SYSTEM.BOPARAM_CTX VALUES (NAME, VALUE);
  END;
END //
DELIMITER ;
