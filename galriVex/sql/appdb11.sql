-- appdb11: Connections.VelozCadDBSession (ConfirmeOnline answers cache and its settings). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb11 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb11'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb11'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb11'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb11'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb11.* TO 'appdb11'@'%';
GRANT ALL PRIVILEGES ON appdb11.* TO 'appdb11'@'localhost';
USE appdb11;

-- nascimento: YYMMDD (Nascimento.Value).
CREATE TABLE IF NOT EXISTS cadastros (
  cpf BIGINT NOT NULL,
  nascimento INT NOT NULL DEFAULT 0,
  nome VARCHAR(150) NOT NULL DEFAULT '',
  PRIMARY KEY (cpf)
);

-- sistema 2 = ConfirmeOnline.
CREATE TABLE IF NOT EXISTS enderecos (
  cpf BIGINT NOT NULL DEFAULT 0,
  logradouro VARCHAR(100) NOT NULL DEFAULT '',
  bairro VARCHAR(60) NOT NULL DEFAULT '',
  cep BIGINT NOT NULL DEFAULT 0,
  cidade VARCHAR(60) NOT NULL DEFAULT '',
  uf CHAR(2) NOT NULL DEFAULT '',
  sistema INT NOT NULL DEFAULT 0,
  UNIQUE KEY (cpf, sistema, logradouro, cep)
);

CREATE TABLE IF NOT EXISTS telefones (
  cpf BIGINT NOT NULL DEFAULT 0,
  ddd INT NOT NULL DEFAULT 0,
  telefone INT NOT NULL DEFAULT 0,
  sistema INT NOT NULL DEFAULT 0,
  UNIQUE KEY (cpf, ddd, telefone)
);

-- Rows read: confirmeus, confirmeps (service account), confirmeup ('1' turns the lookup on).
CREATE TABLE IF NOT EXISTS configs (
  nome VARCHAR(50) NOT NULL,
  valor VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (nome)
);

INSERT IGNORE INTO configs (nome, valor) VALUES ('confirmeup', '1'), ('confirmeus', 'galrivex'), ('confirmeps', 'galrivex');
