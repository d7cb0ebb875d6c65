-- Sample notes for the example host: two authors, three types in both languages, notes on
-- data ids 1 to 3. Load it after src/Notes.sql.
TRUNCATE TABLE UT_Notes_Data;
TRUNCATE TABLE UT_Notes_en;
TRUNCATE TABLE UT_Notes_fr;
TRUNCATE TABLE UT_Notes_Classification_en;
TRUNCATE TABLE UT_Notes_Classification_fr;
TRUNCATE TABLE UT_Notes_Profile;
INSERT INTO UT_Notes_Profile VALUES
    (1, 'Ana Silva', 'Portugal', 'Statistics Office', 'Government', 'ana@example.org'),
    (2, 'Ben Okafor', 'Nigeria', 'Health Survey Unit', 'NGO', 'ben@example.org');
INSERT INTO UT_Notes_Classification_en VALUES (1, 'Source'), (2, 'Method'), (3, 'Quality');
INSERT INTO UT_Notes_Classification_fr VALUES (1, 'Source'), (2, 'Méthode'), (3, 'Qualité');
INSERT INTO UT_Notes_en VALUES
    (1, 'Figures come from the 2024 census.', 1, 1, '2026-11-02 09:15:00', 1),
    (2, 'Rates are weighted by district population.', 2, 2, '2026-11-05 14:30:00', 1),
    (3, 'Coverage is low in two northern districts.', 3, 2, '2026-11-20 11:00:00', 0);
INSERT INTO UT_Notes_fr VALUES
    (1, 'Les chiffres viennent du recensement de 2024.', 1, 1, '2026-11-02 09:15:00', 1),
    (2, 'Les taux sont pondérés par la population des districts.', 2, 2, '2026-11-05 14:30:00', 1),
    (3, 'La couverture est faible dans deux districts du nord.', 3, 2, '2026-11-20 11:00:00', 0);
INSERT INTO UT_Notes_Data VALUES (1, 1), (1, 2), (2, 2), (3, 3);
