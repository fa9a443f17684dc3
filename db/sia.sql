-- SGCPD: the application's tables and reference data (database sia).
create table gerencia (idgerencia int primary key, descripcion varchar(100) not null);
create table areas (idarea int primary key, descripcion varchar(100) not null, idgerencia int not null);
create table maearchivo (idarchivo int primary key, descripcion varchar(100) not null, idgerencia int not null);
create table usuarios (idusuario int primary key, usuario varchar(30) not null unique, nombre varchar(100) not null,
    email varchar(100) not null, rol varchar(20) not null, idarea int not null, idarchivo int not null default 0);
create table parametros (tipo varchar(30) not null, valor varchar(10) not null, descripcion varchar(100) not null);
create table tipodocumento (idtipodocumento int primary key, descripcion varchar(100) not null, idgerencia int not null);
create table tipoproceso (idtipoproceso int primary key, descripcion varchar(100) not null);
create table documentosarchivo (iddocumento int primary key, idarchivo int, idgerencia int, idempresa int, idtramite int,
    descripcion varchar(500), numero varchar(50), estado int, idtipodocumento int, idtipoproceso int, anho varchar(4),
    iddocumentotemp varchar(36), codigodocumento varchar(50), fecha timestamp, idcartera int, ubicacionfisica varchar(100));
create table documentoadjunto_temp (iddocumento_temp varchar(36), ruta varchar(500), nombrearchivo varchar(200),
    nombreinterno varchar(100), iddocumentoadjunto int, iddocumento int);
create table solicitud (idsolicitud serial primary key, idusuario int not null, usuario varchar(30), idtramite int,
    descripcion varchar(500), fecha timestamp, estado int not null, archivoadjunto varchar(36), idarchivo int, idgerencia int,
    codigodocumento varchar(50), ubicacionfisica varchar(100), numero varchar(50), motivorechazo varchar(1000));
create table prestamo (idprestamo serial primary key, iddocumento int not null, idsolicitud int, idusuario int not null,
    fecha timestamp, estado int not null, observaciones varchar(1000));
create table asignacion (idasignacion serial primary key, idprestamo int not null, idusuario int not null,
    idusuarioorigen int not null, estado varchar(1) not null, fecha timestamp, comentario varchar(1000));

insert into gerencia values (1, 'Gerencia General'), (2, 'Gerencia de Administracion'), (7, 'Gerencia de Liquidaciones y Cobranzas');
insert into areas values (1, 'Archivo Central', 1), (2, 'Logistica', 2), (3, 'Contabilidad', 2), (4, 'Cobranzas', 7);
insert into maearchivo values (1, 'Archivo Central', 1), (2, 'Archivo de Administracion', 2), (3, 'Archivo GLC', 7);
insert into usuarios values
    (1, 'jperez', 'Juan Perez', 'jperez@sgcpd.local', 'solicitante', 2, 0),
    (2, 'lrojas', 'Luisa Rojas', 'lrojas@sgcpd.local', 'solicitante', 3, 0),
    (3, 'mgarcia', 'Maria Garcia', 'mgarcia@sgcpd.local', 'archivo', 1, 1),
    (4, 'admin', 'Administrador', 'admin@sgcpd.local', 'administrador', 1, 1),
    (5, 'cquispe', 'Carlos Quispe', 'cquispe@sgcpd.local', 'solicitante', 4, 0);
insert into parametros values
    ('EstadoDevolucion', '1', 'Registrado'), ('EstadoDevolucion', '2', 'Reasignado'), ('EstadoDevolucion', '3', 'Aceptado'),
    ('EstadoDevolucion', '4', 'Cerrado'), ('EstadoDevolucion', '5', 'Devuelto'),
    ('EstadoArchivo', '1', 'Disponible'), ('EstadoArchivo', '2', 'Prestado'),
    ('ESTADO', '1', 'Disponible'), ('ESTADO', '2', 'Prestado'),
    ('Cartera', '1', 'Cartera Pesquera'), ('Cartera', '2', 'Cartera Agraria');
insert into tipodocumento values (1, 'OFICIO', -1), (2, 'CONTRATO', -1), (3, 'EXPEDIENTES GLC', 7);
insert into tipoproceso values (1, 'Administrativo'), (2, 'Judicial');
insert into documentosarchivo values
    (1, 1, 1, 1, 0, 'Contrato de alquiler de local', '001-2024', 1, 2, 1, '2024', '11111111-1111-1111-1111-111111111111', 'DOC-0001', '2024-03-01', 0, 'Estante A-1'),
    (2, 2, 2, 2, 0, 'Oficio de compras', '015-2024', 1, 1, 1, '2024', '22222222-2222-2222-2222-222222222222', 'DOC-0002', '2024-05-10', 0, 'Estante B-2'),
    (3, 3, 7, 4, 1001, 'ALVAREZ TORRES PEDRO - deuda agraria', '101-2023', 1, 3, 2, '2023', '33333333-3333-3333-3333-333333333333', 'GLC-0001', '2023-07-15', 2, 'Caja 10'),
    (4, 3, 7, 4, 1002, 'BENITES RUIZ ANA - deuda pesquera', '102-2023', 1, 3, 2, '2023', '44444444-4444-4444-4444-444444444444', 'GLC-0002', '2023-08-20', 1, 'Caja 11'),
    (5, 3, 7, 4, 1003, 'BRAVO SOTO LUIS - deuda agraria', '103-2023', 1, 3, 2, '2023', '55555555-5555-5555-5555-555555555555', 'GLC-0003', '2023-09-05', 2, 'Caja 12');
