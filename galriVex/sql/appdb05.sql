-- appdb05: Connections.CampanhaINSSDBSession (INSS campaign, imported from outside). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb05 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb05'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb05'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb05'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb05'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb05.* TO 'appdb05'@'%';
GRANT ALL PRIVILEGES ON appdb05.* TO 'appdb05'@'localhost';
USE appdb05;

CREATE TABLE IF NOT EXISTS campanhainss (
  cpfnu BIGINT NOT NULL DEFAULT 0,
  cpfdv INT NOT NULL DEFAULT 0,
  matricula BIGINT NOT NULL DEFAULT 0,
  telefone BIGINT NOT NULL DEFAULT 0,
  uf CHAR(2) NOT NULL DEFAULT '',
  cidade VARCHAR(100) NOT NULL DEFAULT '',
  consignavel INT NOT NULL DEFAULT 0,
  nascimento INT NOT NULL DEFAULT 0,
  arquivos INT NOT NULL DEFAULT 0,
  atendido INT NOT NULL DEFAULT 0,
  KEY (matricula), KEY (atendido)
);
