-- The tests' own rows: ids from 1000 up, data ids 1100 to 1799. Re-run before every test.
DELETE FROM UT_Notes_en WHERE Notes_NId >= 1000 OR Notes_NId IN (SELECT Notes_NId FROM UT_Notes_Data WHERE Data_NId >= 1000);
DELETE FROM UT_Notes_fr WHERE Notes_NId >= 1000 OR Notes_NId IN (SELECT Notes_NId FROM UT_Notes_Data WHERE Data_NId >= 1000);
DELETE FROM UT_Notes_Data WHERE Notes_NId >= 1000 OR Data_NId >= 1000;
DELETE FROM UT_Notes_Classification_en WHERE Classification_NId >= 1000;
DELETE FROM UT_Notes_Classification_fr WHERE Classification_NId >= 1000;
DELETE FROM UT_Notes_Profile WHERE Profile_NId >= 1000;
INSERT INTO UT_Notes_Profile VALUES
    (1001, 'Test Author A', 'Kenya', 'Bureau A', 'Government', 'a@example.org'),
    (1002, 'Test Author B', 'Chile', 'Institute B', 'Academic', 'b@example.org');
INSERT INTO UT_Notes_Classification_en VALUES (1001, 'T-One'), (1002, 'T-Two');
INSERT INTO UT_Notes_Classification_fr VALUES (1001, 'T-Un'), (1002, 'T-Deux');
INSERT INTO UT_Notes_en VALUES
    (1101, 'list approved', 1001, 1001, '2026-01-01 10:00:00', 1),
    (1102, 'list pending', 1002, 1002, '2026-01-02 10:00:00', 0),
    (1201, 'filter A one', 1001, 1001, '2026-01-03 10:00:00', 1),
    (1202, 'filter B one', 1001, 1002, '2026-01-04 10:00:00', 1),
    (1203, 'filter A two', 1002, 1001, '2026-01-05 10:00:00', 1),
    (1301, 'edit me', 1001, 1001, '2026-01-06 10:00:00', 0),
    (1401, 'delete me', 1001, 1001, '2026-01-07 10:00:00', 1),
    (1501, 'profile', 1001, 1002, '2026-01-08 10:00:00', 1),
    (1601, 'related', 1002, 1001, '2026-01-09 10:00:00', 1);
INSERT INTO UT_Notes_fr SELECT Notes_NId, CONCAT('#', Notes), Classification_NId, Profile_NId, Notes_DateTime, Notes_Approved FROM UT_Notes_en WHERE Notes_NId >= 1000;
INSERT INTO UT_Notes_Data VALUES (1101, 1100), (1102, 1100), (1201, 1200), (1202, 1200), (1203, 1200),
    (1301, 1300), (1401, 1400), (1401, 1401), (1501, 1500), (1601, 1600), (1601, 1601);
