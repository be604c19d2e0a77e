-- Datos de prueba de LogisticaTests: estaciones 800-802, productos 80-82 (uno por línea según clave SAT). Zonas: 800 y
-- 801 son zona 1 / zona de consolidación 81, 802 es zona 2 / zona de consolidación 82. Los días son números de día de
-- ControlGas: 45351 = 2024-03-01 (viernes, semana ISO 9), 45352 = 2024-03-02, 45382 = 2024-04-01 (semana ISO 14).
INSERT INTO Gasolineras (Codigo, Nombre) VALUES (800, 'Logistica Norte'), (801, 'Logistica Centro'), (802, 'Logistica Sur');
INSERT INTO ZonasGasolinera (codgas, zona, zonaconso) VALUES (800, 1, 81), (801, 1, 81), (802, 2, 82);
INSERT INTO Productos (cod, codsat, uni, den) VALUES
 (80, '15101514', 'LTR', 'Magna L'), (81, '15101515', 'LTR', 'Premium L'), (82, '15101505', 'LTR', 'Diesel L');

-- La estación 800 vende 80 en los dos turnos de ambos días (1000, 500 / 800, 700), 82 sólo el 03-01; 801 vende 81,
-- 802 vende 80 y luego 82; 800 vende 250 de 80 en abril.
INSERT INTO Despachos (codgas, nrotrn, fchtrn, hratrn, nrobom, codprd, can, mto, pre, nrotur) VALUES
 (800, 1, 45351, 800, 1, 80, 600, 13200, 22, 1), (800, 2, 45351, 900, 1, 80, 400, 8800, 22, 1),
 (800, 3, 45351, 1600, 1, 80, 500, 11000, 22, 2), (800, 4, 45351, 1700, 2, 82, 300, 7200, 24, 2),
 (800, 5, 45352, 800, 1, 80, 800, 17600, 22, 1), (800, 6, 45352, 1600, 1, 80, 700, 15400, 22, 2),
 (800, 7, 45382, 800, 1, 80, 250, 5500, 22, 1),
 (801, 1, 45351, 800, 1, 81, 200, 4800, 24, 1), (801, 2, 45352, 800, 1, 81, 300, 7200, 24, 1),
 (802, 1, 45351, 800, 1, 80, 400, 8800, 22, 1), (802, 2, 45352, 800, 1, 82, 100, 2400, 24, 1);
-- Un jarreo (tiptrn 2) de 20 L de 80 en el turno 2 del 03-02: no es venta y su combustible vuelve al tanque.
INSERT INTO Despachos (codgas, nrotrn, fchtrn, hratrn, nrobom, codprd, can, mto, pre, nrotur, tiptrn) VALUES
 (800, 8, 45352, 1700, 1, 80, 20, 440, 22, 2, 2);

-- Tanques de 800 y sus lecturas de sonda de cierre de turno (la del turno 2 del 02-29 es el inventario inicial).
INSERT INTO Tanques (codgas, nro, codprd, capope, capmax, capfon, volmin) VALUES
 (800, 1, 80, 20000, 22000, 500, 1000), (800, 2, 82, 10000, 11000, 300, 1000);
INSERT INTO LecturasSonda (codgas, nrotan, fch, nrotur, vol, volcxt, agua, tmp)
SELECT 800, t, f::timestamp, tu, v, v, 0, 20 FROM (VALUES
 (1, '2024-02-29 22:00', 2, 10000), (1, '2024-03-01 14:00', 1, 9000), (1, '2024-03-01 22:00', 2, 13490),
 (1, '2024-03-02 14:00', 1, 12700), (1, '2024-03-02 22:00', 2, 12000),
 (2, '2024-02-29 22:00', 2, 1300), (2, '2024-03-01 22:00', 2, 1000)) r(t, f, tu, v);

-- 800 recibe 5000 L de 80 en el turno 2 del 03-01, facturados 5010 L a 18.50; 801 recibe 81 el 03-02.
INSERT INTO ComprasCombustible (codgas, fch, nrotur, codprd, codopr, rfc, prv, ref, folio, canrec, can, pre, iva, ieps) VALUES
 (800, '2024-03-01', 2, 80, 7, 'PTI151101TE5', 'Proveedor Uno', 'REM-800', 'F-1001', 5000, 5010, 18.50, 14829.60, 2955.90),
 (801, '2024-03-02', 1, 81, 8, 'PTI151101TE5', 'Proveedor Uno', 'REM-801', 'F-1002', 3000, 3000, 20.00, 9600.00, 1800.00);

INSERT INTO Presupuestos (codgas, codprd, anio, mes, vol) VALUES
 (800, 80, 2024, 3, 62000), (800, 82, 2024, 3, 9300), (801, 81, 2024, 3, 15500), (802, 80, 2024, 3, 31000),
 (802, 82, 2024, 3, 3100);
