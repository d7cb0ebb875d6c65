-- Schema of the notes control, table prefix UT_, languages en and fr.
CREATE TABLE IF NOT EXISTS UT_Language (
    Language_Code VARCHAR(10) NOT NULL PRIMARY KEY
);
INSERT IGNORE INTO UT_Language (Language_Code) VALUES ('en'), ('fr');

CREATE TABLE IF NOT EXISTS UT_Notes_Profile (
    Profile_NId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Profile_Name VARCHAR(255) NOT NULL,
    Profile_Country VARCHAR(255),
    Profile_Organization VARCHAR(255),
    Profile_Organization_Type VARCHAR(255),
    Profile_EMail VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS UT_Notes_Classification_en (
    Classification_NId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Classification_Name VARCHAR(255) NOT NULL
);
CREATE TABLE IF NOT EXISTS UT_Notes_Classification_fr LIKE UT_Notes_Classification_en;

CREATE TABLE IF NOT EXISTS UT_Notes_en (
    Notes_NId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Notes TEXT NOT NULL,
    Classification_NId INT NOT NULL,
    Profile_NId INT NOT NULL,
    Notes_DateTime DATETIME,
    Notes_Approved BOOLEAN NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS UT_Notes_fr LIKE UT_Notes_en;

CREATE TABLE IF NOT EXISTS UT_Notes_Data (
    Notes_NId INT NOT NULL,
    Data_NId INT NOT NULL,
    PRIMARY KEY (Notes_NId, Data_NId)
);
