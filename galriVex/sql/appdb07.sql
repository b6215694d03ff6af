-- appdb07: Connections.CampanhaMEXDBSession (Exército campaign, imported from outside). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb07 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb07'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb07'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb07'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb07'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb07.* TO 'appdb07'@'%';
GRANT ALL PRIVILEGES ON appdb07.* TO 'appdb07'@'localhost';
USE appdb07;

CREATE TABLE IF NOT EXISTS matriculas (
  cpf BIGINT NOT NULL DEFAULT 0,
  matricula BIGINT NOT NULL DEFAULT 0,
  uf CHAR(2) NOT NULL DEFAULT '',
  atendimentos INT NOT NULL DEFAULT 0,
  KEY (cpf, matricula), KEY (uf, atendimentos), KEY (atendimentos)
);
