-- Datos de prueba de VentasTests: estaciones 701-702, productos 71-73, clientes 7001-7002.
-- Los días son números de día de ControlGas (días desde 1899-12-31): 45473 = 2024-07-01, 45474 = 2024-07-02, 45475 = 2024-07-03.
INSERT INTO Gasolineras (Codigo, Nombre) VALUES (701, 'Ventas Norte'), (702, 'Ventas Sur');
INSERT INTO Islas (Gasolinera, Codigo, Descripcion) VALUES (701, 1, 'Isla N1'), (701, 2, 'Isla N2'), (702, 1, 'Isla S1');
INSERT INTO Responsables (Codigo, Gasolinera, Nombre) VALUES (7001, 701, 'Juan Pérez'), (7002, 702, 'Luis Soto');
INSERT INTO Productos (cod, codsat, uni, den) VALUES
 (71, '15101514', 'LTR', 'Magna V'), (72, '15101505', 'LTR', 'Diesel V'), (73, '15121501', 'PZA', 'Aceite V');
INSERT INTO Clientes (cod, den, rfc) VALUES (7001, 'Transportes Siete', 'TSI010101AA1'), (7002, 'Vales Siete', 'VSI010101AA2');
INSERT INTO ClientesVehiculos (codcli, tar, nroeco) VALUES (7001, 70011, 'ECO-71');
INSERT INTO bombas (codgas, nro, codisl) VALUES (701, 1, 1), (701, 2, 2), (702, 1, 1);

-- datref -> valor de 06_tabulador.sql: NULL/@P:01 efectivo pesos (6), @P:04 tarjeta de crédito (1), @P:28 tarjeta de débito (2),
-- @P:08 vales (3), @P:99 crédito de cliente (4). tiptrn: NULL/1 venta, 4 venta capturada a mano, 2 jarreo (no es venta).
INSERT INTO Despachos (codgas, nrotrn, fchtrn, hratrn, nrobom, codprd, can, mto, pre, codcli, tar, nrotur, datref, tiptrn) VALUES
 (701, 70001, 45473,  805, 1, 71,  40,  900.00,  22.50,    0,     0, 1, NULL,    1),
 (701, 70002, 45473,  910, 2, 71,  20,  450.00,  22.50,    0,     0, 1, '@P:04', 1),
 (701, 70003, 45473, 1530, 1, 72, 120, 2880.00,  24.00, 7001, 70011, 2, '@P:99', 4),
 (701, 70004, 45473, 1600, 2, 71,  10,  225.00,  22.50, 7002,     0, 2, '@P:08', 1),
 (701, 70005, 45473, 1610, 2, 73,   2,  300.00, 150.00,    0,     0, 2, '@P:01', 1),
 (701, 70006, 45474,  800, 1, 71,  30,  690.00,  23.00,    0,     0, 1, NULL,    NULL),
 (701, 70007, 45474,  900, 2, 72,  50, 1200.00,  24.00, 7001, 70011, 1, '@P:28', 1),
 (702, 70008, 45473, 1000, 1, 71, 101, 2272.50,  22.50,    0,     0, 1, '@P:28', 1),
 (701, 70009, 45475,  800, 1, 71, 200, 4600.00,  23.00,    0,     0, 1, NULL,    1),
 (701, 70010, 45473,  700, 1, 71, 120, 2700.00,  22.50,    0,     0, 1, NULL,    2);

-- Corte de turno de Magna en la 701: 2024-07-01 72 L / 1620.00 (despachos 70 L / 1575.00), 2024-07-02 igual a lo despachado.
INSERT INTO Cortes (codgas, fch, nrotur, codprd, can, mto) VALUES
 (701, '2024-07-01', 1, 71, 60, 1350.00), (701, '2024-07-01', 2, 71, 12, 270.00), (701, '2024-07-02', 1, 71, 30, 690.00);

INSERT INTO ConceptosGasto (cod, den) VALUES (701, 'Limpieza V');
INSERT INTO Gastos (codgas, fch, nrotur, codisl, codcg, mto, obs, codres) VALUES
 (701, '2024-07-02', 1, 2, 701, 150.00, 'Jabón', 7001), (701, '2024-07-03', 1, 1, 701, 80.00, NULL, 7001),
 (702, '2024-07-01', 1, 1, 701, 99.00, NULL, 7002);

-- Despacho 70003 facturado en la 7-7001 (2880.00, 1000.00 pagados).
INSERT INTO FacturasClientes (serie, folio, codcli, fecha, vencimiento, total, saldo, codgas, satuid) VALUES
 (7, 7001, 7001, '2024-07-01', '2024-07-31', 2880.00, 1880.00, 701, '7A1B2C3D-0000-4000-8000-000000007001');
INSERT INTO FacturasDespachos (codgas, nrotrn, serie, folio) VALUES (701, 70003, 7, 7001);
