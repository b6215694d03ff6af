-- appdb15: Connections.IndexadorSIAPE (SIAPE campaign index, imported from outside). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb15 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb15'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb15'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb15'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb15'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb15.* TO 'appdb15'@'%';
GRANT ALL PRIVILEGES ON appdb15.* TO 'appdb15'@'localhost';
USE appdb15;

-- ano: 2-digit birth year; local = cidades.id; regiao = ufs.id.
CREATE TABLE IF NOT EXISTS campanha (
  matricula BIGINT NOT NULL DEFAULT 0,
  banco INT NOT NULL DEFAULT 0,
  ano INT NOT NULL DEFAULT 0,
  local INT NOT NULL DEFAULT 0,
  regiao INT NOT NULL DEFAULT 0,
  telefones INT NOT NULL DEFAULT 0,
  aparicoes INT NOT NULL DEFAULT 0,
  KEY (matricula), KEY (aparicoes)
);

CREATE TABLE IF NOT EXISTS cidades (
  id INT NOT NULL DEFAULT 0,
  cidade VARCHAR(100) NOT NULL DEFAULT '',
  capital INT NOT NULL DEFAULT 0,
  aparicoes INT NOT NULL DEFAULT 0,
  uf CHAR(2) NOT NULL DEFAULT '',
  KEY (uf), KEY (id)
);

CREATE TABLE IF NOT EXISTS ufs (
  id INT NOT NULL DEFAULT 0,
  uf CHAR(2) NOT NULL DEFAULT '',
  KEY (uf)
);

-- Business.Bancos (versioned), read by bancos.aspx.cs through this connection.
CREATE TABLE IF NOT EXISTS bancos (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(50) NOT NULL DEFAULT '',
  codigoinss INT NOT NULL DEFAULT 0,
  codigomex VARCHAR(20) NOT NULL DEFAULT '',
  codigosiape INT NOT NULL DEFAULT 0,
  codigomarinha INT NOT NULL DEFAULT 0,
  codigoaero VARCHAR(20) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled)
);
