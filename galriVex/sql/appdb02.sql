-- appdb02: Connections.MexDBSession. The code builds this connection only for the error e-mail text and never queries it, so it has no tables. Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb02 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb02'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb02'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb02'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb02'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb02.* TO 'appdb02'@'%';
GRANT ALL PRIVILEGES ON appdb02.* TO 'appdb02'@'localhost';
