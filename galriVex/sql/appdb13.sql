-- appdb13: Connections.MatriculasIndexerSession (name index by CPF and registration). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb13 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb13'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb13'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb13'@'%' IDENTIFIED BY 'DB_PASSWORD';
ALTER USER 'appdb13'@'localhost' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb13.* TO 'appdb13'@'%';
GRANT ALL PRIVILEGES ON appdb13.* TO 'appdb13'@'localhost';
USE appdb13;

-- convenio: -1 INSS_PLUS, 0 Nenhum, 1 INSS, 2 Aeronáutica, 3 Exército, 4 Correios, 5 SIAPE, 6 Marinha, 98 Pessoal, 99 Outros.
CREATE TABLE IF NOT EXISTS nomes (
  cpf BIGINT NOT NULL DEFAULT 0,
  matricula BIGINT NOT NULL DEFAULT 0,
  nome VARCHAR(150) NOT NULL DEFAULT '',
  convenio INT NOT NULL DEFAULT 0,
  UNIQUE KEY (cpf, matricula, convenio), KEY (matricula)
);
