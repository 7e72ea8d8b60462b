-- The COMM schema (the commodity back office's user) as getParCodeBYShortnm reads it.
CREATE TABLE PARTYMST (PAR_CODE VARCHAR2(20), SHORTNM VARCHAR2(20));
