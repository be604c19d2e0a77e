-- Estaciones que se le pueden asignar a un usuario (SeguridadTests).
INSERT INTO Gasolineras (Codigo, Nombre) VALUES (401, 'Estacion Seguridad 401'), (402, 'Estacion Seguridad 402');
