-- The game's database, run statement by statement when the save's game.db is made.
-- Each statement ends with ';' at a line end; strings hold no ';'.
BEGIN;
CREATE TABLE Level (Id INTEGER PRIMARY KEY, LevelId INTEGER, LevelIndex INTEGER, BossFlag INTEGER,
    RewardMoney INTEGER, Finish INTEGER);
CREATE TABLE Ship (ShipId INTEGER PRIMARY KEY, ShipName TEXT, Price INTEGER, Armor INTEGER, Speed INTEGER,
    Damage INTEGER, Missile INTEGER, Torpedo INTEGER, Shield INTEGER, Plane INTEGER, GameAssetPath TEXT,
    ArmorLevel INTEGER DEFAULT 1, SpeedLevel INTEGER DEFAULT 1, DamageLevel INTEGER DEFAULT 1,
    ReloadLevel INTEGER DEFAULT 1);
CREATE TABLE ShipItemLevel (ShipId INTEGER, ItemLevel INTEGER, Armor INTEGER, Speed INTEGER, Damage INTEGER,
    Reload REAL, ArmorPrice INTEGER, SpeedPrice INTEGER, DamagePrice INTEGER, ReloadPrice INTEGER,
    PRIMARY KEY (ShipId, ItemLevel));
CREATE TABLE DayRefresh (Id INTEGER PRIMARY KEY, Day INTEGER, RefreshTime REAL, RefreshCount INTEGER,
    RefreshRule TEXT, HealthAddition REAL, AttackAddition REAL, PaoNum INTEGER, PaoSpeed REAL, Reload REAL,
    PlaneNum INTEGER);
-- 120 levels in 6 stages (stage = id / 21 + 1; the level after the last stays in stage 6): every
-- 10th level has boss 1, each stage's last level boss 2. Finish 0 everywhere: only level 1 opens.
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 120)
INSERT INTO Level SELECT i, i / 21 + 1, i,
    CASE WHEN (i + 1) % 21 = 0 OR i = 120 THEN 2 WHEN i % 10 = 0 THEN 1 ELSE 0 END, 100 + 20 * i, 0 FROM n;
-- Player ships 1-11 (11 a carrier), guide ship 99, enemies 101-104, bosses 105 and 106.
INSERT INTO Ship (ShipId, ShipName, Price, Armor, Speed, Damage, Missile, Torpedo, Shield, Plane) VALUES
    (1, 'Fletcher', 0, 180, 40, 10, 0, 0, 1, 0),
    (2, 'Gearing', 2000, 210, 42, 12, 0, 1, 1, 0),
    (3, 'Atlanta', 5000, 240, 40, 14, 2, 1, 1, 0),
    (4, 'Cleveland', 9000, 270, 38, 16, 3, 2, 1, 0),
    (5, 'Baltimore', 14000, 300, 36, 18, 4, 2, 2, 0),
    (6, 'Alaska', 20000, 340, 36, 20, 5, 3, 2, 0),
    (7, 'Colorado', 28000, 380, 32, 23, 6, 3, 2, 0),
    (8, 'Dakota', 38000, 420, 32, 26, 6, 4, 3, 0),
    (9, 'Iowa', 50000, 460, 38, 29, 8, 4, 3, 0),
    (10, 'Montana', 65000, 520, 30, 32, 10, 5, 3, 0),
    (11, 'Essex', 80000, 400, 34, 20, 4, 2, 2, 6),
    (99, 'Trainer', 0, 300, 40, 15, 5, 1, 3, 0),
    (101, 'Raider', 0, 40, 30, 4, 0, 0, 0, 0),
    (102, 'Corsair', 0, 60, 35, 5, 0, 0, 0, 0),
    (103, 'Marauder', 0, 90, 30, 7, 0, 0, 0, 0),
    (104, 'Dreadnought', 0, 140, 25, 10, 0, 0, 0, 0),
    (105, 'Boss1', 0, 400, 20, 12, 0, 0, 0, 0),
    (106, 'Boss2', 0, 800, 18, 15, 0, 0, 0, 0);
UPDATE Ship SET GameAssetPath = CASE WHEN ShipId > 100 THEN 'Prefab/EnemyShip/Ship' ELSE 'Prefab/PlayerShip/Ship' END
    || ShipId;
-- Upgrade levels 1-5 of the player ships: level 1 is the ship's own row; each price buys that level.
WITH RECURSIVE n(l) AS (SELECT 1 UNION ALL SELECT l + 1 FROM n WHERE l < 5)
INSERT INTO ShipItemLevel SELECT ShipId, l, Armor + 30 * (l - 1), Speed + 4 * (l - 1), Damage + 3 * (l - 1),
    2.0 - 0.25 * (l - 1), (200 + Price / 20) * (l - 1), (150 + Price / 25) * (l - 1),
    (250 + Price / 20) * (l - 1), (200 + Price / 25) * (l - 1) FROM Ship, n WHERE ShipId < 100 ORDER BY ShipId, l;
-- Waves: level 1 has one wave of 2 Raiders; later levels 2-4 waves of up to 5 ships, the last wave
-- of a boss level with its boss. Percentages give whole ship counts (count * percent / 100).
WITH RECURSIVE d(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM d WHERE i < 120),
w(j) AS (SELECT 1 UNION ALL SELECT j + 1 FROM w WHERE j < 4),
v AS (SELECT i, j, 101 + (i / 21 + j - 1) % 4 AS a, 101 + (i / 21 + j) % 4 AS b,
    MIN(5, 1 + j + i / 30) AS c, CASE WHEN j < 2 + (i > 40) + (i > 83) THEN 0
    WHEN (i + 1) % 21 = 0 OR i = 120 THEN 106 WHEN i % 10 = 0 THEN 105 ELSE 0 END AS boss
    FROM d, w WHERE j <= CASE WHEN i = 1 THEN 1 ELSE 2 + (i > 40) + (i > 83) END)
INSERT INTO DayRefresh (Day, RefreshTime, RefreshCount, RefreshRule, HealthAddition, AttackAddition, PaoNum,
    PaoSpeed, Reload, PlaneNum)
SELECT i, CASE WHEN j = 1 THEN 3.0 ELSE 10.0 END, CASE WHEN boss > 0 AND c = 3 THEN 4 ELSE c END,
    CASE WHEN boss > 0 THEN boss || CASE WHEN c = 2 THEN ',50,' || a || ',50'
        WHEN c = 5 THEN ',20,' || a || ',80' ELSE ',25,' || a || ',75' END
    WHEN c < 4 THEN a || ',100' WHEN c = 4 THEN a || ',50,' || b || ',50' ELSE a || ',40,' || b || ',60' END,
    1.0 + 0.01 * i, 1.0 + 0.008 * i, 2 + i / 50, 1.0 + 0.008 * i, 6.0 - i / 42, MIN(2, i / 40)
FROM v ORDER BY i, j;
COMMIT;
