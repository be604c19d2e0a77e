-- Stations a user can be assigned (SeguridadTests).
INSERT INTO Gasolineras (Codigo, Nombre) VALUES (401, 'Estacion Seguridad 401'), (402, 'Estacion Seguridad 402');
