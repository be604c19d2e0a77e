-- Datos de prueba de ClienteDespachoTests (estaciones 101-102 de tests/data/01_gasolineras.sql): productos 11-13,
-- clientes 101-102, despachos 10001-10201, tanques, depósitos, facturas de clientes y reportes volumétricos.
-- Los días son números de día de ControlGas (días desde 1899-12-31): 45351 = 2024-03-01, 45364 = 2024-03-14,
-- 45365 = 2024-03-15, 45366 = 2024-03-16, 45367 = 2024-03-17.
INSERT INTO Productos (cod, codsat, uni, den) VALUES
 (11, '15101514', 'LTR', 'Magna'), (12, '15101515', 'LTR', 'Premium'), (13, '15101505', 'LTR', 'Diésel');

INSERT INTO Clientes (cod, satuso, den, rfc, dom, domnroext, domnroint, col, ciu, est, pai, codpos, correo, mtodis, codext) VALUES
 (101, 'G03', 'Transportes Centro SA de CV', 'TCE010101AB1', 'Calle Segunda', '101', 'B', 'Zona Centro', 'Tijuana',
  'Baja California', 'México', '22000', 'pagos@tce.example', 4500.00, 5101),
 (102, 'G03', 'Fletes Playas', 'FPL010101AB2', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, -250.00, 5102);
INSERT INTO ClientesVehiculos (codcli, tar, plc, nroeco, nropat, rut, acumes) VALUES
 (101, 10101, 'NISSAN NP300 BLANCA', 'ECO-7', 'ABC-123-D', 'Ruta Norte', 1520.40);

-- El precio anterior de Magna debe ignorarse: las consultas de despachos toman el más reciente.
INSERT INTO Precios (codgas, codprd, fch, pre, preiie, iva) VALUES
 (101, 11, 45351, 21.90, 5.00, 16), (101, 11, 45364, 22.15, 5.15, 16), (101, 12, 45351, 24.50, 4.30, 16);

INSERT INTO bombas (codgas, nro, codisl) VALUES (101, 1, 1), (101, 1, 1), (101, 2, 1), (101, 3, 2), (102, 1, 1);

-- Bomba 1 de la 101: 10007 (1.00) está debajo del importe mínimo y 10001 es el sexto más reciente. Bomba 2: 10008 y
-- 10012 son jarreos (tiptrn 2), 10010 es consumo propio (tiptrn 3), 10009 pasa de 150 litros.
INSERT INTO Despachos (codgas, nrotrn, fchtrn, hratrn, nrobom, codprd, can, mto, pre, codcli, tar, nrotur, datref, tiptrn) VALUES
 (101, 10001, 45365,  730, 1, 11,   5.0000,  110.75, 22.15,   0,     0, 1, NULL,    0),
 (101, 10002, 45365,  815, 1, 11,  45.1467, 1000.00, 22.15, 101, 10101, 1, '@P:99', 0),
 (101, 10003, 45365,  930, 1, 11,   4.5598,  101.00, 22.15,   0,     0, 1, '@P:04', 0),
 (101, 10004, 45365, 1045, 1, 11,  20.0000,  443.00, 22.15,   0,     0, 1, NULL,    0),
 (101, 10005, 45365, 1200, 1, 11, 100.0000, 2215.00, 22.15,   0,     0, 1, NULL,    0),
 (101, 10006, 45365, 1405, 1, 11,  10.0000,  221.50, 22.15,   0,     0, 1, '@P:28', 0),
 (101, 10007, 45365, 1410, 1, 11,   0.0451,    1.00, 22.15,   0,     0, 1, NULL,    0),
 (101, 10008, 45365,  700, 2, 11,  20.0000,  443.00, 22.15,   0,     0, 1, NULL,    2),
 (101, 10009, 45365, 1500, 2, 11, 200.0000, 4430.00, 22.15,   0,     0, 2, NULL,    0),
 (101, 10010, 45365, 1600, 2, 11,  30.0000,  664.50, 22.15,   0,     0, 2, NULL,    3),
 (101, 10011, 45365, 1700, 2, 12,  40.0000,  980.00, 24.50,   0,     0, 2, NULL,    0),
 (101, 10012, 45367,  900, 2, 11,  20.0000,  443.00, 22.15,   0,     0, 1, NULL,    2),
 (102, 10201, 45366, 1840, 1, 13,  50.0000, 1200.00, 24.00, 101, 10101, 2, '@P:99', 0);

INSERT INTO FacturasClientes (serie, folio, codcli, fecha, vencimiento, total, saldo) VALUES
 (101, 1001, 101, current_date - 35, current_date - 5, 1500.00, 1500.00),
 (101, 1002, 101, current_date - 27, current_date + 3, 900.00, 800.00),
 (101, 1003, 101, current_date - 60, current_date - 30, 700.00, 0),
 (101, 1004, 101, current_date, current_date + 30, 300.00, 300.00);

-- El tanque 3 todavía no tiene lectura de sonda.
INSERT INTO Tanques (codgas, nro, codprd, capope, capmax, capfon, volmin) VALUES
 (101, 1, 11, 38000, 40000, 1000, 2000), (101, 2, 12, 19000, 20000, 500, 1000), (101, 3, 13, 28500, 30000, 800, 1500);
INSERT INTO LecturasSonda (codgas, nrotan, fch, vol, volcxt, agua, tmp) VALUES
 (101, 1, '2024-03-15 06:00', 20000.00, 19850.00, 12.00, 21.50),
 (101, 1, '2024-03-15 18:00', 15276.00, 15160.40, 10.50, 23.10),
 (101, 2, '2024-03-15 18:00', 9500.00, 9430.00, 0, 22.80);

INSERT INTO Depositos (Gasolinera, Fecha, Turno, Dolares, MN, Morralla, Cheques) VALUES
 (101, '2024-03-14', 3, 0, 999.00, 0, 0),
 (101, '2024-03-15', 1, 100.00, 5000.00, 150.50, 0),
 (101, '2024-03-15', 1, 0, 1000.00, 0, 0),
 (101, '2024-03-15', 2, 0, 3000.00, 0, 2500.00),
 (101, '2024-03-16', 1, 0, 800.00, 0, 0);

-- Reporte volumétrico de la 101 del 2024-03-15; quedan pendientes el 2024-03-17 de la 101 y el 2024-03-16 de la 102.
INSERT INTO Volumetricos (Gasolinera, Fecha, CodProducto, Volumen) VALUES
 (101, '2024-03-15', 11, 384.000), (101, '2024-03-15', 12, 40.000);
