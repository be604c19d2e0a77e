-- Datos de prueba de GasolineraTests (estaciones 101-102): islas, despachadores, centros de costos y tipos de cambio.
INSERT INTO Gasolineras (Codigo, RFC, Nombre, LugarExpedicion, Domicilio, RegimenFiscal, NoEstacion, CuentaTimbrado,
    UsuarioTimbrado, PasswordTimbrado, UrlTimbrado, Servidor, BaseDatos, PermisoCRE, Serie, Denominacion, RutaVolumetricos) VALUES
 (101, 'GCE010101AA1', 'Gasolinera Centro', '22000', 'Av. Revolución 101, Tijuana', '601', 'E101', 'GCE010101AA1',
  'timbre101', 'clave101', 'http://127.0.0.1:8090/', '127.0.0.1', 'SG12', 'PL/101/EXP/ES/2015', 'C',
  'Gasolinera Centro SA de CV', '/volumetricos/101/'),
 (102, 'GPL010101AA2', 'Gasolinera Playas', '22500', 'Paseo Ensenada 102, Tijuana', '601', 'E102', 'GPL010101AA2',
  'timbre102', 'clave102', 'http://127.0.0.1:8090/', '127.0.0.1', 'SG12', 'PL/102/EXP/ES/2016', 'P',
  'Gasolinera Playas SA de CV', '/volumetricos/102/');

INSERT INTO Islas (Gasolinera, Codigo, Descripcion) VALUES (101, 1, 'Isla 1'), (101, 2, 'Isla 2'), (102, 1, 'Isla única');

INSERT INTO Responsables (Codigo, Gasolinera, Nombre, Puesto) VALUES
 (1011, 101, 'Pedro Sánchez', 'Despachador'), (1012, 101, 'Ana López', 'Despachador'), (1021, 102, 'Luis Mora', 'Jefe de isla');

-- El centro de costos de la estación 102 está inactivo.
INSERT INTO CentroCostos (CentroCostosId, CentroCostosCodigo, CentroCostosDescripcion, CentroCostosEstatus, Gasolinera) VALUES
 (101, 'CC-101', 'Gasolinera Centro', 'A', 101), (102, 'CC-102', 'Gasolinera Playas', 'I', 102);

-- El tipo vigente es el más reciente que no pase de hoy (17.25); 17.00 aplica a los depósitos de marzo de 2024.
INSERT INTO TiposCambio (Gasolinera, Fecha, TC) VALUES
 (101, '2024-03-01', 17.00), (101, current_date - 1, 17.25), (101, current_date + 30, 18.00);
