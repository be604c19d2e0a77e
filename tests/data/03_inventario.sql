-- Catálogos del módulo de inventario que ningún endpoint escribe (área 03: ids 300-399).
-- Las existencias arrancan en cero; las pruebas las suben con compras en tránsito y entradas.
INSERT INTO inv_articulo VALUES
    (301, 'CAM-01', 'Camisa 301', 180.00, 190.00), (302, 'PAN-01', 'Pantalón 302', 250.00, 260.00),
    (303, 'GOR-01', 'Gorra 303', 60.00, 65.00), (304, 'CHA-01', 'Chamarra 304', 520.00, 540.00),
    (305, 'BOT-01', 'Botas 305', 700.00, 720.00), (306, 'CHA-02', 'Chaleco 306', 150.00, 155.00);
INSERT INTO inv_area VALUES (301, 'Operación 301', 'Activo');
INSERT INTO inv_departamento VALUES (301, 'Despacho 301');
INSERT INTO inv_puesto VALUES (301, 'Despachador 301'), (302, 'Jefe de estación 302');
INSERT INTO inv_empresa VALUES (301, 'Combustibles 301 SA de CV');
INSERT INTO inv_estaciones VALUES (301, 'Estación 301 Centro'), (302, 'Estación 302 Norte');
INSERT INTO inv_centrocostos VALUES (301, 'Centro de costos 301');
INSERT INTO inv_almacen VALUES (301, 'Almacén 301 Central'), (302, 'Almacén 302 Norte');
INSERT INTO inv_proveedor VALUES (301, 'PRV-301', 'Uniformes 301 SA', 'UNI010101AAA', 'Activo');
INSERT INTO inv_inventario (articuloid, almacenid, inventariomaximo, inventariominimo)
SELECT articuloid, 301, 50, 10 FROM inv_articulo WHERE articuloid BETWEEN 301 AND 306;
