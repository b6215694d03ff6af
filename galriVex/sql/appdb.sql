-- appdb: Connections.AeroDBSession. The code builds this connection only for the error e-mail text and never queries it, so it has no tables. Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb.* TO 'appdb'@'%';
GRANT ALL PRIVILEGES ON appdb.* TO 'appdb'@'localhost';
