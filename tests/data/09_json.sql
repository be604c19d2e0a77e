-- Datos de prueba de JsonTests (JSON de factura y timbrado): estaciones 900-901, clientes 900-901, producto 90.
-- La estación 900 timbra a través del sustituto del PAC (stubs/TimbradoStandIn, http://127.0.0.1:8090/); la 901 apunta
-- a un puerto donde nada escucha. La cuenta (CuentaTimbrado) es el RFC del emisor, como lo espera el sustituto.
-- Los días son números de día de ControlGas (días desde 1899-12-31): 45291 = 2024-01-01, 45412 = 2024-05-01, 45421 = 2024-05-10.
INSERT INTO Gasolineras (Codigo, RFC, Nombre, LugarExpedicion, Domicilio, RegimenFiscal, NoEstacion, CuentaTimbrado,
    UsuarioTimbrado, PasswordTimbrado, UrlTimbrado, Servidor, BaseDatos, PermisoCRE, Serie, Denominacion, RutaVolumetricos) VALUES
 (900, 'GPN900101AB1', 'Gasolinera Prueba 900', '22000', 'Blvd. Agua Caliente 900, Tijuana', '601', '900', 'GPN900101AB1',
  'GASOLINERA PRUEBA NOVECIENTOS', 'clave900', 'http://127.0.0.1:8090/', '127.0.0.1', 'SG12', 'PL/900/EXP/ES/2015', 'A',
  'Gasolinera Prueba Novecientos SA de CV', '/volumetricos/900/'),
 (901, 'GPN900101AB1', 'Gasolinera Prueba 901', '22000', 'Blvd. Agua Caliente 901, Tijuana', '601', '901', 'GPN900101AB1',
  'GASOLINERA PRUEBA NOVECIENTOS', 'clave900', 'http://127.0.0.1:8099/', '127.0.0.1', 'SG12', 'PL/901/EXP/ES/2015', 'A',
  'Gasolinera Prueba Novecientos SA de CV', '/volumetricos/901/');

INSERT INTO Clientes (cod, satuso, den, rfc, dom, domnroext, domnroint, col, ciu, est, pai, codpos, correo, mtodis) VALUES
 (900, 'G03', 'Transportes Peña & Hijos SA de CV', 'TPN010101AB2', 'Av. Reforma', '900', NULL, 'Centro', 'Tijuana', 'Baja California', 'Mexico', '22000', 'facturas@tpn.example', 5000),
 (901, 'G03', 'Cliente Sin RFC', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0);

INSERT INTO Productos (cod, codsat, uni, den) VALUES (90, '15101514', 'LTR', 'Gasolina Magna');

-- El precio anterior debe ignorarse: las consultas toman el más reciente.
INSERT INTO Precios (codgas, codprd, fch, pre, preiie, iva) VALUES
 (900, 90, 45291, 21.00, 4.20, 16), (900, 90, 45412, 22.50, 4.50, 16), (901, 90, 45412, 22.50, 4.50, 16);

INSERT INTO Despachos (codgas, nrotrn, fchtrn, hratrn, nrobom, codprd, can, mto, pre, codcli, tar, nrotur, datref, tiptrn) VALUES
 (900, 9001, 45421, 1435, 1, 90, 40, 900.00, 22.50, 900, 0, 2, '@P:04', 0),
 (900, 9002, 45421, 1440, 1, 90, 29, 652.50, 22.50, 900, 0, 2, '@P:04', 0),
 (901, 9101, 45421, 1500, 1, 90, 40, 900.00, 22.50, 900, 0, 2, NULL, 0);
