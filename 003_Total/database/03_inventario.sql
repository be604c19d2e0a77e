-- Inventario de uniformes (base TG): catálogos, empleados, solicitudes, movimientos, existencias,
-- compras en tránsito y entradas, cambios de uniforme, devoluciones y reportes (InventarioRepository).
-- Estaciones y empresas de este módulo son catálogos propios (inv_estaciones, inv_empresa).
-- Ejercicio/Periodo = año/mes. Fechas de cambio: un año después de la entrega autorizada (medio cambio: seis meses).

-- ===================== Catálogos =====================
CREATE TABLE inv_estadosolicitud (
    estadosolicitudid integer PRIMARY KEY,
    estadosolicituddescripcion varchar(50) NOT NULL
);
-- Ids que el código fija: 1 línea autorizada, 4 devolución, 6 solicitud de cambio, 7 línea eliminada,
-- 9 cancelado, 10 devuelto. Los demás: 2 pendiente, 3 preautorizada (con movimiento), 5 recibido (tránsito).
INSERT INTO inv_estadosolicitud VALUES
    (1, 'Autorizada'), (2, 'Pendiente'), (3, 'Preautorizada'), (4, 'Devolución'), (5, 'Recibida'),
    (6, 'Cambio'), (7, 'Eliminada'), (9, 'Cancelada'), (10, 'Devuelta');

CREATE TABLE inv_tipomovimiento (
    tipomovimientoid integer PRIMARY KEY,
    tipomovimientodescripcion varchar(50) NOT NULL,
    tipomovimientonaturaleza varchar(20) NOT NULL,
    tipomovimientoestatus varchar(20) NOT NULL
);
-- Ids que el código fija: 5 tránsito, 6 entrada, 9 cancelación de tránsito.
INSERT INTO inv_tipomovimiento VALUES
    (1, 'Entrega', 'Salida', 'Activo'), (2, 'Cambio', 'Salida', 'Activo'),
    (3, 'Cambio anticipado', 'Salida', 'Activo'), (4, 'Devolución', 'Entrada', 'Activo'),
    (5, 'Tránsito', 'Entrada', 'Activo'), (6, 'Entrada a almacén', 'Entrada', 'Activo'),
    (9, 'Cancelación de tránsito', 'Salida', 'Activo');

CREATE TABLE inv_articulo (
    articuloid integer PRIMARY KEY,
    articuloclave varchar(20) NOT NULL,
    articulodescripcion varchar(100) NOT NULL,
    articulocostoprom numeric(12,2),
    articulocostoult numeric(12,2)
);
CREATE TABLE inv_area (areaid integer PRIMARY KEY, areadescripcion varchar(100) NOT NULL, areaestatus varchar(20));
CREATE TABLE inv_departamento (departamentoid integer PRIMARY KEY, departamentodescripcion varchar(100) NOT NULL);
CREATE TABLE inv_puesto (puestoid integer PRIMARY KEY, puestodescripcion varchar(100) NOT NULL);
CREATE TABLE inv_empresa (empresaid integer PRIMARY KEY, empresanombre varchar(150) NOT NULL);
-- estacionesid es el código de gasolinera (cod_gas) con que filtran los reportes.
CREATE TABLE inv_estaciones (estacionesid integer PRIMARY KEY, estacionesnombre varchar(150) NOT NULL);
CREATE TABLE inv_centrocostos (centrocostosid integer PRIMARY KEY, centrocostosdescripcion varchar(100) NOT NULL);
CREATE TABLE inv_almacen (almacenid integer PRIMARY KEY, almacendescripcion varchar(100) NOT NULL);
CREATE TABLE inv_proveedor (
    proveedorid integer PRIMARY KEY,
    proveedorclave varchar(20) NOT NULL,
    proveedornombre varchar(150) NOT NULL,
    proveedorrfc varchar(20),
    proveedorestatus varchar(20)
);

CREATE TABLE inv_empleado (
    empleadoid integer PRIMARY KEY,
    empleadonombre varchar(100) NOT NULL,
    empleadopaterno varchar(100),
    empleadomaterno varchar(100),
    empleadorfc varchar(20),
    empleadofechaingreso timestamp,
    departamentoid integer REFERENCES inv_departamento,
    areaid integer REFERENCES inv_area,
    puestoid integer REFERENCES inv_puesto,
    empresaid integer REFERENCES inv_empresa,
    estacionesid integer REFERENCES inv_estaciones,
    empleadoestatus boolean NOT NULL
);

-- ===================== Existencias =====================
CREATE TABLE inv_inventario (
    inventarioid serial PRIMARY KEY,
    articuloid integer NOT NULL REFERENCES inv_articulo,
    almacenid integer NOT NULL REFERENCES inv_almacen,
    inventariomaximo integer NOT NULL DEFAULT 0,
    inventariominimo integer NOT NULL DEFAULT 0,
    inventarioexistencia integer NOT NULL DEFAULT 0,
    UNIQUE (articuloid, almacenid)
);

CREATE TABLE inv_inventariodetalletransito (
    inventariodetalletransitoid serial PRIMARY KEY,
    inventarioid integer NOT NULL REFERENCES inv_inventario,
    articuloid integer NOT NULL REFERENCES inv_articulo,
    tipomovimientoid integer NOT NULL REFERENCES inv_tipomovimiento,
    inventariodetalletransitofecha timestamp NOT NULL,
    inventariodetalletransitocantidad integer NOT NULL,
    estadosolicitudid integer NOT NULL REFERENCES inv_estadosolicitud
);

CREATE TABLE inv_inventariodetalleentrada (
    inventariodetalleentradaid serial PRIMARY KEY,
    inventariodetalletransitoid integer NOT NULL REFERENCES inv_inventariodetalletransito,
    inventarioid integer NOT NULL REFERENCES inv_inventario,
    articuloid integer NOT NULL REFERENCES inv_articulo,
    tipomovimientoid integer NOT NULL REFERENCES inv_tipomovimiento,
    inventariodetalleentradafecha timestamp NOT NULL,
    inventariodetalleentradacantidad integer NOT NULL,
    almacenid integer NOT NULL REFERENCES inv_almacen,
    proveedorid integer REFERENCES inv_proveedor,
    noorden varchar(50),
    nofactura varchar(50)
);

-- ===================== Solicitudes y movimientos =====================
CREATE TABLE inv_solicitud (
    solicitudid serial PRIMARY KEY,
    solicitudfecha timestamp NOT NULL,
    empleadoid integer NOT NULL REFERENCES inv_empleado,
    estadosolicitudid integer NOT NULL REFERENCES inv_estadosolicitud,
    solicitudobservaciones text,
    solicitudcambio integer REFERENCES inv_solicitud -- solicitud original que reemplaza un cambio
);

CREATE TABLE inv_solicituddetalle (
    solicituddetalleid serial PRIMARY KEY,
    solicitudid integer NOT NULL REFERENCES inv_solicitud,
    articuloid integer NOT NULL REFERENCES inv_articulo,
    solicituddetallearticulodescr varchar(150),
    solicituddetallearticulocantidad integer NOT NULL,
    tipomovimientoid integer NOT NULL REFERENCES inv_tipomovimiento,
    solicituddetallearticulotipodescr varchar(100),
    solicituddetallefecha timestamp NOT NULL,
    solicituddetalleobservaciones text,
    estadosolicitudid integer NOT NULL REFERENCES inv_estadosolicitud
);

CREATE TABLE inv_movimiento (
    movimientoid serial PRIMARY KEY,
    movimientofecha timestamp NOT NULL,
    solicitudid integer NOT NULL REFERENCES inv_solicitud,
    empleadoid integer NOT NULL REFERENCES inv_empleado,
    estadosolicitudid integer NOT NULL REFERENCES inv_estadosolicitud,
    movimientoobservaciones text,
    movimientofechaautorizada timestamp,
    movimientofechacambio timestamp,
    movimientofechamdiacambio timestamp
);

CREATE TABLE inv_movimientodetalle (
    movimientodetalleid serial PRIMARY KEY,
    movimientoid integer NOT NULL REFERENCES inv_movimiento,
    solicitudid integer NOT NULL REFERENCES inv_solicitud,
    articuloid integer NOT NULL REFERENCES inv_articulo,
    movimientodetallearticulodescr varchar(150),
    movimientodetallearticulocantidad integer NOT NULL,
    tipomovimientoid integer NOT NULL REFERENCES inv_tipomovimiento,
    movimientodetallearticulotipodescr varchar(100),
    movimientodetallefecha timestamp NOT NULL,
    movimientodetalleobservaciones text,
    estadosolicitudid integer NOT NULL REFERENCES inv_estadosolicitud,
    movimientodetallefechabaja timestamp -- devolución o cancelación de una línea entregada
);

CREATE TABLE inv_empleadouniformesdetalle (
    empleadouniformesdetalleid serial PRIMARY KEY,
    empleadoid integer NOT NULL REFERENCES inv_empleado,
    empresaid integer REFERENCES inv_empresa,
    centrocostosid integer REFERENCES inv_centrocostos,
    areaid integer REFERENCES inv_area,
    articuloid integer NOT NULL REFERENCES inv_articulo,
    empleadouniformesdetallecantidad integer NOT NULL,
    empleadouniformesdetallefecha timestamp NOT NULL,
    empleadouniformesdetallearticulodescr varchar(150),
    tipomovimientoid integer REFERENCES inv_tipomovimiento,
    empleadouniformesdetallearticulotipodescr varchar(100),
    estadosolicitudid integer NOT NULL REFERENCES inv_estadosolicitud
);

-- Suma (cantidad > 0, al primer almacén del artículo) o descuenta (cantidad < 0, de sus almacenes en orden)
-- existencia de un artículo; rechaza dejarla negativa.
CREATE FUNCTION inv_ajustar_existencia(p_articuloid integer, p_cantidad integer) RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    r record;
    resta integer := -p_cantidad;
    hay integer;
BEGIN
    IF p_cantidad >= 0 THEN
        UPDATE inv_inventario SET inventarioexistencia = inventarioexistencia + p_cantidad
         WHERE inventarioid = (SELECT inventarioid FROM inv_inventario WHERE articuloid = p_articuloid
                                ORDER BY almacenid LIMIT 1);
        IF NOT FOUND THEN
            RAISE EXCEPTION 'El artículo % no tiene inventario', p_articuloid;
        END IF;
        RETURN;
    END IF;
    SELECT coalesce(sum(inventarioexistencia), 0) INTO hay FROM inv_inventario WHERE articuloid = p_articuloid;
    IF hay < resta THEN
        RAISE EXCEPTION 'Existencia insuficiente del artículo %: hay %, se piden %', p_articuloid, hay, resta;
    END IF;
    FOR r IN SELECT inventarioid, inventarioexistencia FROM inv_inventario
              WHERE articuloid = p_articuloid AND inventarioexistencia > 0 ORDER BY almacenid FOR UPDATE LOOP
        EXIT WHEN resta = 0;
        UPDATE inv_inventario SET inventarioexistencia = inventarioexistencia - least(resta, r.inventarioexistencia)
         WHERE inventarioid = r.inventarioid;
        resta := resta - least(resta, r.inventarioexistencia);
    END LOOP;
END $$;

-- ===================== Procedimientos: catálogos =====================
CREATE FUNCTION sp_inv_tipomovimiento()
RETURNS TABLE (tipomovimientoid integer, tipomovimientodescripcion text, tipomovimientonaturaleza text, tipomovimientoestatus text)
LANGUAGE sql AS $$
    SELECT tipomovimientoid, tipomovimientodescripcion, tipomovimientonaturaleza, tipomovimientoestatus
      FROM inv_tipomovimiento ORDER BY tipomovimientoid
$$;

CREATE FUNCTION sp_inv_articulo()
RETURNS TABLE (articuloid integer, articuloclave text, articulodescripcion text)
LANGUAGE sql AS $$
    SELECT articuloid, articuloclave, articulodescripcion FROM inv_articulo ORDER BY articulodescripcion
$$;

CREATE FUNCTION sp_inv_area() RETURNS TABLE (areaid integer, areadescripcion text, areaestatus text)
LANGUAGE sql AS $$ SELECT areaid, areadescripcion, areaestatus FROM inv_area ORDER BY areadescripcion $$;

CREATE FUNCTION sp_inv_departamento() RETURNS TABLE (departamentoid integer, departamentodescripcion text)
LANGUAGE sql AS $$ SELECT departamentoid, departamentodescripcion FROM inv_departamento ORDER BY departamentodescripcion $$;

CREATE FUNCTION sp_inv_puesto() RETURNS TABLE (puestoid integer, puestodescripcion text)
LANGUAGE sql AS $$ SELECT puestoid, puestodescripcion FROM inv_puesto ORDER BY puestodescripcion $$;

CREATE FUNCTION sp_inv_empresa() RETURNS TABLE (empresaid integer, empresanombre text)
LANGUAGE sql AS $$ SELECT empresaid, empresanombre FROM inv_empresa ORDER BY empresanombre $$;

CREATE FUNCTION sp_inv_estaciones() RETURNS TABLE (estacionesid integer, estacionesnombre text)
LANGUAGE sql AS $$ SELECT estacionesid, estacionesnombre FROM inv_estaciones ORDER BY estacionesid $$;

CREATE FUNCTION sp_inv_proveedor()
RETURNS TABLE (proveedorid integer, proveedorclave text, proveedornombre text, proveedorrfc text, proveedorestatus text)
LANGUAGE sql AS $$
    SELECT proveedorid, proveedorclave, proveedornombre, proveedorrfc, proveedorestatus FROM inv_proveedor ORDER BY proveedornombre
$$;

-- ===================== Procedimientos: empleados =====================
CREATE FUNCTION sp_inv_consulta_empleado()
RETURNS TABLE (empleadoid integer, empleadonombre text, empleadonombrecompleto text, empleadorfc text,
               empleadopaterno text, empleadomaterno text, empleadofechaingreso timestamp,
               departamentoid integer, departamentodescripcion text, areaid integer, areadescripcion text,
               puestoid integer, puestodescripcion text, empresaid integer, empresanombre text,
               empleadoestatus boolean, estacionesid integer, nombre text)
LANGUAGE sql AS $$
    SELECT e.empleadoid, e.empleadonombre, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno),
           e.empleadorfc, e.empleadopaterno, e.empleadomaterno, e.empleadofechaingreso,
           e.departamentoid, d.departamentodescripcion, e.areaid, a.areadescripcion,
           e.puestoid, p.puestodescripcion, e.empresaid, em.empresanombre,
           e.empleadoestatus, e.estacionesid, es.estacionesnombre
      FROM inv_empleado e
      LEFT JOIN inv_departamento d ON d.departamentoid = e.departamentoid
      LEFT JOIN inv_area a ON a.areaid = e.areaid
      LEFT JOIN inv_puesto p ON p.puestoid = e.puestoid
      LEFT JOIN inv_empresa em ON em.empresaid = e.empresaid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     ORDER BY e.empleadoid
$$;

CREATE FUNCTION sp_inv_empleado(empleadoids integer)
RETURNS TABLE (empleadoid integer, empleadonombre text, empleadonombrecompleto text, empleadorfc text,
               empleadopaterno text, empleadomaterno text, empleadofechaingreso timestamp,
               departamentoid integer, departamentodescripcion text, areaid integer, areadescripcion text,
               puestoid integer, puestodescripcion text, empresaid integer, empresanombre text,
               empleadoestatus boolean, estacionesid integer, nombre text)
LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT * FROM sp_inv_consulta_empleado() c WHERE c.empleadoid = empleadoids;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'No existe el empleado %', empleadoids;
    END IF;
END $$;

-- Para otra solicitud: el empleado no debe tener una solicitud abierta (pendiente, de cambio o preautorizada).
CREATE FUNCTION sp_inv_empleado_otrasolicitud(empleadoids integer)
RETURNS TABLE (empleadoid integer, empleadonombre text, empleadonombrecompleto text, empleadorfc text,
               empleadopaterno text, empleadomaterno text, empleadofechaingreso timestamp,
               departamentoid integer, departamentodescripcion text, areaid integer, areadescripcion text,
               puestoid integer, puestodescripcion text, empresaid integer, empresanombre text,
               empleadoestatus boolean, estacionesid integer, nombre text)
LANGUAGE plpgsql AS $$
DECLARE abierta integer;
BEGIN
    SELECT min(s.solicitudid) INTO abierta FROM inv_solicitud s
     WHERE s.empleadoid = empleadoids AND s.estadosolicitudid IN (2, 3, 6);
    IF abierta IS NOT NULL THEN
        RAISE EXCEPTION 'El empleado % tiene abierta la solicitud %', empleadoids, abierta;
    END IF;
    RETURN QUERY SELECT * FROM sp_inv_empleado(empleadoids);
END $$;

-- 1 si el número de empleado ya está en el catálogo, 0 si está libre.
CREATE FUNCTION sp_inv_validarcatalogo_emp(empleadoid integer) RETURNS TABLE (existe integer)
LANGUAGE sql AS $$
    SELECT count(*)::integer FROM inv_empleado e WHERE e.empleadoid = sp_inv_validarcatalogo_emp.empleadoid
$$;

CREATE FUNCTION sp_guardar_empleado(empleadoid integer, empleadonombre text, empleadopaterno text, empleadomaterno text,
    empleadorfc text, departamentoid integer, areaid integer, puestoid integer, empresaid integer,
    estacionesid integer, empleadoestatus boolean, empleadofechaingreso timestamp) RETURNS integer
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM inv_empleado e WHERE e.empleadoid = sp_guardar_empleado.empleadoid) THEN
        RAISE EXCEPTION 'El empleado % ya existe', sp_guardar_empleado.empleadoid;
    END IF;
    INSERT INTO inv_empleado VALUES (sp_guardar_empleado.empleadoid, sp_guardar_empleado.empleadonombre,
        sp_guardar_empleado.empleadopaterno, sp_guardar_empleado.empleadomaterno, sp_guardar_empleado.empleadorfc,
        sp_guardar_empleado.empleadofechaingreso, sp_guardar_empleado.departamentoid, sp_guardar_empleado.areaid,
        sp_guardar_empleado.puestoid, sp_guardar_empleado.empresaid, sp_guardar_empleado.estacionesid,
        sp_guardar_empleado.empleadoestatus);
    RETURN sp_guardar_empleado.empleadoid;
END $$;

CREATE FUNCTION sp_inv_modificar_empleado(empleadoid integer, empleadonombre text, empleadopaterno text, empleadomaterno text,
    empleadorfc text, departamentoid integer, areaid integer, puestoid integer, empresaid integer,
    estacionesid integer, empleadoestatus boolean, empleadofechaingreso timestamp) RETURNS integer
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE inv_empleado e SET empleadonombre = sp_inv_modificar_empleado.empleadonombre,
           empleadopaterno = sp_inv_modificar_empleado.empleadopaterno,
           empleadomaterno = sp_inv_modificar_empleado.empleadomaterno,
           empleadorfc = sp_inv_modificar_empleado.empleadorfc,
           empleadofechaingreso = sp_inv_modificar_empleado.empleadofechaingreso,
           departamentoid = sp_inv_modificar_empleado.departamentoid,
           areaid = sp_inv_modificar_empleado.areaid,
           puestoid = sp_inv_modificar_empleado.puestoid,
           empresaid = sp_inv_modificar_empleado.empresaid,
           estacionesid = sp_inv_modificar_empleado.estacionesid,
           empleadoestatus = sp_inv_modificar_empleado.empleadoestatus
     WHERE e.empleadoid = sp_inv_modificar_empleado.empleadoid;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'No existe el empleado %', sp_inv_modificar_empleado.empleadoid;
    END IF;
    RETURN sp_inv_modificar_empleado.empleadoid;
END $$;

-- ===================== Validación de existencias =====================
CREATE FUNCTION sp_inv_validacioninv(articuloid integer, cantidadarticulo integer)
RETURNS TABLE (exitoso boolean, errormensaje text, mensaje text, articuloid integer, existencia integer)
LANGUAGE sql AS $$
    SELECT x.hay >= sp_inv_validacioninv.cantidadarticulo,
           CASE WHEN x.hay < sp_inv_validacioninv.cantidadarticulo THEN
               format('Existencia insuficiente del artículo %s: hay %s, se piden %s',
                      sp_inv_validacioninv.articuloid, x.hay, sp_inv_validacioninv.cantidadarticulo) END,
           CASE WHEN x.hay >= sp_inv_validacioninv.cantidadarticulo THEN 'Existencia suficiente' END,
           sp_inv_validacioninv.articuloid, x.hay
      FROM (SELECT coalesce(sum(i.inventarioexistencia), 0)::integer AS hay
              FROM inv_inventario i WHERE i.articuloid = sp_inv_validacioninv.articuloid) x
$$;

-- ===================== Solicitudes =====================
CREATE FUNCTION sp_inv_guardar_solicitud(fechasolicitud timestamp, idempleado integer, estatus integer,
    observaciones text, solicitudcambio integer DEFAULT 0, solicitudid INOUT integer DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO inv_solicitud (solicitudfecha, empleadoid, estadosolicitudid, solicitudobservaciones, solicitudcambio)
    VALUES (fechasolicitud, idempleado, estatus, observaciones, nullif(sp_inv_guardar_solicitud.solicitudcambio, 0))
    RETURNING inv_solicitud.solicitudid INTO sp_inv_guardar_solicitud.solicitudid;
END $$;

CREATE FUNCTION sp_inv_guardar_solicitud_detalle(solicitudid integer, articulos integer, articulosdescr text,
    cantidadart integer, tipoart integer, tipoartdescr text, fechasolicitud timestamp, observaciones text, estado integer)
RETURNS SETOF inv_solicituddetalle
LANGUAGE sql AS $$
    INSERT INTO inv_solicituddetalle (solicitudid, articuloid, solicituddetallearticulodescr, solicituddetallearticulocantidad,
        tipomovimientoid, solicituddetallearticulotipodescr, solicituddetallefecha, solicituddetalleobservaciones, estadosolicitudid)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9)
    RETURNING *
$$;

-- Solicitudes por atender de una estación: pendientes (2) y de cambio (6).
CREATE FUNCTION sp_inv_solicitudes(cod_gass integer)
RETURNS TABLE (solicitudid integer, solicitudfecha timestamp, empleadoid integer, estadosolicitudid integer,
               solicitudobservaciones text, empleadonombrecompleto text, estadosolicituddescripcion text,
               estacionesid integer, nombre text, gasolinera integer)
LANGUAGE sql AS $$
    SELECT s.solicitudid, s.solicitudfecha, s.empleadoid, s.estadosolicitudid, s.solicitudobservaciones,
           concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno), st.estadosolicituddescripcion,
           e.estacionesid, es.estacionesnombre, e.estacionesid
      FROM inv_solicitud s
      JOIN inv_empleado e ON e.empleadoid = s.empleadoid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = s.estadosolicitudid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE e.estacionesid = $1 AND s.estadosolicitudid IN (2, 6)
     ORDER BY s.solicitudid
$$;

CREATE FUNCTION sp_inv_solicitud_detalle(soldetalleid integer)
RETURNS TABLE (empleadoid integer, empleadonombrecompleto text, areaid integer, areadescripcion text,
               empresaid integer, empresanombre text, estacionesid integer, nombre text,
               solicituddetalleid integer, solicitudid integer, articuloid integer, solicituddetallearticulodescr text,
               solicituddetallearticulocantidad integer, tipomovimientoid integer, solicituddetallearticulotipodescr text,
               solicituddetallefecha timestamp, solicituddetalleobservaciones text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql AS $$
    SELECT e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno), e.areaid, a.areadescripcion,
           e.empresaid, em.empresanombre, e.estacionesid, es.estacionesnombre,
           d.solicituddetalleid, d.solicitudid, d.articuloid, d.solicituddetallearticulodescr,
           d.solicituddetallearticulocantidad, d.tipomovimientoid, d.solicituddetallearticulotipodescr,
           d.solicituddetallefecha, d.solicituddetalleobservaciones, d.estadosolicitudid, st.estadosolicituddescripcion
      FROM inv_solicituddetalle d
      JOIN inv_solicitud s ON s.solicitudid = d.solicitudid
      JOIN inv_empleado e ON e.empleadoid = s.empleadoid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = d.estadosolicitudid
      LEFT JOIN inv_area a ON a.areaid = e.areaid
      LEFT JOIN inv_empresa em ON em.empresaid = e.empresaid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE d.solicitudid = $1
     ORDER BY d.solicituddetalleid
$$;

-- Cancela una solicitud que aún no pasa al almacén.
CREATE FUNCTION sp_inv_cancelar_solicitud(solicitudid integer) RETURNS integer
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE inv_solicitud s SET estadosolicitudid = 9
     WHERE s.solicitudid = sp_inv_cancelar_solicitud.solicitudid AND s.estadosolicitudid IN (2, 6);
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La solicitud % no está pendiente', sp_inv_cancelar_solicitud.solicitudid;
    END IF;
    UPDATE inv_solicituddetalle d SET estadosolicitudid = 9 WHERE d.solicitudid = sp_inv_cancelar_solicitud.solicitudid;
    RETURN sp_inv_cancelar_solicitud.solicitudid;
END $$;

-- ===================== Movimientos =====================
-- Surte una solicitud pendiente: crea el movimiento y la solicitud toma el estado del movimiento.
CREATE FUNCTION sp_inv_guardar_movimiento(fechasolicitud timestamp, solicitudid integer, idempleado integer,
    estatus integer, observaciones text, movimientoid INOUT integer DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE inv_solicitud s SET estadosolicitudid = estatus
     WHERE s.solicitudid = sp_inv_guardar_movimiento.solicitudid AND s.estadosolicitudid IN (2, 6);
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La solicitud % no está pendiente', sp_inv_guardar_movimiento.solicitudid;
    END IF;
    INSERT INTO inv_movimiento (movimientofecha, solicitudid, empleadoid, estadosolicitudid, movimientoobservaciones)
    VALUES (fechasolicitud, sp_inv_guardar_movimiento.solicitudid, idempleado, estatus, observaciones)
    RETURNING inv_movimiento.movimientoid INTO sp_inv_guardar_movimiento.movimientoid;
END $$;

CREATE FUNCTION sp_inv_guardar_movimiento_detalle(movimientoid integer, solicitudid integer, articulos integer,
    articulosdescr text, cantidadart integer, tipoart integer, tipoartdescr text, fechasolicitud timestamp,
    observaciones text, estado integer)
RETURNS SETOF inv_movimientodetalle
LANGUAGE sql AS $$
    INSERT INTO inv_movimientodetalle (movimientoid, solicitudid, articuloid, movimientodetallearticulodescr,
        movimientodetallearticulocantidad, tipomovimientoid, movimientodetallearticulotipodescr, movimientodetallefecha,
        movimientodetalleobservaciones, estadosolicitudid)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10)
    RETURNING *
$$;

-- Líneas de los movimientos de una solicitud (sin las eliminadas).
CREATE FUNCTION sp_inv_movimiento_detalle(soldetalleid integer)
RETURNS TABLE (movimientoid integer, empleadoid integer, empleadonombrecompleto text, areaid integer, areadescripcion text,
               empresaid integer, empresanombre text, estacionesid integer, nombre text, movimientodetalleid integer,
               solicitudid integer, articuloid integer, movimientodetallearticulodescr text,
               movimientodetallearticulocantidad integer, tipomovimientoid integer, movimientodetallearticulotipodescr text,
               movimientodetallefecha timestamp, movimientodetalleobservaciones text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql AS $$
    SELECT d.movimientoid, e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno),
           e.areaid, a.areadescripcion, e.empresaid, em.empresanombre, e.estacionesid, es.estacionesnombre,
           d.movimientodetalleid, d.solicitudid, d.articuloid, d.movimientodetallearticulodescr,
           d.movimientodetallearticulocantidad, d.tipomovimientoid, d.movimientodetallearticulotipodescr,
           d.movimientodetallefecha, d.movimientodetalleobservaciones, d.estadosolicitudid, st.estadosolicituddescripcion
      FROM inv_movimientodetalle d
      JOIN inv_movimiento m ON m.movimientoid = d.movimientoid
      JOIN inv_empleado e ON e.empleadoid = m.empleadoid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = d.estadosolicitudid
      LEFT JOIN inv_area a ON a.areaid = e.areaid
      LEFT JOIN inv_empresa em ON em.empresaid = e.empresaid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE m.solicitudid = $1 AND d.estadosolicitudid <> 7
     ORDER BY d.movimientodetalleid
$$;

-- Quita una línea de un movimiento aún no autorizada (estatus 7).
CREATE FUNCTION sp_inv_eliminar_movimientodetalle(movimientodetalleid integer, movimientoid integer DEFAULT NULL,
    solicitudid integer DEFAULT NULL, articulos integer DEFAULT NULL, articulosdescr text DEFAULT NULL,
    cantidadart integer DEFAULT NULL, tipoart integer DEFAULT NULL, tipoartdescr text DEFAULT NULL,
    fechasolicitud timestamp DEFAULT NULL, observaciones text DEFAULT NULL, estatus integer DEFAULT 7)
RETURNS SETOF inv_movimientodetalle
LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY UPDATE inv_movimientodetalle d SET estadosolicitudid = estatus
     WHERE d.movimientodetalleid = sp_inv_eliminar_movimientodetalle.movimientodetalleid
       AND d.estadosolicitudid NOT IN (1, 4, 7, 9, 10)
    RETURNING d.*;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La línea % no está pendiente de autorizar', sp_inv_eliminar_movimientodetalle.movimientodetalleid;
    END IF;
END $$;

-- Autoriza el movimiento: estado del movimiento y de su solicitud, fecha de entrega y fechas de cambio.
-- Se puede repetir mientras le queden líneas por autorizar (p. ej. tras una línea rechazada por existencia).
CREATE FUNCTION sp_inv_autorizar_movimiento(movimientoid integer, fechasolicitud timestamp, solicitudid integer,
    idempleado integer, estatus integer, observaciones text) RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE sol integer;
BEGIN
    UPDATE inv_movimiento m SET estadosolicitudid = estatus,
           movimientofechaautorizada = coalesce(m.movimientofechaautorizada, fechasolicitud),
           movimientofechacambio = coalesce(m.movimientofechacambio, fechasolicitud + interval '1 year'),
           movimientofechamdiacambio = coalesce(m.movimientofechamdiacambio, fechasolicitud + interval '6 months'),
           movimientoobservaciones = coalesce(observaciones, m.movimientoobservaciones)
     WHERE m.movimientoid = sp_inv_autorizar_movimiento.movimientoid AND m.estadosolicitudid <> 9
       AND (m.movimientofechaautorizada IS NULL OR EXISTS (SELECT 1 FROM inv_movimientodetalle d
            WHERE d.movimientoid = m.movimientoid AND d.estadosolicitudid NOT IN (1, 4, 7, 9, 10)))
    RETURNING m.solicitudid INTO sol;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'El movimiento % no está por autorizar', sp_inv_autorizar_movimiento.movimientoid;
    END IF;
    UPDATE inv_solicitud s SET estadosolicitudid = estatus WHERE s.solicitudid = sol;
    RETURN sp_inv_autorizar_movimiento.movimientoid;
END $$;

-- Autoriza (entrega) una línea del movimiento: toma la cantidad autorizada de la existencia.
CREATE FUNCTION sp_inv_autorizar_movimientodetalle(movimientoid integer, solicitudid integer, articulos integer,
    articulosdescr text, cantidadart integer, tipoart integer, tipoartdescr text, fechasolicitud timestamp,
    observaciones text, estatus integer DEFAULT 1)
RETURNS SETOF inv_movimientodetalle
LANGUAGE plpgsql AS $$
DECLARE linea integer;
BEGIN
    IF NOT EXISTS (SELECT 1 FROM inv_movimiento m WHERE m.movimientoid = sp_inv_autorizar_movimientodetalle.movimientoid
                      AND m.movimientofechaautorizada IS NOT NULL AND m.estadosolicitudid <> 9) THEN
        RAISE EXCEPTION 'El movimiento % no está autorizado', sp_inv_autorizar_movimientodetalle.movimientoid;
    END IF;
    SELECT d.movimientodetalleid INTO linea FROM inv_movimientodetalle d
     WHERE d.movimientoid = sp_inv_autorizar_movimientodetalle.movimientoid AND d.articuloid = articulos
       AND d.estadosolicitudid NOT IN (1, 4, 7, 9, 10)
     ORDER BY (d.movimientodetallearticulodescr IS NOT DISTINCT FROM articulosdescr) DESC, d.movimientodetalleid
     LIMIT 1;
    IF linea IS NULL THEN
        RAISE EXCEPTION 'El movimiento % no tiene pendiente el artículo %', sp_inv_autorizar_movimientodetalle.movimientoid, articulos;
    END IF;
    PERFORM inv_ajustar_existencia(articulos, -cantidadart);
    RETURN QUERY UPDATE inv_movimientodetalle d SET estadosolicitudid = estatus, movimientodetallearticulocantidad = cantidadart,
           movimientodetallefecha = fechasolicitud,
           movimientodetalleobservaciones = coalesce(observaciones, d.movimientodetalleobservaciones)
     WHERE d.movimientodetalleid = linea RETURNING d.*;
END $$;

-- Cancela una solicitud con movimiento aún sin autorizar (no hubo salida de almacén).
CREATE FUNCTION sp_inv_cancelar_solicitud_preaut(solicitudid integer) RETURNS integer
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM inv_movimiento m WHERE m.solicitudid = sp_inv_cancelar_solicitud_preaut.solicitudid
                  AND m.movimientofechaautorizada IS NOT NULL AND m.estadosolicitudid <> 9) THEN
        RAISE EXCEPTION 'La solicitud % ya está autorizada', sp_inv_cancelar_solicitud_preaut.solicitudid;
    END IF;
    UPDATE inv_solicitud s SET estadosolicitudid = 9
     WHERE s.solicitudid = sp_inv_cancelar_solicitud_preaut.solicitudid AND s.estadosolicitudid <> 9;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La solicitud % no existe o ya está cancelada', sp_inv_cancelar_solicitud_preaut.solicitudid;
    END IF;
    UPDATE inv_movimiento m SET estadosolicitudid = 9 WHERE m.solicitudid = sp_inv_cancelar_solicitud_preaut.solicitudid;
    UPDATE inv_movimientodetalle d SET estadosolicitudid = 9
     WHERE d.solicitudid = sp_inv_cancelar_solicitud_preaut.solicitudid AND d.estadosolicitudid <> 7;
    RETURN sp_inv_cancelar_solicitud_preaut.solicitudid;
END $$;

-- Cancela una solicitud ya autorizada: lo entregado regresa a la existencia.
CREATE FUNCTION sp_inv_cancelar_solicitud_aut(solicitudid integer) RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE r record;
BEGIN
    UPDATE inv_movimiento m SET estadosolicitudid = 9
     WHERE m.solicitudid = sp_inv_cancelar_solicitud_aut.solicitudid
       AND m.movimientofechaautorizada IS NOT NULL AND m.estadosolicitudid <> 9;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La solicitud % no tiene un movimiento autorizado', sp_inv_cancelar_solicitud_aut.solicitudid;
    END IF;
    FOR r IN UPDATE inv_movimientodetalle d SET estadosolicitudid = 9, movimientodetallefechabaja = now()
              WHERE d.solicitudid = sp_inv_cancelar_solicitud_aut.solicitudid AND d.estadosolicitudid = 1
             RETURNING d.articuloid, d.movimientodetallearticulocantidad LOOP
        PERFORM inv_ajustar_existencia(r.articuloid, r.movimientodetallearticulocantidad);
    END LOOP;
    UPDATE inv_movimientodetalle d SET estadosolicitudid = 9
     WHERE d.solicitudid = sp_inv_cancelar_solicitud_aut.solicitudid AND d.estadosolicitudid NOT IN (4, 7, 9, 10);
    UPDATE inv_solicitud s SET estadosolicitudid = 9 WHERE s.solicitudid = sp_inv_cancelar_solicitud_aut.solicitudid;
    RETURN sp_inv_cancelar_solicitud_aut.solicitudid;
END $$;

-- ===================== Existencias, tránsito y entradas =====================
-- Cantidad pendiente de recibir de cada renglón en tránsito vigente (ni recibido 5 ni cancelado 9).
-- InventarioTransito: del renglón de inventario; InventarioTransitoTotal: del artículo en todos los almacenes.
CREATE FUNCTION sp_inv_inventario_cantidades()
RETURNS TABLE (inventarioid integer, articuloid integer, articulodescripcion text, inventariomaximo integer,
               inventariominimo integer, inventarioexistencia integer, inventariopendientecompra integer,
               tipomovimientoid integer, tipomovimientodescripcion text, almacenid integer, almacendescripcion text,
               estadosolicitudid integer, estadourgencia text, inventariotransito integer, inventariotransitototal integer)
LANGUAGE sql AS $$
    WITH pend AS (
        SELECT t.inventarioid, t.articuloid,
               t.inventariodetalletransitocantidad - coalesce((SELECT sum(n.inventariodetalleentradacantidad)
                   FROM inv_inventariodetalleentrada n WHERE n.inventariodetalletransitoid = t.inventariodetalletransitoid), 0) AS cant
          FROM inv_inventariodetalletransito t WHERE t.estadosolicitudid NOT IN (5, 9)
    ), inv AS (
        SELECT i.*, coalesce((SELECT sum(p.cant) FROM pend p WHERE p.inventarioid = i.inventarioid), 0)::integer AS transito,
               coalesce((SELECT sum(p.cant) FROM pend p WHERE p.articuloid = i.articuloid), 0)::integer AS transitototal
          FROM inv_inventario i
    )
    SELECT i.inventarioid, i.articuloid, ar.articulodescripcion, i.inventariomaximo, i.inventariominimo,
           i.inventarioexistencia, greatest(i.inventariomaximo - i.inventarioexistencia - i.transito, 0),
           u.tipomovimientoid, tm.tipomovimientodescripcion, i.almacenid, al.almacendescripcion, u.estadosolicitudid,
           CASE WHEN i.inventarioexistencia < i.inventariominimo THEN 'Urgente'
                WHEN i.inventarioexistencia < i.inventariomaximo THEN 'Reponer' ELSE 'Suficiente' END,
           i.transito, i.transitototal
      FROM inv i
      JOIN inv_articulo ar ON ar.articuloid = i.articuloid
      JOIN inv_almacen al ON al.almacenid = i.almacenid
      LEFT JOIN LATERAL (SELECT t.tipomovimientoid, t.estadosolicitudid FROM inv_inventariodetalletransito t
                          WHERE t.inventarioid = i.inventarioid
                          ORDER BY t.inventariodetalletransitoid DESC LIMIT 1) u ON true
      LEFT JOIN inv_tipomovimiento tm ON tm.tipomovimientoid = u.tipomovimientoid
     ORDER BY ar.articulodescripcion, i.almacenid
$$;

-- Renglones de compra (tránsito) y entradas de un inventario, con sus cantidades.
CREATE FUNCTION sp_inv_invetario_cantidad_detalle(inventarioid integer)
RETURNS TABLE (inventarioid integer, articuloid integer, articulodescripcion text, inventariomaximo integer,
               inventariominimo integer, inventarioexistencia integer, inventariopendientecompra integer,
               tipomovimientoid integer, tipomovimientodescripcion text, almacenid integer, almacendescripcion text,
               estadosolicitudid integer)
LANGUAGE sql AS $$
    SELECT c.inventarioid, c.articuloid, c.articulodescripcion, c.inventariomaximo, c.inventariominimo,
           c.inventarioexistencia, c.inventariopendientecompra, mv.tipomovimientoid, tm.tipomovimientodescripcion,
           c.almacenid, c.almacendescripcion, mv.estadosolicitudid
      FROM sp_inv_inventario_cantidades() c
      JOIN (SELECT t.inventarioid, t.tipomovimientoid, t.estadosolicitudid, t.inventariodetalletransitofecha AS fecha
              FROM inv_inventariodetalletransito t
            UNION ALL
            SELECT n.inventarioid, n.tipomovimientoid, 5, n.inventariodetalleentradafecha
              FROM inv_inventariodetalleentrada n) mv ON mv.inventarioid = c.inventarioid
      JOIN inv_tipomovimiento tm ON tm.tipomovimientoid = mv.tipomovimientoid
     WHERE c.inventarioid = $1
     ORDER BY mv.fecha
$$;

-- Registra una compra en tránsito (tipo 5).
CREATE FUNCTION sp_inv_inventario_insert_transito(inventarioid integer, articuloid integer, tmovimientoid integer,
    invdetallefecha timestamp, invdetallecant integer, estadosolicitudid integer) RETURNS integer
LANGUAGE sql AS $$
    INSERT INTO inv_inventariodetalletransito (inventarioid, articuloid, tipomovimientoid, inventariodetalletransitofecha,
        inventariodetalletransitocantidad, estadosolicitudid)
    VALUES ($1, $2, $3, $4, $5, $6)
    RETURNING inventariodetalletransitoid
$$;

-- Compras en tránsito vigentes de un inventario (sin las recibidas ni las canceladas).
CREATE FUNCTION sp_inv_select_transito(inventarioid integer)
RETURNS TABLE (inventariodetalletransitoid integer, inventarioid integer, articuloid integer, tipomovimientoid integer,
               inventariodetalletransitofecha timestamp, inventariodetalletransitocantidad integer, articulodescripcion text,
               inventariomaximo text, inventarioexistencia text, inventariopendientecompra text,
               tipomovimientodescripcion text, almacenid integer, almacendescripcion text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql AS $$
    SELECT t.inventariodetalletransitoid, t.inventarioid, t.articuloid, t.tipomovimientoid, t.inventariodetalletransitofecha,
           t.inventariodetalletransitocantidad, c.articulodescripcion, c.inventariomaximo::text,
           c.inventarioexistencia::text, c.inventariopendientecompra::text, tm.tipomovimientodescripcion,
           c.almacenid, c.almacendescripcion, t.estadosolicitudid, st.estadosolicituddescripcion
      FROM inv_inventariodetalletransito t
      JOIN sp_inv_inventario_cantidades() c ON c.inventarioid = t.inventarioid
      JOIN inv_tipomovimiento tm ON tm.tipomovimientoid = t.tipomovimientoid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = t.estadosolicitudid
     WHERE t.inventarioid = $1 AND t.estadosolicitudid NOT IN (5, 9)
     ORDER BY t.inventariodetalletransitoid
$$;

-- Cancela una compra en tránsito aún no recibida (tipo 9, estado 9).
CREATE FUNCTION sp_inv_eliminar_transito(inventariodetalletransitoid integer, inventarioid integer DEFAULT NULL,
    articuloid integer DEFAULT NULL, tmovimientoid integer DEFAULT 9, invdetallefecha timestamp DEFAULT NULL,
    invdetallecant integer DEFAULT NULL, estadosolicitudid integer DEFAULT 9) RETURNS integer
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE inv_inventariodetalletransito t SET tipomovimientoid = tmovimientoid,
           estadosolicitudid = sp_inv_eliminar_transito.estadosolicitudid
     WHERE t.inventariodetalletransitoid = sp_inv_eliminar_transito.inventariodetalletransitoid
       AND t.estadosolicitudid NOT IN (5, 9);
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La compra en tránsito % no está pendiente', sp_inv_eliminar_transito.inventariodetalletransitoid;
    END IF;
    RETURN sp_inv_eliminar_transito.inventariodetalletransitoid;
END $$;

-- Recibe mercancía de una compra en tránsito en el almacén indicado (tipo 6): sube la existencia;
-- la compra queda recibida (5) cuando lo recibido cubre lo pedido.
CREATE FUNCTION sp_inv_inventario_insert_entrada(inventariodetalletransitoid integer, inventarioid integer,
    articuloid integer, tmovimientoid integer, invEntradaDetalleFecha timestamp, invEntradaDetalleCant integer,
    almacenid integer, provid integer, noorden text, nofactura text) RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    tr inv_inventariodetalletransito%ROWTYPE;
    destino integer;
BEGIN
    SELECT * INTO tr FROM inv_inventariodetalletransito t
     WHERE t.inventariodetalletransitoid = sp_inv_inventario_insert_entrada.inventariodetalletransitoid
       AND t.estadosolicitudid NOT IN (5, 9) FOR UPDATE;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La compra en tránsito % no está pendiente', sp_inv_inventario_insert_entrada.inventariodetalletransitoid;
    END IF;
    INSERT INTO inv_inventario AS i (articuloid, almacenid, inventarioexistencia)
    VALUES (tr.articuloid, sp_inv_inventario_insert_entrada.almacenid, invEntradaDetalleCant)
    ON CONFLICT ON CONSTRAINT inv_inventario_articuloid_almacenid_key
    DO UPDATE SET inventarioexistencia = i.inventarioexistencia + excluded.inventarioexistencia
    RETURNING i.inventarioid INTO destino;
    INSERT INTO inv_inventariodetalleentrada (inventariodetalletransitoid, inventarioid, articuloid, tipomovimientoid,
        inventariodetalleentradafecha, inventariodetalleentradacantidad, almacenid, proveedorid, noorden, nofactura)
    VALUES (tr.inventariodetalletransitoid, destino, tr.articuloid, tmovimientoid, invEntradaDetalleFecha,
        invEntradaDetalleCant, sp_inv_inventario_insert_entrada.almacenid, provid, noorden, nofactura);
    UPDATE inv_inventariodetalletransito t SET estadosolicitudid = 5
     WHERE t.inventariodetalletransitoid = tr.inventariodetalletransitoid
       AND (SELECT sum(n.inventariodetalleentradacantidad) FROM inv_inventariodetalleentrada n
             WHERE n.inventariodetalletransitoid = tr.inventariodetalletransitoid) >= tr.inventariodetalletransitocantidad;
    RETURN destino;
END $$;

-- Entradas recibidas de una compra en tránsito (fecha y cantidad de la entrada con los nombres del modelo).
CREATE FUNCTION sp_inv_select_entrada(inventariodetalletransitoid integer)
RETURNS TABLE (inventariodetalletransitoid integer, inventarioid integer, articuloid integer, tipomovimientoid integer,
               inventariodetalletransitofecha timestamp, inventariodetalletransitocantidad integer, articulodescripcion text,
               inventariomaximo text, inventarioexistencia text, inventariopendientecompra text,
               tipomovimientodescripcion text, almacenid integer, almacendescripcion text)
LANGUAGE sql AS $$
    SELECT n.inventariodetalletransitoid, n.inventarioid, n.articuloid, n.tipomovimientoid, n.inventariodetalleentradafecha,
           n.inventariodetalleentradacantidad, c.articulodescripcion, c.inventariomaximo::text, c.inventarioexistencia::text,
           c.inventariopendientecompra::text, tm.tipomovimientodescripcion, n.almacenid, c.almacendescripcion
      FROM inv_inventariodetalleentrada n
      JOIN sp_inv_inventario_cantidades() c ON c.inventarioid = n.inventarioid
      JOIN inv_tipomovimiento tm ON tm.tipomovimientoid = n.tipomovimientoid
     WHERE n.inventariodetalletransitoid = $1
     ORDER BY n.inventariodetalleentradaid
$$;

-- ===================== Cambios de uniforme =====================
-- Entregas autorizadas vigentes (movimiento y solicitud no cancelados y sin una solicitud de cambio que las reemplace).
-- Cambios: líneas entregadas del movimiento. Ejercicio/Periodo: año/mes de la fecha de cambio; fechacambio, para
-- filtrar y ordenar.
CREATE FUNCTION inv_entregas_vigentes()
RETURNS TABLE (ejercicio integer, periodo integer, empleadoid integer, empleadonombrecompleto text, cambios integer,
               gasolinera integer, nombre text, movimientoid integer, movimientofechacambio text, fechacambio timestamp)
LANGUAGE sql STABLE AS $$
    SELECT extract(year FROM m.movimientofechacambio)::integer, extract(month FROM m.movimientofechacambio)::integer,
           e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno),
           (SELECT count(*) FROM inv_movimientodetalle d WHERE d.movimientoid = m.movimientoid AND d.estadosolicitudid = 1)::integer,
           e.estacionesid, es.estacionesnombre, m.movimientoid, to_char(m.movimientofechacambio, 'YYYY-MM-DD'),
           m.movimientofechacambio
      FROM inv_movimiento m
      JOIN inv_empleado e ON e.empleadoid = m.empleadoid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE m.movimientofechaautorizada IS NOT NULL AND m.estadosolicitudid <> 9
       AND NOT EXISTS (SELECT 1 FROM inv_solicitud c WHERE c.solicitudcambio = m.solicitudid AND c.estadosolicitudid <> 9)
$$;

CREATE FUNCTION sp_inv_listado_cambios(ejercicio integer, periodo integer, cod_gas integer)
RETURNS TABLE (ejercicio integer, periodo integer, empleadoid integer, empleadonombrecompleto text, cambios integer,
               gasolinera integer, nombre text, movimientoid integer, movimientofechacambio text)
LANGUAGE sql AS $$
    SELECT v.ejercicio, v.periodo, v.empleadoid, v.empleadonombrecompleto, v.cambios, v.gasolinera, v.nombre,
           v.movimientoid, v.movimientofechacambio
      FROM inv_entregas_vigentes() v
     WHERE v.ejercicio = $1 AND v.periodo = $2 AND v.gasolinera = $3
     ORDER BY v.fechacambio, v.movimientoid
$$;

-- Entregas del empleado cuyo cambio aún no vence (candidatas a cambio anticipado).
CREATE FUNCTION sp_inv_listado_cambio_anticipado(empleadoid integer)
RETURNS TABLE (ejercicio integer, periodo integer, empleadoid integer, empleadonombrecompleto text, cambios integer,
               gasolinera integer, nombre text, movimientoid integer, movimientofechacambio text)
LANGUAGE sql AS $$
    SELECT v.ejercicio, v.periodo, v.empleadoid, v.empleadonombrecompleto, v.cambios, v.gasolinera, v.nombre,
           v.movimientoid, v.movimientofechacambio
      FROM inv_entregas_vigentes() v
     WHERE v.empleadoid = $1 AND v.fechacambio > now()
     ORDER BY v.movimientoid
$$;

-- Valida un cambio anticipado: la entrega es del empleado, está autorizada y su fecha de cambio aún no llega.
CREATE FUNCTION sp_inv_validacionfechaanti(empleadoids integer, movimientoid integer, movimientofechacambio timestamp)
RETURNS TABLE ("EmpleadoId" integer, "MovimientoId" integer, "MovimientoFechaCambio" text)
LANGUAGE plpgsql AS $$
DECLARE cambio timestamp;
BEGIN
    SELECT m.movimientofechacambio INTO cambio FROM inv_movimiento m
     WHERE m.movimientoid = sp_inv_validacionfechaanti.movimientoid AND m.empleadoid = empleadoids
       AND m.movimientofechaautorizada IS NOT NULL AND m.estadosolicitudid <> 9;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'El movimiento % no es una entrega autorizada del empleado %', sp_inv_validacionfechaanti.movimientoid, empleadoids;
    END IF;
    IF coalesce(sp_inv_validacionfechaanti.movimientofechacambio, cambio)::date <= current_date THEN
        RAISE EXCEPTION 'El cambio del movimiento % ya venció (%); no es anticipado',
            sp_inv_validacionfechaanti.movimientoid, to_char(cambio, 'YYYY-MM-DD');
    END IF;
    RETURN QUERY SELECT empleadoids, sp_inv_validacionfechaanti.movimientoid, to_char(cambio, 'YYYY-MM-DD');
END $$;

-- Líneas entregadas (1) de entregas no canceladas, con el empleado y las fechas de su entrega.
CREATE FUNCTION inv_lineas_entregadas()
RETURNS TABLE (empleadoid integer, empleadonombrecompleto text, areaid integer, areadescripcion text, empresaid integer,
               empresanombre text, estacionesid integer, nombre text, movimientoid integer, movimientodetalleid integer,
               solicitudid integer, articuloid integer, movimientodetallearticulodescr text,
               movimientodetallearticulocantidad integer, tipomovimientoid integer, movimientodetallearticulotipodescr text,
               movimientodetallefecha timestamp, movimientofechaautorizada timestamp, movimientofechacambio timestamp,
               movimientofechamdiacambio timestamp, movimientodetalleobservaciones text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql STABLE AS $$
    SELECT e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno), e.areaid, a.areadescripcion,
           e.empresaid, em.empresanombre, e.estacionesid, es.estacionesnombre, m.movimientoid, d.movimientodetalleid,
           d.solicitudid, d.articuloid, d.movimientodetallearticulodescr, d.movimientodetallearticulocantidad,
           d.tipomovimientoid, d.movimientodetallearticulotipodescr, d.movimientodetallefecha, m.movimientofechaautorizada,
           m.movimientofechacambio, m.movimientofechamdiacambio, d.movimientodetalleobservaciones, d.estadosolicitudid,
           st.estadosolicituddescripcion
      FROM inv_movimientodetalle d
      JOIN inv_movimiento m ON m.movimientoid = d.movimientoid
      JOIN inv_empleado e ON e.empleadoid = m.empleadoid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = d.estadosolicitudid
      LEFT JOIN inv_area a ON a.areaid = e.areaid
      LEFT JOIN inv_empresa em ON em.empresaid = e.empresaid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE d.estadosolicitudid = 1 AND m.estadosolicitudid <> 9
$$;

-- Líneas entregadas (1) cuyo cambio vence en el periodo.
CREATE FUNCTION sp_inv_encabezado_cambio(ejercicio integer, periodo integer)
RETURNS TABLE (empleadoid integer, empleadonombrecompleto text, areaid integer, areadescripcion text, empresaid integer,
               empresanombre text, estacionesid integer, nombre text, movimientoid integer, movimientodetalleid integer,
               solicitudid integer, articuloid integer, movimientodetallearticulodescr text,
               movimientodetallearticulocantidad integer, tipomovimientoid integer, movimientodetallearticulotipodescr text,
               movimientodetallefecha timestamp, movimientofechaautorizada timestamp, movimientofechacambio timestamp,
               movimientofechamdiacambio timestamp, movimientodetalleobservaciones text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql AS $$
    SELECT * FROM inv_lineas_entregadas() l
     WHERE extract(year FROM l.movimientofechacambio) = $1 AND extract(month FROM l.movimientofechacambio) = $2
     ORDER BY l.empleadoid, l.movimientodetalleid
$$;

-- Líneas entregadas (1) de una entrega del empleado, para un cambio anticipado.
CREATE FUNCTION sp_inv_encabezado_cambio_anti(empleadoid integer, movimientoid integer)
RETURNS TABLE (empleadoid integer, empleadonombrecompleto text, areaid integer, areadescripcion text, empresaid integer,
               empresanombre text, estacionesid integer, nombre text, movimientoid integer, movimientodetalleid integer,
               solicitudid integer, articuloid integer, movimientodetallearticulodescr text,
               movimientodetallearticulocantidad integer, tipomovimientoid integer, movimientodetallearticulotipodescr text,
               movimientodetallefecha timestamp, movimientofechaautorizada timestamp, movimientofechacambio timestamp,
               movimientofechamdiacambio timestamp, movimientodetalleobservaciones text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql AS $$
    SELECT * FROM inv_lineas_entregadas() l
     WHERE l.empleadoid = $1 AND l.movimientoid = $2
     ORDER BY l.movimientodetalleid
$$;

-- ===================== Uniformes del empleado =====================
-- Registros de uniformes de los empleados con sus descripciones.
CREATE FUNCTION inv_uniformes_empleado()
RETURNS TABLE (empleadouniformesdetalleid integer, empleadoid integer, empleadonombrecompleto text, areaid integer,
               area text, empresaid integer, empresa text, centrocostosid integer, centrocostos text, articuloid integer,
               articulodescripcion text, empleadouniformesdetallecantidad integer, empleadouniformesdetallefecha timestamp,
               empleadouniformesdetallearticulodescr text, tipomovimientoid integer, tipomovimientodescripcion text,
               empleadouniformesdetallearticulotipodescr text, estadosolicitudid integer)
LANGUAGE sql STABLE AS $$
    SELECT u.empleadouniformesdetalleid, u.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno),
           u.areaid, a.areadescripcion, u.empresaid, em.empresanombre, u.centrocostosid, cc.centrocostosdescripcion,
           u.articuloid, ar.articulodescripcion, u.empleadouniformesdetallecantidad, u.empleadouniformesdetallefecha,
           u.empleadouniformesdetallearticulodescr, u.tipomovimientoid, tm.tipomovimientodescripcion,
           u.empleadouniformesdetallearticulotipodescr, u.estadosolicitudid
      FROM inv_empleadouniformesdetalle u
      JOIN inv_empleado e ON e.empleadoid = u.empleadoid
      JOIN inv_articulo ar ON ar.articuloid = u.articuloid
      LEFT JOIN inv_area a ON a.areaid = u.areaid
      LEFT JOIN inv_empresa em ON em.empresaid = u.empresaid
      LEFT JOIN inv_centrocostos cc ON cc.centrocostosid = u.centrocostosid
      LEFT JOIN inv_tipomovimiento tm ON tm.tipomovimientoid = u.tipomovimientoid
$$;

CREATE FUNCTION sp_inv_empleadocambio(empleadoid integer)
RETURNS TABLE (empleadouniformesdetalleid integer, empleadoid integer, empleadonombrecompleto text, areaid integer,
               area text, empresaid integer, empresa text, centrocostosid integer, centrocostos text, articuloid integer,
               articulodescripcion text, empleadouniformesdetalleestado integer, empleadouniformesdetallecantidad integer,
               empleadouniformesdetallefecha timestamp, empleadouniformesdetallearticulodescr text, tipomovimientoid integer,
               empleadouniformesdetallearticulotipodescr text, estadosolicitudid integer)
LANGUAGE sql AS $$
    SELECT u.empleadouniformesdetalleid, u.empleadoid, u.empleadonombrecompleto, u.areaid, u.area, u.empresaid, u.empresa,
           u.centrocostosid, u.centrocostos, u.articuloid, u.articulodescripcion, 1, u.empleadouniformesdetallecantidad,
           u.empleadouniformesdetallefecha, u.empleadouniformesdetallearticulodescr, u.tipomovimientoid,
           u.empleadouniformesdetallearticulotipodescr, u.estadosolicitudid
      FROM inv_uniformes_empleado() u
     WHERE u.empleadoid = $1 AND u.estadosolicitudid <> 9
     ORDER BY u.empleadouniformesdetalleid
$$;

-- Cambio: actualiza el registro indicado (o lo crea si no existe).
CREATE FUNCTION sp_inv_guardar_uniformeempleado(empleadoid integer, empresaid integer, centrocostosid integer,
    areaid integer, articuloid integer, empleadouniformesdetallecantidad integer, empleadouniformesdetallefecha timestamp,
    empleadouniformesdetallearticulodescr text, tipomovimientoid integer, empleadouniformesdetallearticulotipodescr text,
    estadosolicitudid integer, empleadouniformesdetalleid integer DEFAULT 0) RETURNS integer
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE inv_empleadouniformesdetalle u SET empleadoid = $1, empresaid = $2, centrocostosid = $3, areaid = $4,
           articuloid = $5, empleadouniformesdetallecantidad = $6, empleadouniformesdetallefecha = $7,
           empleadouniformesdetallearticulodescr = $8, tipomovimientoid = $9,
           empleadouniformesdetallearticulotipodescr = $10, estadosolicitudid = $11
     WHERE u.empleadouniformesdetalleid = $12 AND u.estadosolicitudid <> 9;
    IF FOUND THEN
        RETURN $12;
    END IF;
    RETURN sp_inv_guardar_uniformeempleadonuevo($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12);
END $$;

-- Primera entrega: crea el registro.
CREATE FUNCTION sp_inv_guardar_uniformeempleadonuevo(empleadoid integer, empresaid integer, centrocostosid integer,
    areaid integer, articuloid integer, empleadouniformesdetallecantidad integer, empleadouniformesdetallefecha timestamp,
    empleadouniformesdetallearticulodescr text, tipomovimientoid integer, empleadouniformesdetallearticulotipodescr text,
    estadosolicitudid integer, empleadouniformesdetalleid integer DEFAULT 0) RETURNS integer
LANGUAGE sql AS $$
    INSERT INTO inv_empleadouniformesdetalle (empleadoid, empresaid, centrocostosid, areaid, articuloid,
        empleadouniformesdetallecantidad, empleadouniformesdetallefecha, empleadouniformesdetallearticulodescr,
        tipomovimientoid, empleadouniformesdetallearticulotipodescr, estadosolicitudid)
    VALUES ($1, nullif($2, 0), nullif($3, 0), nullif($4, 0), $5, $6, $7, $8, nullif($9, 0), $10, $11)
    RETURNING empleadouniformesdetalleid
$$;

CREATE FUNCTION sp_inv_eliminar_cambiouniforme(empleadouniformesdetalleid integer, estatus integer DEFAULT 9)
RETURNS TABLE (empleadouniformesdetalleid integer, empleadoid integer, empleadonombrecompleto text, areaid integer,
               area text, empresaid integer, empresa text, centrocostosid integer, centrocostos text, articuloid integer,
               articulodescripcion text, empleadouniformesdetallecantidad integer, empleadouniformesdetallefecha text,
               empleadouniformesdetallearticulodescr text, tipomovimientoid integer, tipomovimientodescripcion text,
               empleadouniformesdetallearticulotipodescr text, estadosolicitudid integer)
LANGUAGE sql AS $$
    UPDATE inv_empleadouniformesdetalle SET estadosolicitudid = $2 WHERE empleadouniformesdetalleid = $1;
    SELECT u.empleadouniformesdetalleid, u.empleadoid, u.empleadonombrecompleto, u.areaid, u.area, u.empresaid, u.empresa,
           u.centrocostosid, u.centrocostos, u.articuloid, u.articulodescripcion, u.empleadouniformesdetallecantidad,
           to_char(u.empleadouniformesdetallefecha, 'YYYY-MM-DD'), u.empleadouniformesdetallearticulodescr,
           u.tipomovimientoid, u.tipomovimientodescripcion, u.empleadouniformesdetallearticulotipodescr, u.estadosolicitudid
      FROM inv_uniformes_empleado() u
     WHERE u.empleadouniformesdetalleid = $1
$$;

-- ===================== Devoluciones =====================
-- Entregas autorizadas del empleado en la estación con líneas aún en su poder.
CREATE FUNCTION sp_inv_empleado_devolucion(empleadoids integer, cod_gas integer)
RETURNS TABLE (movimientoid integer, solicitudid integer, empleadoid integer, empleadonombrecompleto text,
               estacionesid integer, nombre text, gasolinera integer)
LANGUAGE sql AS $$
    SELECT m.movimientoid, m.solicitudid, e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno),
           e.estacionesid, es.estacionesnombre, e.estacionesid
      FROM inv_movimiento m
      JOIN inv_empleado e ON e.empleadoid = m.empleadoid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE m.empleadoid = $1 AND e.estacionesid = $2 AND m.movimientofechaautorizada IS NOT NULL
       AND m.estadosolicitudid <> 9
       AND EXISTS (SELECT 1 FROM inv_movimientodetalle d WHERE d.movimientoid = m.movimientoid AND d.estadosolicitudid = 1)
     ORDER BY m.movimientoid
$$;

-- Líneas entregadas (1) de una entrega, que se pueden devolver.
CREATE FUNCTION sp_inv_encabezado_devolucion(empleadoid integer, movimientoid integer)
RETURNS TABLE (empleadoid integer, empleadonombrecompleto text, areaid integer, areadescripcion text, empresaid integer,
               empresanombre text, estacionesid integer, nombre text, movimientoid integer, movimientodetalleid integer,
               solicitudid integer, articuloid integer, movimientodetallearticulodescr text,
               movimientodetallearticulocantidad integer, tipomovimientoid integer, movimientodetallearticulotipodescr text,
               movimientodetallefecha timestamp, movimientofechaautorizada timestamp, movimientofechacambio timestamp,
               movimientofechamdiacambio timestamp, movimientodetalleobservaciones text, estadosolicitudid integer,
               estadosolicituddescripcion text)
LANGUAGE sql AS $$
    SELECT * FROM sp_inv_encabezado_cambio_anti($1, $2)
$$;

-- Devuelve una línea entregada: la baja de sp_inv_devolucion_articulos_eli con estado 10, y su cantidad regresa a la
-- existencia.
CREATE FUNCTION sp_inv_devolucion_articulos(movimientodetalleid integer, movimientoid integer DEFAULT NULL,
    solicitudid integer DEFAULT NULL, articulos integer DEFAULT NULL, articulosdescr text DEFAULT NULL,
    cantidadart integer DEFAULT NULL, tipoart integer DEFAULT NULL, tipoartdescr text DEFAULT NULL,
    fechasolicitud timestamp DEFAULT NULL, observaciones text DEFAULT NULL, estatus integer DEFAULT 10)
RETURNS SETOF inv_movimientodetalle
LANGUAGE plpgsql AS $$
DECLARE r inv_movimientodetalle%ROWTYPE;
BEGIN
    SELECT * INTO r FROM sp_inv_devolucion_articulos_eli($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11);
    PERFORM inv_ajustar_existencia(r.articuloid, r.movimientodetallearticulocantidad);
    RETURN NEXT r;
END $$;

-- Da de baja una línea entregada sin regresarla a la existencia (estado 9).
CREATE FUNCTION sp_inv_devolucion_articulos_eli(movimientodetalleid integer, movimientoid integer DEFAULT NULL,
    solicitudid integer DEFAULT NULL, articulos integer DEFAULT NULL, articulosdescr text DEFAULT NULL,
    cantidadart integer DEFAULT NULL, tipoart integer DEFAULT NULL, tipoartdescr text DEFAULT NULL,
    fechasolicitud timestamp DEFAULT NULL, observaciones text DEFAULT NULL, estatus integer DEFAULT 9)
RETURNS SETOF inv_movimientodetalle
LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY UPDATE inv_movimientodetalle d SET estadosolicitudid = estatus,
           movimientodetallefechabaja = coalesce(fechasolicitud, now()),
           movimientodetalleobservaciones = coalesce(observaciones, d.movimientodetalleobservaciones)
     WHERE d.movimientodetalleid = sp_inv_devolucion_articulos_eli.movimientodetalleid AND d.estadosolicitudid = 1
    RETURNING d.*;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La línea % no está entregada', sp_inv_devolucion_articulos_eli.movimientodetalleid;
    END IF;
END $$;

-- Registra la línea de devolución (estado 4) en el movimiento de la entrega.
CREATE FUNCTION sp_inv_guardar_devolucion_detalle(movimientoid integer, movimientodetalleid integer, solicitudid integer,
    articulos integer, articulosdescr text, cantidadart integer, tipoart integer, tipoartdescr text,
    fechasolicitud timestamp, observaciones text, estado integer DEFAULT 4)
RETURNS SETOF inv_movimientodetalle
LANGUAGE sql AS $$
    SELECT * FROM sp_inv_guardar_movimiento_detalle($1, $3, $4, $5, $6, $7, $8, $9, $10, $11)
$$;

-- ===================== Reportes =====================
CREATE FUNCTION sp_inv_consulta_movimiento_empleado()
RETURNS TABLE (empleadoid integer, empleadonombrecompleto text, areadescripcion text, empresaid integer, empresanombre text,
               nombre text, movimientodetalleid integer, solicitudid integer, articuloid integer,
               movimientodetallearticulodescr text, movimientodetallearticulocantidad integer, tipomovimientoid integer,
               movimientodetallearticulotipodescr text, movimientodetallefecha timestamp, movimientodetalleobservaciones text,
               estadosolicitudid integer, estadosolicituddescripcion text, movimientodetallefechacambio timestamp,
               movimientodetallefechamdiacambio timestamp, movimientodetallefechabaja timestamp,
               articulocostoprom text, articulocostoult text)
LANGUAGE sql AS $$
    SELECT e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno), a.areadescripcion,
           e.empresaid, em.empresanombre, es.estacionesnombre, d.movimientodetalleid, d.solicitudid, d.articuloid,
           d.movimientodetallearticulodescr, d.movimientodetallearticulocantidad, d.tipomovimientoid,
           d.movimientodetallearticulotipodescr, d.movimientodetallefecha, d.movimientodetalleobservaciones,
           d.estadosolicitudid, st.estadosolicituddescripcion, m.movimientofechacambio, m.movimientofechamdiacambio,
           d.movimientodetallefechabaja, ar.articulocostoprom::text, ar.articulocostoult::text
      FROM inv_movimientodetalle d
      JOIN inv_movimiento m ON m.movimientoid = d.movimientoid
      JOIN inv_empleado e ON e.empleadoid = m.empleadoid
      JOIN inv_articulo ar ON ar.articuloid = d.articuloid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = d.estadosolicitudid
      LEFT JOIN inv_area a ON a.areaid = e.areaid
      LEFT JOIN inv_empresa em ON em.empresaid = e.empresaid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     ORDER BY e.empleadoid, d.movimientodetalleid
$$;

-- Entregas (líneas autorizadas) de una estación con fecha de entrega dentro del rango (fechas ISO).
CREATE FUNCTION sp_inv_consulta_entregasmes(fecha_inicial text, fecha_final text, cod_gas integer)
RETURNS TABLE (solicitudid integer, empleadoid integer, empleadonombrecompleto text, estacionesid integer, nombre text,
               empresaid integer, empresanombre text, movimientodetallearticulodescr text,
               movimientodetallearticulocantidad integer, estadosolicituddescripcion text, solicitudfecha timestamp,
               movimientodetallefecha timestamp, gasolinera integer)
LANGUAGE sql AS $$
    SELECT s.solicitudid, e.empleadoid, concat_ws(' ', e.empleadonombre, e.empleadopaterno, e.empleadomaterno),
           e.estacionesid, es.estacionesnombre, e.empresaid, em.empresanombre, d.movimientodetallearticulodescr,
           d.movimientodetallearticulocantidad, st.estadosolicituddescripcion, s.solicitudfecha, d.movimientodetallefecha,
           e.estacionesid
      FROM inv_movimientodetalle d
      JOIN inv_movimiento m ON m.movimientoid = d.movimientoid
      JOIN inv_solicitud s ON s.solicitudid = m.solicitudid
      JOIN inv_empleado e ON e.empleadoid = m.empleadoid
      JOIN inv_estadosolicitud st ON st.estadosolicitudid = d.estadosolicitudid
      LEFT JOIN inv_empresa em ON em.empresaid = e.empresaid
      LEFT JOIN inv_estaciones es ON es.estacionesid = e.estacionesid
     WHERE d.estadosolicitudid = 1 AND e.estacionesid = $3
       AND d.movimientodetallefecha::date BETWEEN $1::date AND $2::date
     ORDER BY d.movimientodetallefecha, d.movimientodetalleid
$$;

-- Necesidad de compra por artículo para el periodo: lo que se cambiará (StockCambio) y lo que falta
-- para cubrirlo y quedar en el mínimo (StockMinimo) o en el máximo (StockMaximo).
CREATE FUNCTION sp_inv_consulta_compra_articulo(ejercicio integer, periodo integer)
RETURNS TABLE (ejercicio integer, periodo integer, articuloid integer, movimientodetallearticulodescr text,
               inventariomaximo text, inventariominimo text, stockcambio text, stockminimo text, stockmaximo text)
LANGUAGE sql AS $$
    WITH inv AS (
        SELECT i.articuloid, sum(i.inventariomaximo) AS maximo, sum(i.inventariominimo) AS minimo,
               sum(i.inventarioexistencia) AS existencia
          FROM inv_inventario i GROUP BY i.articuloid
    ), cam AS (
        SELECT d.articuloid, sum(d.movimientodetallearticulocantidad) AS cantidad
          FROM inv_movimientodetalle d JOIN inv_movimiento m ON m.movimientoid = d.movimientoid
         WHERE d.estadosolicitudid = 1 AND m.estadosolicitudid <> 9
           AND extract(year FROM m.movimientofechacambio) = $1 AND extract(month FROM m.movimientofechacambio) = $2
         GROUP BY d.articuloid
    )
    SELECT $1, $2, ar.articuloid, ar.articulodescripcion, coalesce(inv.maximo, 0)::text, coalesce(inv.minimo, 0)::text,
           coalesce(cam.cantidad, 0)::text,
           greatest(coalesce(cam.cantidad, 0) + coalesce(inv.minimo, 0) - coalesce(inv.existencia, 0), 0)::text,
           greatest(coalesce(cam.cantidad, 0) + coalesce(inv.maximo, 0) - coalesce(inv.existencia, 0), 0)::text
      FROM inv_articulo ar
      LEFT JOIN inv ON inv.articuloid = ar.articuloid
      LEFT JOIN cam ON cam.articuloid = ar.articuloid
     WHERE inv.articuloid IS NOT NULL OR cam.articuloid IS NOT NULL
     ORDER BY ar.articuloid
$$;
