-- The commodity back office's clients, which GetClientEmail reads over the COMDATA link.
CREATE TABLE PARTYMST (PAR_CODE VARCHAR2(20), ITAXNO VARCHAR2(20), EMAILNO VARCHAR2(100));
