-- The commodity back office's COMM schema, reached over the COMDATA link.
CREATE TABLE PARA (EXCHANGE VARCHAR2(10), NSETRDID VARCHAR2(20));
