-- appdb04: Connections.INSSDBSession (INSS registration index; the app adds rows from DataPrev answers). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb04 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb04'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb04'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb04'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb04'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb04.* TO 'appdb04'@'%';
GRANT ALL PRIVILEGES ON appdb04.* TO 'appdb04'@'localhost';
USE appdb04;

CREATE TABLE IF NOT EXISTS matriculas (
  cpf BIGINT NOT NULL DEFAULT 0,
  matricula VARCHAR(20) NOT NULL DEFAULT '',
  nome VARCHAR(100) NOT NULL DEFAULT '',
  especie VARCHAR(50) NOT NULL DEFAULT '',
  nascimento INT NOT NULL DEFAULT 0,
  UNIQUE KEY (cpf, matricula), KEY (matricula)
);
