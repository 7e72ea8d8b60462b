-- The currency back office's CURR schema, reached over the SISLDATA link.
CREATE TABLE CUPARA (EXCHANGE VARCHAR2(10), NSETRDID VARCHAR2(20));
