-- appdb08: Connections.CampanhaSIAPEDBSession (SIAPE campaign, imported from outside). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb08 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb08'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb08'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb08'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb08'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb08.* TO 'appdb08'@'%';
GRANT ALL PRIVILEGES ON appdb08.* TO 'appdb08'@'localhost';
USE appdb08;

CREATE TABLE IF NOT EXISTS matriculas (
  cpf BIGINT NOT NULL DEFAULT 0,
  matricula BIGINT NOT NULL DEFAULT 0,
  uf CHAR(2) NOT NULL DEFAULT '',
  atendimentos INT NOT NULL DEFAULT 0,
  KEY (cpf, matricula), KEY (uf, atendimentos), KEY (atendimentos)
);
