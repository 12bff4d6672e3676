CREATE TABLE ProductType (
  sDefaultProductType VARCHAR(50) NOT NULL PRIMARY KEY,
  sDescription VARCHAR(255)
);

CREATE PROCEDURE stp_FetchDynamicProductType()
  SELECT sDefaultProductType, sDescription FROM ProductType;
