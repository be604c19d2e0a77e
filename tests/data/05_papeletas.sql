-- Papeletas y lecturas (PapeletaTests): estación 500 con sus cuentas bancarias, tipo de cambio, el efectivo contado en
-- el turno 1 del 2024-03-05 (MXN 1000.00 + 250.50, USD 120.00) y las lecturas electrónicas de la bomba 1, producto 500.
INSERT INTO Gasolineras (Codigo, Nombre, Domicilio) VALUES (500, 'Estacion Papeletas 500', 'Av. Revolucion 500, Tijuana');
INSERT INTO Islas VALUES (500, 1, 'Isla 500-1');
INSERT INTO Productos VALUES (500, '15101514', 'LTR', 'Magna 500');
INSERT INTO TiposCambio VALUES (500, '2024-01-01', 17.2500);
INSERT INTO CuentasBancarias VALUES (500, 1, 'Banco del Norte', '0123456789', 'Calle Banco 1, Tijuana'),
                                    (500, 2, 'Banco del Norte', '9876543210', 'Calle Banco 1, Tijuana');
INSERT INTO ValoresTurno VALUES (500, '2024-03-05', 1, 6, 1, 3, 1000.00), (500, '2024-03-05', 1, 7, 1, 1, 250.50),
                                (500, '2024-03-05', 1, 5, 2, 1, 120.00);
INSERT INTO Lecturas (CodigoEstacion, Fecha, Turno, CodIsla, Bomba, CodProducto, LecturaInicialElectronica,
                      LecturaFinalElectronica, ImporteLecturaElectronica)
VALUES (500, '2024-03-05', 1, 1, 1, 500, 1000.000, 1150.500, 3450.75);
