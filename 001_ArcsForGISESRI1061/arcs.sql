-- The add-in's schema and a small sample, loaded by psql as the postgres user; safe to load again.
-- Boxes are in Web Mercator metres (code 3857); type is an AreaTypesEnum value.
SELECT 'CREATE ROLE arcs LOGIN PASSWORD ''arcs''' WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'arcs')\gexec
SELECT 'CREATE DATABASE arcs OWNER arcs' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'arcs')\gexec
\connect arcs
DROP TABLE IF EXISTS areas;
-- xmin and xmax are system column names in PostgreSQL, so the box's columns are x_min .. y_max.
CREATE TABLE areas (type integer, year integer, x_min double precision, y_min double precision,
    x_max double precision, y_max double precision, hectares double precision);
ALTER TABLE areas OWNER TO arcs;
-- South American forest, about longitudes -63 to -57 and latitudes -13 to -7.
INSERT INTO areas VALUES
(0, 2016, -7013128, -1345708, -6679169, -1006021, 1200),
(0, 2017, -7013128, -1345708, -6679169, -1006021, 1850),
(0, 2018, -6790489, -1232107, -6456530, -893464, 2400),
(0, 2018, -6901808, -1118890, -6567850, -781182, 600),
(1, 2016, -6901808, -1459732, -6567850, -1118890, 800),
(1, 2017, -6679169, -1345708, -6345211, -1006021, 950),
(1, 2019, -6901808, -1459732, -6567850, -1118890, 400),
(2, 2017, -6790489, -1232107, -6567850, -1006021, 300),
(2, 2018, -6790489, -1232107, -6567850, -1006021, 450),
(2, 2020, -6901808, -1345708, -6456530, -893464, 700);
