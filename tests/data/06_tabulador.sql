-- Datos de prueba de TabuladorTests: estación 601 con islas 1 (bombas 1, 2) y 2 (bomba 3), productos 601-602, cliente 6001.
-- Los días son números de día de ControlGas (días desde 1899-12-31): 45442 = 2024-05-31, 45443 = 2024-06-01.
INSERT INTO Gasolineras (Codigo, Nombre) VALUES (601, 'Tabulador Centro');
INSERT INTO Islas (Gasolinera, Codigo, Descripcion) VALUES (601, 1, 'Isla 1 T'), (601, 2, 'Isla 2 T');
INSERT INTO Productos (cod, codsat, uni, den) VALUES (601, '15101514', 'LTR', 'Magna T'), (602, '15101515', 'LTR', 'Premium T');
INSERT INTO Clientes (cod, den) VALUES (6001, 'Transportes Seis');
INSERT INTO bombas (codgas, nro, codisl) VALUES (601, 1, 1), (601, 2, 1), (601, 3, 2);
-- datref: NULL efectivo, '@P:04' tarjeta de crédito, '@P:28' tarjeta de débito.
INSERT INTO Despachos (codgas, nrotrn, fchtrn, hratrn, nrobom, codprd, can, mto, pre, codcli, tar, nrotur, datref) VALUES
 (601, 60001, 45442,  900, 1, 601, 10, 230.00, 23.00,    0, 0, 1, NULL),
 (601, 60002, 45443,  905, 1, 601, 20, 460.00, 23.00,    0, 0, 1, NULL),
 (601, 60003, 45443,  910, 2, 602, 10, 250.00, 25.00, 6001, 0, 1, '@P:04'),
 (601, 60004, 45443,  915, 3, 601, 30, 690.00, 23.00,    0, 0, 1, '@P:28'),
 (601, 60005, 45443, 1500, 1, 601,  5, 115.00, 23.00,    0, 0, 2, NULL);
