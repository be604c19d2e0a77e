-- Tabulador (base TG): corte de caja por estación, fecha y turno.
-- Tablas, catálogos y una función por procedimiento que llama TabuladorRepository.
-- Usa Gasolineras e Islas (01_gasolineras.sql) y Despachos, Productos, bombas y Clientes (02_controlgas.sql).

-- Valores (formas de pago del corte). Efectivo = 1 para efectivo. FormaPago = clave SAT de la forma de pago que ControlGas
-- guarda en Despachos.datref ('@P:04' -> 4; sin datref, 1 efectivo); los dólares no salen de despachos (NULL).
-- 07_ventas.sql también usa esta tabla.
CREATE TABLE Valores (
    Codigo integer PRIMARY KEY,
    Descripcion varchar(60) NOT NULL,
    Efectivo integer NOT NULL,
    FormaPago integer
);
INSERT INTO Valores VALUES
    (1, 'Tarjeta de crédito', 0, 4),
    (2, 'Tarjeta de débito', 0, 28),
    (3, 'Vales', 0, 8),
    (4, 'Crédito', 0, 99),
    (5, 'Efectivo dólares', 1, NULL),
    (6, 'Efectivo pesos', 1, 1),
    (7, 'Cheque', 0, 2),
    (8, 'Transferencia', 0, 3);

-- Denominaciones (billetes Tipo 1, monedas Tipo 2).
CREATE TABLE Denominaciones (
    Denominacion integer PRIMARY KEY,
    Descripcion varchar(60) NOT NULL,
    Valor numeric(10,2) NOT NULL,
    Tipo integer NOT NULL,
    Moneda varchar(3) NOT NULL
);
INSERT INTO Denominaciones VALUES
    (1, 'Billete de 1000', 1000, 1, 'MXN'), (2, 'Billete de 500', 500, 1, 'MXN'),
    (3, 'Billete de 200', 200, 1, 'MXN'), (4, 'Billete de 100', 100, 1, 'MXN'),
    (5, 'Billete de 50', 50, 1, 'MXN'), (6, 'Billete de 20', 20, 1, 'MXN'),
    (7, 'Moneda de 20', 20, 2, 'MXN'), (8, 'Moneda de 10', 10, 2, 'MXN'),
    (9, 'Moneda de 5', 5, 2, 'MXN'), (10, 'Moneda de 2', 2, 2, 'MXN'),
    (11, 'Moneda de 1', 1, 2, 'MXN'), (12, 'Moneda de 0.50', 0.50, 2, 'MXN'),
    (13, 'Billete de 100 dólares', 100, 1, 'USD'), (14, 'Billete de 50 dólares', 50, 1, 'USD'),
    (15, 'Billete de 20 dólares', 20, 1, 'USD'), (16, 'Billete de 10 dólares', 10, 1, 'USD'),
    (17, 'Billete de 5 dólares', 5, 1, 'USD'), (18, 'Billete de 1 dólar', 1, 1, 'USD');

-- Estatus: 1 abierto, 2 cerrado. LimiteRecolecta: efectivo sin recolectar a partir del cual se hace una recolecta.
CREATE TABLE Tabuladores (
    Id serial PRIMARY KEY,
    CodigoEstacion integer NOT NULL,
    FechaTabular date NOT NULL,
    Turno integer NOT NULL,
    Usuario varchar(50),
    Estatus integer NOT NULL DEFAULT 1,
    FechaCreacion timestamp NOT NULL DEFAULT now(),
    FechaCierre timestamp,
    LimiteRecolecta numeric(18,2) NOT NULL DEFAULT 5000,
    UNIQUE (CodigoEstacion, FechaTabular, Turno)
);

-- Líneas (fajillas y vales/tarjetas). Estatus: 1 activa, 0 eliminada. IdRecolecta 0 = sin recolectar.
CREATE TABLE TabuladorDetalle (
    Id integer NOT NULL REFERENCES Tabuladores(Id),
    Secuencial integer NOT NULL,
    IdIsla integer NOT NULL,
    CodigoValor integer NOT NULL REFERENCES Valores(Codigo),
    Cantidad integer NOT NULL,
    Monto numeric(18,2) NOT NULL,
    Moneda varchar(3),
    TipoCambio numeric(18,4),
    Valor numeric(18,2) NOT NULL,
    Fecha timestamp NOT NULL DEFAULT now(),
    Estatus integer NOT NULL DEFAULT 1,
    Usuario varchar(50),
    FechaCambio timestamp,
    UsuarioCambio varchar(50),
    IdRecolecta integer NOT NULL DEFAULT 0,
    Despacho integer NOT NULL DEFAULT 0,
    Turno integer,
    CodigoEstacion integer,
    CodigoTar varchar(20),
    CodigoRut varchar(50),
    ValorInternoTarj varchar(50),
    ProductoId integer,
    Litros numeric(18,4),
    PRIMARY KEY (Id, Secuencial)
);

-- Recolectas. Estatus: 1 abierta, 2 cerrada.
CREATE TABLE TabuladorRecolectas (
    IdRecolecta serial PRIMARY KEY,
    IdTabulador integer NOT NULL REFERENCES Tabuladores(Id),
    CodigoValor integer NOT NULL REFERENCES Valores(Codigo),
    Fecha timestamp NOT NULL DEFAULT now(),
    Estatus integer NOT NULL DEFAULT 1
);

-- Conteo de billetes y monedas de cada recolecta.
CREATE TABLE TabuladorDenominaciones (
    Id integer NOT NULL REFERENCES Tabuladores(Id),
    IdRecolecta integer NOT NULL REFERENCES TabuladorRecolectas(IdRecolecta),
    Denominacion integer NOT NULL REFERENCES Denominaciones(Denominacion),
    Cantidad integer NOT NULL,
    TipoCambio numeric(18,4),
    PRIMARY KEY (IdRecolecta, Denominacion)
);

-- Filas de resultado de los procedimientos que tienen un parámetro con el nombre de una de sus columnas (PostgreSQL no admite
-- el mismo nombre en un parámetro y en RETURNS TABLE).
CREATE TYPE tabulador_respuesta AS (Exitoso boolean, ErrorMensaje text, Mensaje text, Id integer);
CREATE TYPE tabulador_encabezado AS (Id integer, CodigoEstacion integer, Nombre text, FechaTabular timestamp, Turno integer,
    Usuario text, Total numeric, Estatus integer, FechaCreacion timestamp, FechaCierre timestamp, LimiteRecolecta numeric);
CREATE TYPE tabulador_detalle_fila AS (Id integer, Secuencial integer, IdIsla integer, CodigoValor integer, Cantidad integer,
    Monto numeric, Moneda text, TipoCambio numeric, Valor numeric, Fecha timestamp, Estatus integer, Usuario text,
    FechaCambio timestamp, UsuarioCambio text, Isla text, CodigoValorDescripcion text, Efectivo integer, IdRecolecta integer,
    Despacho integer, Turno integer, Estacion integer, CodigoEstacion integer);
CREATE TYPE tabulador_denominacion_fila AS (Id integer, Denominacion integer, Cantidad integer, Valor numeric, Total numeric,
    Estatus integer, Descripcion text, Tipo integer, Moneda text, UsuarioCambio text, TipoCambio numeric, IdRecolecta integer);
CREATE TYPE tabulador_detalle_dto AS (Id text, Secuencial text, IdIsla text, Fecha text, CodigoEstacion text);
CREATE TYPE tabulador_ventas_mecanicas AS (Id integer, Fecha text, CodGasolinera integer, Estacion text, Turno integer,
    VentasReales text, CodIsla integer, FechaTabular text);
CREATE TYPE tabulador_ventas_electronicas AS (Id integer, FechaTabular text, CodGasolinera integer, Turno integer, CodIsla integer,
    Producto text, Bomba integer, LecturaInicialElectronica numeric, LecturaFinalElectronica numeric, ImporteLecturaElectronica numeric);

CREATE TYPE tabulador_estacion AS (EstacionId integer, EstacionDescripcion text);
CREATE TYPE tabulador_isla AS (EstacionId integer, IslaId integer, IslaDescripcion text);
CREATE TYPE tabulador_despacho AS (Fecha text, Despacho integer, Turno integer, Cantidad numeric, Monto numeric, Producto integer,
    Gasolinera integer, Litros numeric, ProductoDesc text, GasolineraDesc text);
CREATE TYPE tabulador_despachos_clientes AS (Fecha text, Codigo integer, Estacion text, Turno integer, Monto numeric, Cantidad numeric,
    CodCliente text, Cliente text, Valor text, ValorDescripcion text, CodigoIsla integer, CodEstacionDet integer, CodigoIslaDet integer,
    MontoDet numeric, FechaDet text, TurnoDet integer, Estado text);

-- ---------------------------------------------------------------- escrituras

CREATE FUNCTION sp_guardar_tabulador(codigoestacion integer, fechatabular date, turno integer, usuario text DEFAULT NULL)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id integer;
BEGIN
    SELECT t.Id INTO v_id FROM Tabuladores t
     WHERE t.CodigoEstacion = sp_guardar_tabulador.codigoestacion AND t.FechaTabular = sp_guardar_tabulador.fechatabular
       AND t.Turno = sp_guardar_tabulador.turno;
    IF v_id IS NOT NULL THEN
        RETURN QUERY SELECT false, 'Ya existe el tabulador ' || v_id || ' de la estación, fecha y turno', NULL::text, v_id;
        RETURN;
    END IF;
    INSERT INTO Tabuladores (CodigoEstacion, FechaTabular, Turno, Usuario)
    VALUES (sp_guardar_tabulador.codigoestacion, sp_guardar_tabulador.fechatabular, sp_guardar_tabulador.turno, sp_guardar_tabulador.usuario)
    RETURNING Tabuladores.Id INTO v_id;
    RETURN QUERY SELECT true, NULL::text, 'Tabulador registrado', v_id;
END $$;

CREATE FUNCTION sp_guardar_tabulador_detalle(id integer, isla integer, codigovalor integer, cantidad integer, monto numeric,
    moneda text, tipocambio numeric, valor numeric, turno integer, codigoestacion integer, usuario text DEFAULT NULL)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_estatus integer; v_sec integer;
BEGIN
    SELECT t.Estatus INTO v_estatus FROM Tabuladores t WHERE t.Id = sp_guardar_tabulador_detalle.id;
    IF v_estatus IS DISTINCT FROM 1 THEN
        RETURN QUERY SELECT false, 'El tabulador no existe o está cerrado', NULL::text, sp_guardar_tabulador_detalle.id;
        RETURN;
    END IF;
    SELECT COALESCE(max(d.Secuencial), 0) + 1 INTO v_sec FROM TabuladorDetalle d WHERE d.Id = sp_guardar_tabulador_detalle.id;
    INSERT INTO TabuladorDetalle (Id, Secuencial, IdIsla, CodigoValor, Cantidad, Monto, Moneda, TipoCambio, Valor, Usuario, Turno, CodigoEstacion)
    VALUES (sp_guardar_tabulador_detalle.id, v_sec, sp_guardar_tabulador_detalle.isla, sp_guardar_tabulador_detalle.codigovalor,
            sp_guardar_tabulador_detalle.cantidad, sp_guardar_tabulador_detalle.monto, sp_guardar_tabulador_detalle.moneda,
            sp_guardar_tabulador_detalle.tipocambio, sp_guardar_tabulador_detalle.valor, sp_guardar_tabulador_detalle.usuario,
            sp_guardar_tabulador_detalle.turno, sp_guardar_tabulador_detalle.codigoestacion);
    RETURN QUERY SELECT true, NULL::text, 'Fajilla registrada', v_sec;
END $$;

-- Línea de tarjeta/vale por despacho (Cantidad 1, Valor = Monto). Un despacho va en una sola línea activa.
-- fecha: la del despacho tal como la manda el cliente; el despacho se identifica por estación y número.
CREATE FUNCTION sp_guardar_tabulador_detalle_tar(id integer, isla integer, codigovalor integer, cantidad numeric, monto numeric,
    moneda text, tipocambio numeric, valorinternotarj text, valor numeric, usuario text, despacho integer, codigotar text,
    codigorut text, codigoestacion integer, productoid integer, turno integer, fecha text DEFAULT NULL, litros numeric DEFAULT NULL)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_estatus integer; v_sec integer; v_otro integer;
BEGIN
    SELECT t.Estatus INTO v_estatus FROM Tabuladores t WHERE t.Id = sp_guardar_tabulador_detalle_tar.id;
    IF v_estatus IS DISTINCT FROM 1 THEN
        RAISE EXCEPTION 'El tabulador no existe o está cerrado';
    END IF;
    SELECT d.Id INTO v_otro FROM TabuladorDetalle d
     WHERE d.Estatus = 1 AND d.Despacho = sp_guardar_tabulador_detalle_tar.despacho
       AND d.CodigoEstacion = sp_guardar_tabulador_detalle_tar.codigoestacion LIMIT 1;
    IF v_otro IS NOT NULL THEN
        RAISE EXCEPTION 'El despacho % ya está en el tabulador %', sp_guardar_tabulador_detalle_tar.despacho, v_otro;
    END IF;
    SELECT COALESCE(max(d.Secuencial), 0) + 1 INTO v_sec FROM TabuladorDetalle d WHERE d.Id = sp_guardar_tabulador_detalle_tar.id;
    INSERT INTO TabuladorDetalle (Id, Secuencial, IdIsla, CodigoValor, Cantidad, Monto, Moneda, TipoCambio, Valor, Usuario, Despacho,
                                  Turno, CodigoEstacion, CodigoTar, CodigoRut, ValorInternoTarj, ProductoId, Litros)
    VALUES (sp_guardar_tabulador_detalle_tar.id, v_sec, sp_guardar_tabulador_detalle_tar.isla, sp_guardar_tabulador_detalle_tar.codigovalor,
            sp_guardar_tabulador_detalle_tar.cantidad, sp_guardar_tabulador_detalle_tar.monto, sp_guardar_tabulador_detalle_tar.moneda,
            sp_guardar_tabulador_detalle_tar.tipocambio, sp_guardar_tabulador_detalle_tar.valor, sp_guardar_tabulador_detalle_tar.usuario,
            sp_guardar_tabulador_detalle_tar.despacho, sp_guardar_tabulador_detalle_tar.turno, sp_guardar_tabulador_detalle_tar.codigoestacion,
            sp_guardar_tabulador_detalle_tar.codigotar, sp_guardar_tabulador_detalle_tar.codigorut, sp_guardar_tabulador_detalle_tar.valorinternotarj,
            sp_guardar_tabulador_detalle_tar.productoid, sp_guardar_tabulador_detalle_tar.litros);
    RETURN QUERY SELECT true, NULL::text, 'Despacho ' || sp_guardar_tabulador_detalle_tar.despacho || ' registrado', v_sec;
END $$;

-- Baja lógica de una línea (libera su despacho). isla, codigovalor, despacho y turno llegan de la pantalla; la línea es (id, secuencial).
CREATE FUNCTION sp_guardar_tabulador_detalle_eliminar_tar(id integer, secuencial integer, usuariocambio text DEFAULT NULL,
    isla integer DEFAULT NULL, codigovalor integer DEFAULT NULL, despacho integer DEFAULT NULL, turno integer DEFAULT NULL)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Tabuladores t WHERE t.Id = sp_guardar_tabulador_detalle_eliminar_tar.id AND t.Estatus = 1) THEN
        RETURN QUERY SELECT false, 'El tabulador no existe o está cerrado', NULL::text, sp_guardar_tabulador_detalle_eliminar_tar.id;
        RETURN;
    END IF;
    UPDATE TabuladorDetalle d SET Estatus = 0, FechaCambio = now(), UsuarioCambio = sp_guardar_tabulador_detalle_eliminar_tar.usuariocambio
     WHERE d.Id = sp_guardar_tabulador_detalle_eliminar_tar.id AND d.Secuencial = sp_guardar_tabulador_detalle_eliminar_tar.secuencial
       AND d.Estatus = 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, 'No existe la línea ' || sp_guardar_tabulador_detalle_eliminar_tar.secuencial, NULL::text,
                            sp_guardar_tabulador_detalle_eliminar_tar.id;
        RETURN;
    END IF;
    RETURN QUERY SELECT true, NULL::text, 'Línea eliminada', sp_guardar_tabulador_detalle_eliminar_tar.secuencial;
END $$;

-- Cambia la isla de una fajilla y devuelve la línea. estacion y fecha llegan de la pantalla.
CREATE FUNCTION sp_actualizar_tabulador_islafajilla(id integer, isla integer, estacion text DEFAULT NULL, secuencial integer DEFAULT NULL, fecha text DEFAULT NULL)
RETURNS SETOF tabulador_detalle_dto LANGUAGE sql AS $$
    UPDATE TabuladorDetalle d SET IdIsla = sp_actualizar_tabulador_islafajilla.isla
      FROM Tabuladores t
     WHERE t.Id = d.Id AND d.Id = sp_actualizar_tabulador_islafajilla.id AND d.Secuencial = sp_actualizar_tabulador_islafajilla.secuencial
       AND d.Estatus = 1
    RETURNING d.Id::text, d.Secuencial::text, d.IdIsla::text, to_char(d.Fecha, 'YYYY-MM-DD HH24:MI:SS'), t.CodigoEstacion::text;
$$;

CREATE FUNCTION sp_guardar_tabulador_recolecta(id integer, codigovalor integer)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id integer;
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Tabuladores t WHERE t.Id = sp_guardar_tabulador_recolecta.id AND t.Estatus = 1) THEN
        RETURN QUERY SELECT false, 'El tabulador no existe o está cerrado', NULL::text, 0;
        RETURN;
    END IF;
    INSERT INTO TabuladorRecolectas (IdTabulador, CodigoValor) VALUES (sp_guardar_tabulador_recolecta.id, sp_guardar_tabulador_recolecta.codigovalor)
    RETURNING TabuladorRecolectas.IdRecolecta INTO v_id;
    RETURN QUERY SELECT true, NULL::text, 'Recolecta registrada', v_id;
END $$;

-- Cantidad de un billete/moneda en una recolecta (reemplaza la anterior de esa denominación).
CREATE FUNCTION sp_guardar_tabulador_denominacion(id integer, denominacion integer, cantidad integer, tipocambio numeric DEFAULT NULL, idrecolecta numeric DEFAULT 0)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    IF NOT EXISTS (SELECT 1 FROM TabuladorRecolectas r WHERE r.IdRecolecta = sp_guardar_tabulador_denominacion.idrecolecta
                      AND r.IdTabulador = sp_guardar_tabulador_denominacion.id) THEN
        RETURN QUERY SELECT false, 'No existe la recolecta ' || sp_guardar_tabulador_denominacion.idrecolecta || ' del tabulador', NULL::text, 0;
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM Denominaciones c WHERE c.Denominacion = sp_guardar_tabulador_denominacion.denominacion) THEN
        RETURN QUERY SELECT false, 'No existe la denominación ' || sp_guardar_tabulador_denominacion.denominacion, NULL::text, 0;
        RETURN;
    END IF;
    INSERT INTO TabuladorDenominaciones (Id, IdRecolecta, Denominacion, Cantidad, TipoCambio)
    VALUES (sp_guardar_tabulador_denominacion.id, sp_guardar_tabulador_denominacion.idrecolecta, sp_guardar_tabulador_denominacion.denominacion,
            sp_guardar_tabulador_denominacion.cantidad, sp_guardar_tabulador_denominacion.tipocambio)
    ON CONFLICT (IdRecolecta, Denominacion) DO UPDATE SET Cantidad = EXCLUDED.Cantidad, TipoCambio = EXCLUDED.TipoCambio;
    RETURN QUERY SELECT true, NULL::text, 'Denominación ' || sp_guardar_tabulador_denominacion.denominacion || ' registrada',
                        sp_guardar_tabulador_denominacion.idrecolecta::integer;
END $$;

-- Borra el conteo de una recolecta antes de capturarlo de nuevo.
CREATE FUNCTION sp_consulta_tabulador_recolecta_eliminar(id integer, idrecolecta integer)
RETURNS TABLE(Denominacion integer, Cantidad integer) LANGUAGE sql AS $$
    DELETE FROM TabuladorDenominaciones d
     WHERE d.Id = sp_consulta_tabulador_recolecta_eliminar.id AND d.IdRecolecta = sp_consulta_tabulador_recolecta_eliminar.idrecolecta
    RETURNING d.Denominacion, d.Cantidad;
$$;

-- Cierra la recolecta: las fajillas sin recolectar de ese valor quedan en ella.
CREATE FUNCTION sp_guardar_tabulador_recolecta_cerrar(id integer, idrecolecta numeric, codigovalor integer)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    UPDATE TabuladorRecolectas r SET Estatus = 2
     WHERE r.IdRecolecta = sp_guardar_tabulador_recolecta_cerrar.idrecolecta AND r.IdTabulador = sp_guardar_tabulador_recolecta_cerrar.id;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, 'No existe la recolecta ' || sp_guardar_tabulador_recolecta_cerrar.idrecolecta, NULL::text, 0;
        RETURN;
    END IF;
    UPDATE TabuladorDetalle d SET IdRecolecta = sp_guardar_tabulador_recolecta_cerrar.idrecolecta
     WHERE d.Id = sp_guardar_tabulador_recolecta_cerrar.id AND d.CodigoValor = sp_guardar_tabulador_recolecta_cerrar.codigovalor
       AND d.Estatus = 1 AND d.IdRecolecta = 0;
    RETURN QUERY SELECT true, NULL::text, 'Recolecta cerrada', sp_guardar_tabulador_recolecta_cerrar.idrecolecta::integer;
END $$;

CREATE FUNCTION sp_guardar_tabulador_denominacion_eliminar(id integer, denominacion integer)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    DELETE FROM TabuladorDenominaciones d
     WHERE d.Id = sp_guardar_tabulador_denominacion_eliminar.id AND d.Denominacion = sp_guardar_tabulador_denominacion_eliminar.denominacion;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, 'No hay conteo de la denominación ' || sp_guardar_tabulador_denominacion_eliminar.denominacion, NULL::text,
                            sp_guardar_tabulador_denominacion_eliminar.id;
        RETURN;
    END IF;
    RETURN QUERY SELECT true, NULL::text, 'Denominación eliminada', sp_guardar_tabulador_denominacion_eliminar.id;
END $$;

CREATE FUNCTION sp_guardar_tabulador_cierre(id integer)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    UPDATE Tabuladores t SET Estatus = 2, FechaCierre = now() WHERE t.Id = sp_guardar_tabulador_cierre.id AND t.Estatus = 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, 'El tabulador no existe o ya está cerrado', NULL::text, sp_guardar_tabulador_cierre.id;
        RETURN;
    END IF;
    RETURN QUERY SELECT true, NULL::text, 'Tabulador cerrado', sp_guardar_tabulador_cierre.id;
END $$;

CREATE FUNCTION sp_guardar_tabulador_abrir(id integer)
RETURNS SETOF tabulador_respuesta LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
    UPDATE Tabuladores t SET Estatus = 1, FechaCierre = NULL WHERE t.Id = sp_guardar_tabulador_abrir.id AND t.Estatus = 2;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, 'El tabulador no existe o ya está abierto', NULL::text, sp_guardar_tabulador_abrir.id;
        RETURN;
    END IF;
    RETURN QUERY SELECT true, NULL::text, 'Tabulador abierto', sp_guardar_tabulador_abrir.id;
END $$;

-- ---------------------------------------------------------------- lecturas del tabulador

-- Encabezados de los tabuladores. Total = suma de las líneas activas.
CREATE FUNCTION tabulador_encabezados()
RETURNS SETOF tabulador_encabezado LANGUAGE sql STABLE AS $$
    SELECT t.Id, t.CodigoEstacion, g.Nombre::text, t.FechaTabular::timestamp, t.Turno, t.Usuario::text,
           (SELECT COALESCE(sum(d.Valor), 0) FROM TabuladorDetalle d WHERE d.Id = t.Id AND d.Estatus = 1),
           t.Estatus, t.FechaCreacion, t.FechaCierre, t.LimiteRecolecta
      FROM Tabuladores t LEFT JOIN Gasolineras g ON g.Codigo = t.CodigoEstacion;
$$;

CREATE FUNCTION sp_consulta_tabuladores(codigoestacion integer, fecha date, turno integer)
RETURNS SETOF tabulador_encabezado LANGUAGE sql AS $$
    SELECT * FROM tabulador_encabezados() t
     WHERE t.CodigoEstacion = sp_consulta_tabuladores.codigoestacion AND t.FechaTabular = sp_consulta_tabuladores.fecha
       AND t.Turno = sp_consulta_tabuladores.turno
     ORDER BY t.Id;
$$;

CREATE FUNCTION sp_consulta_tabulador_encabezado(id integer)
RETURNS SETOF tabulador_encabezado LANGUAGE sql AS $$
    SELECT * FROM tabulador_encabezados() t WHERE t.Id = sp_consulta_tabulador_encabezado.id;
$$;

-- Solo líneas activas (los totales de TabuladorBusiness no filtran por estatus).
CREATE FUNCTION sp_consulta_tabulador_detalle(id integer)
RETURNS SETOF tabulador_detalle_fila LANGUAGE sql AS $$
    SELECT d.Id, d.Secuencial, d.IdIsla, d.CodigoValor, d.Cantidad, d.Monto, d.Moneda::text, d.TipoCambio, d.Valor, d.Fecha, d.Estatus,
           d.Usuario::text, d.FechaCambio, d.UsuarioCambio::text, COALESCE(i.Descripcion, 'Isla ' || d.IdIsla)::text, v.Descripcion::text,
           v.Efectivo, d.IdRecolecta, d.Despacho, d.Turno, d.CodigoEstacion, d.CodigoEstacion
      FROM TabuladorDetalle d JOIN Valores v ON v.Codigo = d.CodigoValor
      JOIN Tabuladores t ON t.Id = d.Id
      LEFT JOIN Islas i ON i.Gasolinera = t.CodigoEstacion AND i.Codigo = d.IdIsla
     WHERE d.Id = sp_consulta_tabulador_detalle.id AND d.Estatus = 1
     ORDER BY d.Secuencial;
$$;

-- Total en pesos: cantidad × valor nominal, por el tipo de cambio si es en dólares.
CREATE FUNCTION sp_consulta_tabulador_denominaciones(id integer)
RETURNS SETOF tabulador_denominacion_fila LANGUAGE sql AS $$
    SELECT d.Id, d.Denominacion, d.Cantidad, c.Valor,
           d.Cantidad * c.Valor * CASE WHEN c.Moneda = 'USD' THEN COALESCE(d.TipoCambio, 1) ELSE 1 END,
           1, c.Descripcion::text, c.Tipo, c.Moneda::text, NULL::text, d.TipoCambio, d.IdRecolecta
      FROM TabuladorDenominaciones d JOIN Denominaciones c ON c.Denominacion = d.Denominacion
     WHERE d.Id = sp_consulta_tabulador_denominaciones.id
     ORDER BY d.IdRecolecta, d.Denominacion;
$$;

CREATE FUNCTION sp_consulta_tabulador_recolecta(id integer, idrecolecta integer)
RETURNS SETOF tabulador_denominacion_fila LANGUAGE sql AS $$
    SELECT * FROM sp_consulta_tabulador_denominaciones(sp_consulta_tabulador_recolecta.id) x
     WHERE x.IdRecolecta = sp_consulta_tabulador_recolecta.idrecolecta;
$$;

CREATE FUNCTION sp_consulta_tabulador_recolectas(id integer)
RETURNS TABLE(IdRecolecta integer, IdTabulador integer, Descripcion text, Total numeric, Fecha timestamp, Estatus integer, CodigoValor integer)
LANGUAGE sql AS $$
    SELECT r.IdRecolecta, r.IdTabulador, 'Recolecta ' || r.IdRecolecta || ' ' || v.Descripcion,
           COALESCE((SELECT sum(x.Total) FROM sp_consulta_tabulador_denominaciones(r.IdTabulador) x WHERE x.IdRecolecta = r.IdRecolecta), 0),
           r.Fecha, r.Estatus, r.CodigoValor
      FROM TabuladorRecolectas r JOIN Valores v ON v.Codigo = r.CodigoValor
     WHERE r.IdTabulador = sp_consulta_tabulador_recolectas.id
     ORDER BY r.IdRecolecta;
$$;

-- Venta real por isla de los despachos de la estación, fecha y turno del tabulador (fchtrn: días desde 1899-12-31).
CREATE FUNCTION sp_consulta_tabulador_ventasmecanicas(id integer)
RETURNS SETOF tabulador_ventas_mecanicas
LANGUAGE sql AS $$
    SELECT t.Id, to_char(t.FechaTabular, 'YYYY-MM-DD'), t.CodigoEstacion, g.Nombre::text, t.Turno,
           to_char(sum(p.mto), 'FM999999999990.00'), b.codisl, to_char(t.FechaTabular, 'YYYY-MM-DD')
      FROM Tabuladores t
      JOIN Despachos p ON p.codgas = t.CodigoEstacion AND date '1899-12-31' + p.fchtrn = t.FechaTabular AND p.nrotur = t.Turno
      JOIN bombas b ON b.codgas = p.codgas AND b.nro = p.nrobom
      LEFT JOIN Gasolineras g ON g.Codigo = t.CodigoEstacion
     WHERE t.Id = sp_consulta_tabulador_ventasmecanicas.id
     GROUP BY t.Id, t.FechaTabular, t.CodigoEstacion, g.Nombre, t.Turno, b.codisl
     ORDER BY b.codisl;
$$;

-- Lecturas electrónicas por bomba y producto: litros acumulados de la bomba antes del turno y al final, importe del turno.
CREATE FUNCTION sp_consulta_tabulador_ventasmec2(id integer)
RETURNS SETOF tabulador_ventas_electronicas LANGUAGE sql AS $$
    SELECT t.Id, to_char(t.FechaTabular, 'YYYY-MM-DD'), t.CodigoEstacion, t.Turno, b.codisl, pr.den::text, p.nrobom,
           COALESCE(sum(p.can) FILTER (WHERE NOT turno_actual), 0), sum(p.can), sum(p.mto) FILTER (WHERE turno_actual)
      FROM Tabuladores t
      JOIN LATERAL (SELECT d.*, (date '1899-12-31' + d.fchtrn = t.FechaTabular AND d.nrotur = t.Turno) AS turno_actual
                      FROM Despachos d
                     WHERE d.codgas = t.CodigoEstacion
                       AND (date '1899-12-31' + d.fchtrn < t.FechaTabular
                            OR (date '1899-12-31' + d.fchtrn = t.FechaTabular AND d.nrotur <= t.Turno))) p ON true
      JOIN bombas b ON b.codgas = p.codgas AND b.nro = p.nrobom
      JOIN Productos pr ON pr.cod = p.codprd
     WHERE t.Id = sp_consulta_tabulador_ventasmec2.id
     GROUP BY t.Id, t.FechaTabular, t.CodigoEstacion, t.Turno, b.codisl, pr.den, p.nrobom
    HAVING bool_or(turno_actual)
     ORDER BY p.nrobom, pr.den;
$$;

-- Lo recibido en dólares en el tabulador, por valor (Monto en dólares: denominación x cantidad de cada línea).
CREATE FUNCTION sp_consulta_tabulador_dolares(id integer)
RETURNS TABLE(Fecha text, CodGasolinera integer, Estacion text, Turno integer, Monto numeric, ValorDescripcion text) LANGUAGE sql AS $$
    SELECT to_char(t.FechaTabular, 'YYYY-MM-DD'), t.CodigoEstacion, g.Nombre::text, t.Turno, sum(d.Monto * d.Cantidad), v.Descripcion::text
      FROM Tabuladores t
      JOIN TabuladorDetalle d ON d.Id = t.Id AND d.Estatus = 1 AND d.Moneda = 'USD'
      JOIN Valores v ON v.Codigo = d.CodigoValor
      LEFT JOIN Gasolineras g ON g.Codigo = t.CodigoEstacion
     WHERE t.Id = sp_consulta_tabulador_dolares.id
     GROUP BY t.FechaTabular, t.CodigoEstacion, g.Nombre, t.Turno, v.Descripcion
     ORDER BY v.Descripcion;
$$;

-- ---------------------------------------------------------------- catálogos

CREATE FUNCTION sp_consulta_denominaciones()
RETURNS SETOF tabulador_denominacion_fila LANGUAGE sql AS $$
    SELECT 0, c.Denominacion, 0, c.Valor, 0::numeric, 1, c.Descripcion::text, c.Tipo, c.Moneda::text, NULL::text, NULL::numeric, 0
      FROM Denominaciones c ORDER BY c.Denominacion;
$$;

-- Valor: 1 si es efectivo (se cuenta en fajillas y recolectas), 0 si no.
CREATE FUNCTION sp_consulta_valores()
RETURNS TABLE(Codigo integer, Descripcion text, Valor integer) LANGUAGE sql AS $$
    SELECT v.Codigo, v.Descripcion::text, v.Efectivo FROM Valores v ORDER BY v.Codigo;
$$;

-- Botones de tarjetas y vales: los valores que no son efectivo; ValorTarj = clave de forma de pago de ControlGas.
CREATE FUNCTION sp_consulta_tab_button()
RETURNS TABLE(ValorCodigo integer, ValorDescripcion text, ValorTarj text) LANGUAGE sql AS $$
    SELECT v.Codigo, v.Descripcion::text, '@P:' || lpad(v.FormaPago::text, 2, '0') FROM Valores v WHERE v.Efectivo = 0 ORDER BY v.Codigo;
$$;

CREATE FUNCTION sp_consulta_tab_valores(valorid integer)
RETURNS TABLE(ValorCodigo integer, ValorDescripcion text, ValorTarj text) LANGUAGE sql AS $$
    SELECT v.Codigo, v.Descripcion::text, '@P:' || lpad(v.FormaPago::text, 2, '0') FROM Valores v WHERE v.Codigo = sp_consulta_tab_valores.valorid;
$$;

CREATE FUNCTION sp_consulta_tab_valores_estacion(estacionid integer)
RETURNS SETOF tabulador_estacion LANGUAGE sql AS $$
    SELECT g.Codigo, g.Nombre::text FROM Gasolineras g WHERE g.Codigo = sp_consulta_tab_valores_estacion.estacionid;
$$;

-- Islas de la estación; islaid 0 = todas.
CREATE FUNCTION sp_consulta_tab_valores_isla(estacionid integer, islaid integer DEFAULT 0)
RETURNS SETOF tabulador_isla LANGUAGE sql AS $$
    SELECT i.Gasolinera, i.Codigo, i.Descripcion::text FROM Islas i
     WHERE i.Gasolinera = sp_consulta_tab_valores_isla.estacionid
       AND (sp_consulta_tab_valores_isla.islaid = 0 OR i.Codigo = sp_consulta_tab_valores_isla.islaid)
     ORDER BY i.Codigo;
$$;

-- ---------------------------------------------------------------- despachos y ventas (ControlGas)
-- Valor de un despacho: el de Valores cuya FormaPago es la clave de datref ('@P:04' -> 4); sin datref, efectivo (1).

-- Despachos de la estación, periodo y turno que no están en una línea activa de algún tabulador.
CREATE FUNCTION sp_consulta_tabulador_desp(fecha_inicial date, fecha_final date, cod_gas integer, turno integer)
RETURNS SETOF tabulador_despacho LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + p.fchtrn, 'YYYY-MM-DD') || ' ' || to_char(p.hratrn / 100, 'FM00') || ':' || to_char(p.hratrn % 100, 'FM00'),
           p.nrotrn, p.nrotur, p.can, p.mto, p.codprd, p.codgas, p.can, pr.den::text, g.Nombre::text
      FROM Despachos p
      JOIN Productos pr ON pr.cod = p.codprd
      LEFT JOIN Gasolineras g ON g.Codigo = p.codgas
     WHERE p.codgas = sp_consulta_tabulador_desp.cod_gas AND p.nrotur = sp_consulta_tabulador_desp.turno
       AND date '1899-12-31' + p.fchtrn BETWEEN sp_consulta_tabulador_desp.fecha_inicial AND sp_consulta_tabulador_desp.fecha_final
       AND NOT EXISTS (SELECT 1 FROM TabuladorDetalle d WHERE d.Estatus = 1 AND d.CodigoEstacion = p.codgas AND d.Despacho = p.nrotrn)
     ORDER BY p.nrotrn;
$$;

-- Venta por día y forma de pago de una isla (Monto como texto).
CREATE FUNCTION sp_consulta_tabulador_formapago(fecha_inicial date, fecha_final date, cod_gas integer, turno integer, isla integer)
RETURNS TABLE(Fecha text, Valor integer, Monto text, ValorDescripcion text) LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + p.fchtrn, 'YYYY-MM-DD'), COALESCE(v.Codigo, 0), to_char(sum(p.mto), 'FM999999999990.00'),
           COALESCE(v.Descripcion, 'Forma de pago ' || p.datref)::text
      FROM Despachos p
      JOIN bombas b ON b.codgas = p.codgas AND b.nro = p.nrobom
      LEFT JOIN Valores v ON v.FormaPago = COALESCE(replace(p.datref, '@P:', '')::integer, 1)
     WHERE p.codgas = sp_consulta_tabulador_formapago.cod_gas AND p.nrotur = sp_consulta_tabulador_formapago.turno
       AND b.codisl = sp_consulta_tabulador_formapago.isla
       AND date '1899-12-31' + p.fchtrn BETWEEN sp_consulta_tabulador_formapago.fecha_inicial AND sp_consulta_tabulador_formapago.fecha_final
     GROUP BY p.fchtrn, v.Codigo, v.Descripcion, p.datref
     ORDER BY 1, 2;
$$;

-- Despachos de una forma de pago de una isla con su cliente, y la línea de tabulador que los ampara (Estado Tabulado/Pendiente).
CREATE FUNCTION sp_consulta_tabulador_clientes(fecha_inicial date, fecha_final date, cod_gas integer, turno integer, isla integer, valor integer)
RETURNS SETOF tabulador_despachos_clientes LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + p.fchtrn, 'YYYY-MM-DD'), p.nrotrn, g.Nombre::text, p.nrotur, p.mto, p.can, p.codcli::text,
           COALESCE(c.den, 'Público en general')::text, v.Codigo::text, v.Descripcion::text, b.codisl,
           d.CodigoEstacion, d.IdIsla, d.Valor, to_char(t.FechaTabular, 'YYYY-MM-DD'), t.Turno,
           CASE WHEN d.Id IS NULL THEN 'Pendiente' ELSE 'Tabulado' END
      FROM Despachos p
      JOIN bombas b ON b.codgas = p.codgas AND b.nro = p.nrobom
      JOIN Valores v ON v.FormaPago = COALESCE(replace(p.datref, '@P:', '')::integer, 1)
      LEFT JOIN Clientes c ON c.cod = p.codcli
      LEFT JOIN Gasolineras g ON g.Codigo = p.codgas
      LEFT JOIN TabuladorDetalle d ON d.Estatus = 1 AND d.CodigoEstacion = p.codgas AND d.Despacho = p.nrotrn
      LEFT JOIN Tabuladores t ON t.Id = d.Id
     WHERE p.codgas = sp_consulta_tabulador_clientes.cod_gas AND p.nrotur = sp_consulta_tabulador_clientes.turno
       AND b.codisl = sp_consulta_tabulador_clientes.isla AND v.Codigo = sp_consulta_tabulador_clientes.valor
       AND date '1899-12-31' + p.fchtrn BETWEEN sp_consulta_tabulador_clientes.fecha_inicial AND sp_consulta_tabulador_clientes.fecha_final
     ORDER BY p.nrotrn;
$$;

-- Venta por isla (despachos del periodo) frente a lo tabulado en esa isla (tabuladores desde fecha_inicio2 hasta fecha_final).
CREATE FUNCTION sp_consulta_tabulador_ventasisla(fecha_inicial date, fecha_final date, fecha_inicio2 date, cod_gas integer, turno integer)
RETURNS SETOF tabulador_despachos_clientes LANGUAGE sql AS $$
    WITH v AS (
        SELECT b.codisl, sum(p.mto) AS mto, sum(p.can) AS can
          FROM Despachos p JOIN bombas b ON b.codgas = p.codgas AND b.nro = p.nrobom
         WHERE p.codgas = sp_consulta_tabulador_ventasisla.cod_gas AND p.nrotur = sp_consulta_tabulador_ventasisla.turno
           AND date '1899-12-31' + p.fchtrn BETWEEN sp_consulta_tabulador_ventasisla.fecha_inicial AND sp_consulta_tabulador_ventasisla.fecha_final
         GROUP BY b.codisl),
    tb AS (
        SELECT d.IdIsla, sum(d.Valor) AS valor
          FROM Tabuladores t JOIN TabuladorDetalle d ON d.Id = t.Id AND d.Estatus = 1
         WHERE t.CodigoEstacion = sp_consulta_tabulador_ventasisla.cod_gas AND t.Turno = sp_consulta_tabulador_ventasisla.turno
           AND t.FechaTabular BETWEEN sp_consulta_tabulador_ventasisla.fecha_inicio2 AND sp_consulta_tabulador_ventasisla.fecha_final
         GROUP BY d.IdIsla)
    SELECT to_char(sp_consulta_tabulador_ventasisla.fecha_inicial, 'YYYY-MM-DD'), sp_consulta_tabulador_ventasisla.cod_gas, g.Nombre::text,
           sp_consulta_tabulador_ventasisla.turno, COALESCE(v.mto, 0), COALESCE(v.can, 0), NULL::text, NULL::text, NULL::text, NULL::text,
           COALESCE(v.codisl, tb.IdIsla), sp_consulta_tabulador_ventasisla.cod_gas, COALESCE(tb.IdIsla, v.codisl), COALESCE(tb.valor, 0),
           to_char(sp_consulta_tabulador_ventasisla.fecha_final, 'YYYY-MM-DD'), sp_consulta_tabulador_ventasisla.turno,
           CASE WHEN COALESCE(v.mto, 0) = COALESCE(tb.valor, 0) THEN 'Cuadra' ELSE 'Diferencia' END
      FROM v FULL JOIN tb ON tb.IdIsla = v.codisl
      LEFT JOIN Gasolineras g ON g.Codigo = sp_consulta_tabulador_ventasisla.cod_gas
     ORDER BY COALESCE(v.codisl, tb.IdIsla);
$$;
