-- appdb06: main catalog (Global.GetSession). Idempotent: safe to run again on an existing database.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS appdb06 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'appdb06'@'%' IDENTIFIED BY 'YOUR_DB_PASSWORD';
CREATE USER IF NOT EXISTS 'appdb06'@'localhost' IDENTIFIED BY 'YOUR_DB_PASSWORD';
ALTER USER 'appdb06'@'%' IDENTIFIED BY 'YOUR_DB_PASSWORD';
ALTER USER 'appdb06'@'localhost' IDENTIFIED BY 'YOUR_DB_PASSWORD';
GRANT ALL PRIVILEGES ON appdb06.* TO 'appdb06'@'%';
GRANT ALL PRIVILEGES ON appdb06.* TO 'appdb06'@'localhost';
USE appdb06;

-- Versioned entities (BaseClass): id, version, disabled, updatedate, updateuser first.

CREATE TABLE IF NOT EXISTS usuarios (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  login VARCHAR(50) NOT NULL DEFAULT '',
  email VARCHAR(500) NOT NULL DEFAULT '',
  sobrenome VARCHAR(50) NOT NULL DEFAULT '',
  nome VARCHAR(100) NOT NULL DEFAULT '',
  password VARCHAR(20) NOT NULL DEFAULT '',
  GPOID INT NOT NULL DEFAULT 0,
  logsession VARCHAR(30) NOT NULL DEFAULT '',
  empresa INT NOT NULL DEFAULT 0,
  master INT NOT NULL DEFAULT 0,
  limiteusuarios INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled),
  KEY (login), KEY (email), KEY (logsession), KEY (empresa), KEY (master)
);

-- Column order is read by position (vencimentos.aspx.cs: select * from empresas).
CREATE TABLE IF NOT EXISTS empresas (
  dominio VARCHAR(30) NOT NULL DEFAULT '',
  razao VARCHAR(50) NOT NULL DEFAULT '',
  cnpj BIGINT NOT NULL DEFAULT 0,
  ie BIGINT NOT NULL DEFAULT 0,
  logradouro VARCHAR(60) NOT NULL DEFAULT '',
  bairro VARCHAR(50) NOT NULL DEFAULT '',
  cidade VARCHAR(50) NOT NULL DEFAULT '',
  uf VARCHAR(2) NOT NULL DEFAULT '',
  cep VARCHAR(12) NOT NULL DEFAULT '',
  email VARCHAR(250) NOT NULL DEFAULT '',
  telefone1 VARCHAR(14) NOT NULL DEFAULT '',
  master INT NOT NULL DEFAULT 0,
  gold INT NOT NULL DEFAULT 0,
  plus INT NOT NULL DEFAULT 0,
  id INT NOT NULL DEFAULT 0,
  telefone2 VARCHAR(14) NOT NULL DEFAULT '',
  version INT NOT NULL DEFAULT 0,
  disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  updateuser INT NOT NULL DEFAULT 0,
  fantasia VARCHAR(50) NOT NULL DEFAULT '',
  proximovencimento DATETIME NOT NULL DEFAULT '1900-01-01',
  plano INT NOT NULL DEFAULT 0,
  ultimopagamento DATETIME NOT NULL DEFAULT '1900-01-01',
  dataativacao DATETIME NOT NULL DEFAULT '1900-01-01',
  avatar VARCHAR(255) NOT NULL DEFAULT '',
  perfil VARCHAR(255) NOT NULL DEFAULT '',
  activation VARCHAR(64) NOT NULL DEFAULT '',
  vendedor VARCHAR(50) NOT NULL DEFAULT '',
  confirmado INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled),
  KEY (master), KEY (email), KEY (activation)
);

CREATE TABLE IF NOT EXISTS grupos (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(50) NOT NULL DEFAULT '',
  paginas VARCHAR(50) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled)
);

CREATE TABLE IF NOT EXISTS bloqueios (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(50) NOT NULL DEFAULT '',
  listar INT NOT NULL DEFAULT 0,
  visualizar INT NOT NULL DEFAULT 0,
  modificar INT NOT NULL DEFAULT 0,
  gpoid INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (gpoid)
);

CREATE TABLE IF NOT EXISTS menus (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(80) NOT NULL DEFAULT '',
  ToolTipText VARCHAR(80) NOT NULL DEFAULT '',
  Icon INT NOT NULL DEFAULT 0,
  Parent INT NOT NULL DEFAULT 0,
  URL TEXT NOT NULL DEFAULT '',
  Title VARCHAR(80) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled)
);

CREATE TABLE IF NOT EXISTS ocorrencias (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(50) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled)
);

CREATE TABLE IF NOT EXISTS importacoes (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(50) NOT NULL DEFAULT '',
  originalfilename VARCHAR(500) NOT NULL DEFAULT '',
  serverFileName CHAR(50) NOT NULL DEFAULT '',
  registros INT NOT NULL DEFAULT 0,
  importados INT NOT NULL DEFAULT 0,
  falhas INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled)
);

CREATE TABLE IF NOT EXISTS acionamentos (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  clienteCPF BIGINT NOT NULL DEFAULT 0,
  ocorrenciaid INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (clienteCPF)
);

-- Written by Veloz.Framework.Clientes (addresses, phones) and Importer.Clientes (also nome, nascimento, sexo).
CREATE TABLE IF NOT EXISTS clientes (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  logradouro VARCHAR(60) NOT NULL DEFAULT '',
  bairro VARCHAR(50) NOT NULL DEFAULT '',
  cidade VARCHAR(50) NOT NULL DEFAULT '',
  uf VARCHAR(2) NOT NULL DEFAULT '',
  cep VARCHAR(11) NOT NULL DEFAULT '',
  cpf BIGINT NOT NULL DEFAULT 0,
  ddd1 VARCHAR(5) NOT NULL DEFAULT '', telefone1 VARCHAR(14) NOT NULL DEFAULT '',
  ddd2 VARCHAR(5) NOT NULL DEFAULT '', telefone2 VARCHAR(14) NOT NULL DEFAULT '',
  ddd3 VARCHAR(5) NOT NULL DEFAULT '', telefone3 VARCHAR(14) NOT NULL DEFAULT '',
  ddd4 VARCHAR(5) NOT NULL DEFAULT '', telefone4 VARCHAR(14) NOT NULL DEFAULT '',
  nome VARCHAR(100) NOT NULL DEFAULT '',
  nascimento DATETIME NOT NULL DEFAULT '1900-01-01',
  sexo VARCHAR(1) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (cpf, disabled)
);

CREATE TABLE IF NOT EXISTS campanhas (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  nome VARCHAR(50) NOT NULL DEFAULT '',
  serverFileName CHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled)
);

-- clientecpf: only named by campanhasxclientes.ListCampanhas, which queries this table with it.
CREATE TABLE IF NOT EXISTS campanhasxusers (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  usuario INT NOT NULL DEFAULT 0,
  campanha INT NOT NULL DEFAULT 0,
  clientecpf BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (campanha), KEY (usuario)
);

CREATE TABLE IF NOT EXISTS CampanhasXAdmins (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  usuario INT NOT NULL DEFAULT 0,
  campanha INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (campanha), KEY (usuario)
);

CREATE TABLE IF NOT EXISTS campanhasxclientes (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  usuarioid INT NOT NULL DEFAULT 0,
  clientecpf BIGINT NOT NULL DEFAULT 0,
  campanha INT NOT NULL DEFAULT 0,
  atendido INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (campanha, usuarioid, atendido), KEY (clientecpf)
);

CREATE TABLE IF NOT EXISTS clientesagendamentos (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  cpf BIGINT NOT NULL DEFAULT 0,
  matricula VARCHAR(20) NOT NULL DEFAULT '',
  agendamento DATETIME NOT NULL DEFAULT '1900-01-01',
  atendido INT NOT NULL DEFAULT 0,
  empresa INT NOT NULL DEFAULT 0,
  owner INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (owner, atendido, agendamento)
);

CREATE TABLE IF NOT EXISTS extratofinanceiro (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  tiporegistro INT NOT NULL DEFAULT 0,
  empresa INT NOT NULL DEFAULT 0,
  confirmado INT NOT NULL DEFAULT 0,
  valor VARCHAR(20) NOT NULL DEFAULT '',
  datab DATE NOT NULL DEFAULT '1900-01-01',
  titulo VARCHAR(255) NOT NULL DEFAULT '',
  documento VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (empresa)
);

CREATE TABLE IF NOT EXISTS postit (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  cliente BIGINT NOT NULL DEFAULT 0,
  empresa INT NOT NULL DEFAULT 0,
  resumo VARCHAR(500) NOT NULL DEFAULT '',
  matricula BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (cliente, empresa)
);

CREATE TABLE IF NOT EXISTS produtosadicionais (
  id INT NOT NULL DEFAULT 0, version INT NOT NULL DEFAULT 0, disabled INT NOT NULL DEFAULT 0,
  updatedate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, updateuser INT NOT NULL DEFAULT 0,
  empresa INT NOT NULL DEFAULT 0,
  plano INT NOT NULL DEFAULT 0,
  PRIMARY KEY (id, version), KEY (id, disabled), KEY (empresa)
);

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

-- Non-versioned entities (DataClass, read only).

CREATE TABLE IF NOT EXISTS holerites (
  valorbruto BIGINT NOT NULL DEFAULT 0,
  valordescontos BIGINT NOT NULL DEFAULT 0,
  margem BIGINT NOT NULL DEFAULT 0,
  ano INT NOT NULL DEFAULT 0,
  mes INT NOT NULL DEFAULT 0,
  matricula VARCHAR(20) NOT NULL DEFAULT '',
  clienteCPF BIGINT NOT NULL DEFAULT 0,
  indicativo BIGINT NOT NULL DEFAULT 0,
  KEY (matricula), KEY (clienteCPF)
);

CREATE TABLE IF NOT EXISTS matriculas (
  valor VARCHAR(20) NOT NULL DEFAULT '',
  clienteCPF BIGINT NOT NULL DEFAULT 0,
  convenio INT NOT NULL DEFAULT 0,
  especie VARCHAR(50) NOT NULL DEFAULT '',
  KEY (clienteCPF), KEY (valor)
);

-- Raw-SQL tables.

-- Column order is read by position: [0] id, [1] nome, [4] valor (produza.aspx.cs, vencimentos.aspx.cs).
CREATE TABLE IF NOT EXISTS planos (
  id INT NOT NULL,
  nome VARCHAR(100) NOT NULL DEFAULT '',
  ativo INT NOT NULL DEFAULT 1,
  campanhas INT NOT NULL DEFAULT 0,
  valor INT NOT NULL DEFAULT 0,
  periodicidade INT NOT NULL DEFAULT 1,
  PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS pagamentos (
  ref VARCHAR(30) NOT NULL DEFAULT '',
  empresa INT NOT NULL DEFAULT 0,
  emissao DATETIME NOT NULL DEFAULT '1900-01-01',
  plano INT NOT NULL DEFAULT 0,
  valor INT NOT NULL DEFAULT 0,
  vencimento DATETIME NOT NULL DEFAULT '1900-01-01',
  pago INT NOT NULL DEFAULT 0,
  uri VARCHAR(512) NOT NULL DEFAULT '',
  trans VARCHAR(64) NOT NULL DEFAULT '',
  notificado INT NOT NULL DEFAULT 0,
  KEY (ref), KEY (empresa), KEY (trans)
);

-- select * reads [2] resumo, [3] data, [4] usuario.
CREATE TABLE IF NOT EXISTS acionamentosempresa (
  idempresa INT NOT NULL DEFAULT 0,
  empresa INT NOT NULL DEFAULT 0,
  resumo TEXT NOT NULL DEFAULT '',
  data DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  usuario INT NOT NULL DEFAULT 0,
  KEY (idempresa)
);

CREATE TABLE IF NOT EXISTS emails (
  email VARCHAR(250) NOT NULL DEFAULT '',
  usuario INT NOT NULL DEFAULT 0,
  body TEXT NOT NULL DEFAULT '',
  title VARCHAR(255) NOT NULL DEFAULT '',
  data DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (email, data)
);

CREATE TABLE IF NOT EXISTS acessos (
  data DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  usuario INT NOT NULL DEFAULT 0,
  cliente BIGINT NOT NULL DEFAULT 0,
  KEY (data), KEY (usuario)
);

CREATE TABLE IF NOT EXISTS acessoscampanha (
  cpf VARCHAR(11) NOT NULL DEFAULT '',
  matricula BIGINT NOT NULL DEFAULT 0,
  usuario INT NOT NULL DEFAULT 0,
  empresa INT NOT NULL DEFAULT 0,
  data DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  filtro INT NOT NULL DEFAULT 0,
  UNIQUE KEY (cpf, matricula, usuario), KEY (usuario, data)
);

-- usuario is NULL where the code passes the user object instead of its id.
CREATE TABLE IF NOT EXISTS logcampanha (
  cpf VARCHAR(11) NOT NULL DEFAULT '',
  matricula BIGINT NOT NULL DEFAULT 0,
  usuario INT NULL DEFAULT NULL,
  empresa INT NOT NULL DEFAULT 0,
  data DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  filtro INT NOT NULL DEFAULT 0,
  KEY (usuario)
);

CREATE TABLE IF NOT EXISTS enquetes (
  codigo INT NOT NULL DEFAULT 0,
  disabled INT NOT NULL DEFAULT 0,
  titulo VARCHAR(255) NOT NULL DEFAULT '',
  questao TEXT NOT NULL DEFAULT '',
  KEY (codigo)
);

CREATE TABLE IF NOT EXISTS enquetesxusuarios (
  enquete INT NOT NULL DEFAULT 0,
  usuario INT NOT NULL DEFAULT 0,
  resposta INT NOT NULL DEFAULT 0,
  KEY (usuario, enquete)
);

CREATE TABLE IF NOT EXISTS cidades (
  cidade VARCHAR(100) NOT NULL DEFAULT '',
  capital INT NOT NULL DEFAULT 0,
  disabled INT NOT NULL DEFAULT 0,
  uf CHAR(2) NOT NULL DEFAULT '',
  KEY (uf)
);

CREATE TABLE IF NOT EXISTS transacoesfinanceiras (
  `data` DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  tipocredito INT NOT NULL DEFAULT 0,
  tipotransacao INT NOT NULL DEFAULT 0,
  status INT NOT NULL DEFAULT 0,
  conta INT NOT NULL DEFAULT 0,
  valor DECIMAL(12,2) NOT NULL DEFAULT 0,
  KEY (`data`)
);

CREATE TABLE IF NOT EXISTS rubricas (
  clienteCPF BIGINT NOT NULL DEFAULT 0,
  matricula VARCHAR(20) NOT NULL DEFAULT '',
  valor VARCHAR(20) NOT NULL DEFAULT '',
  nome VARCHAR(50) NOT NULL DEFAULT '',
  KEY (clienteCPF), KEY (matricula)
);

-- Id generator: one row per entity class name (Type.Name); keyed on TableName alone.
CREATE TABLE IF NOT EXISTS SequentialRegistersTable (
  ID INT NOT NULL,
  TableName VARCHAR(50) NOT NULL,
  RequisitedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (TableName)
);

-- Reference data. Plan names and monthly values (R$) are stand-ins; ids are those assinar.aspx.cs hands out.
INSERT IGNORE INTO planos (id, nome, valor) VALUES
  (1, 'Plano 1 - 5 usuários', 99),
  (2, 'Plano 2 - 5 usuários', 149),
  (4, 'Plano 4 - 5 usuários', 129),
  (5, 'Plano 5 - 10 usuários', 199),
  (6, 'Plano 6 - 10 usuários', 249),
  (7, 'Plano 7 - 20 usuários', 349),
  (10, 'Plano 10 - 1 usuário', 49),
  (11, 'Plano 11 - 3 usuários', 79),
  (12, 'Plano 12 - 5 usuários', 119),
  (13, 'Plano 13 - 10 usuários', 189),
  (14, 'Plano 14 - 20 usuários', 299),
  (15, 'Plano 15 - 5 usuários', 159),
  (16, 'Plano 16 - 10 usuários', 229),
  (17, 'Plano 17 - 20 usuários', 379);

-- Groups as usuarioscad.aspx.cs lists them (ddlGrupo).
INSERT IGNORE INTO grupos (id, version, nome) VALUES
  (0, 1, 'USUARIOS GRATUITOS'),
  (1, 1, 'SUPER USUARIOS'),
  (2, 1, 'REVENDEDORES'),
  (3, 1, 'USUARIOS DE REVENDA'),
  (4, 1, 'ADMINISTRADORES'),
  (5, 1, 'USUARIOS'),
  (6, 1, 'USUARIOS LIMITADOS');

-- Menu entries Site1.Master.cs tests, for the two groups sign-up gives (GPOID 1 and 5).
INSERT IGNORE INTO bloqueios (id, version, nome, listar, visualizar, modificar, gpoid) VALUES
  (1, 1, 'EMPRESAS', 1, 1, 1, 1),
  (2, 1, 'USUARIOS', 1, 1, 1, 1),
  (3, 1, 'CLIENTES', 1, 1, 1, 1),
  (4, 1, 'CAMPANHAS-ATENDIMENTO', 1, 1, 1, 1),
  (5, 1, 'CAMPANHAS-FILTRO', 1, 1, 1, 1),
  (6, 1, 'EMPRESAS', 1, 1, 1, 5),
  (7, 1, 'USUARIOS', 1, 1, 1, 5),
  (8, 1, 'CLIENTES', 1, 1, 1, 5),
  (9, 1, 'CAMPANHAS-ATENDIMENTO', 1, 1, 1, 5),
  (10, 1, 'CAMPANHAS-FILTRO', 1, 1, 1, 5);

-- Empresas and Usuarios start past 2: company 2 is the vendor's root company (sign-up makes it every company's
-- master) and user 2 its operator, so no new company or user may take those ids and become its own ancestor.
INSERT IGNORE INTO SequentialRegistersTable (ID, TableName, RequisitedDate) VALUES
  (6, 'Grupos', NOW()),
  (10, 'Bloqueios', NOW()),
  (2, 'Empresas', NOW()),
  (2, 'Usuarios', NOW());
