-- appdb10: Connections.CampanhaMARINHADBSession (Marinha campaign, imported from outside). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb10 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb10'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb10'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb10'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb10'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb10.* TO 'appdb10'@'%';
GRANT ALL PRIVILEGES ON appdb10.* TO 'appdb10'@'localhost';
USE appdb10;

CREATE TABLE IF NOT EXISTS matriculas (
  cpf BIGINT NOT NULL DEFAULT 0,
  matricula BIGINT NOT NULL DEFAULT 0,
  atendimentos INT NOT NULL DEFAULT 0,
  KEY (cpf, matricula), KEY (matricula), KEY (atendimentos)
);

-- prazo: MMYY of the last instalment.
CREATE TABLE IF NOT EXISTS dividas (
  matricula BIGINT NOT NULL DEFAULT 0,
  prazo CHAR(4) NOT NULL DEFAULT '0000',
  KEY (matricula)
);
