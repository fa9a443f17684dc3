-- Stand-in for the STD's (document-tracking system) Oracle database: its tables as the SGCPD reads them, with sample rows.
create table area (idarea int primary key, descripcion varchar(100) not null);
create table proceso (idproceso int primary key, descripcion varchar(100) not null);
create table usuario (idusuario int primary key, descripcion varchar(100) not null, idproceso int not null);
create table estado (idestado int primary key, descripcion varchar(50) not null);
create table prioridad (idprioridad int primary key, descripcion varchar(50) not null);
create table tipoempresa (idtipo int primary key, descripcion varchar(50) not null);
create table empresa (idempresa int primary key, idtipo int not null, codigo varchar(20) not null, descripcion varchar(200) not null, estado char(1) not null);
create table documento (idtramite int primary key, idarea int, idusuario int, idproceso int, numeroregistro varchar(20),
    documentointerno varchar(50), documentoexterno varchar(50), idprioridad int, idempresa int, asunto varchar(500),
    codigobarras varchar(30), fechaingreso date, idestado int);
create table descarga (iddescarga int primary key, idtramite int not null, nombrearchivo varchar(200) not null, ruta varchar(300) not null);

insert into area values (1, 'Mesa de Partes'), (2, 'Asesoria Legal'), (3, 'Tesoreria');
insert into proceso values (1, 'Correspondencia'), (2, 'Cobranza');
insert into usuario values (1, 'ROSA DIAZ', 1), (2, 'PEDRO LUNA', 1), (3, 'ANA VEGA', 2);
insert into estado values (1, 'Pendiente'), (2, 'Atendido'), (3, 'Archivado');
insert into prioridad values (1, 'Normal'), (2, 'Urgente');
insert into tipoempresa values (1, 'Empresa'), (2, 'Institucion'), (3, 'Persona Natural'), (4, 'Otros');
insert into empresa values
    (1, 1, '20100000001', 'PESQUERA DEL SUR SA', 'A'), (2, 1, '20100000002', 'AGRICOLA NORTE SAC', 'A'),
    (3, 2, '20500000001', 'MUNICIPALIDAD DE LIMA', 'A'), (4, 3, '40000001', 'GOMEZ PAREDES JORGE', 'I'),
    (5, 4, '20900000001', 'CONSULTORES UNIDOS', 'A');
insert into documento
select 5000 + n, 1 + n % 3, 1 + n % 3, case when n % 3 = 2 then 2 else 1 end, lpad(n::text, 6, '0'),
    'INT-' || n, 'EXT-' || n, 1 + n % 2, 1 + n % 5,
    case n % 4 when 0 then 'SOLICITUD DE INFORMACION ' when 1 then 'PAGO DE DEUDA ' when 2 then 'RECLAMO ' else 'CARTA NOTARIAL ' end || n,
    'CB' || lpad(n::text, 8, '0'), date '2024-01-01' + n * 7, 1 + n % 3
from generate_series(1, 30) n;
insert into descarga values (1, 5001, 'solicitud.pdf', 'descargas/5001/solicitud.pdf'), (2, 5001, 'anexo.pdf', 'descargas/5001/anexo.pdf'),
    (3, 5002, 'voucher.pdf', 'descargas/5002/voucher.pdf');
