-- Base TG: catálogo de estaciones (gasolineras), islas, responsables, centros de costos,
-- tipo de cambio y asignación de responsables a islas (GasolineraRepository).

CREATE TABLE Gasolineras (
    Codigo integer PRIMARY KEY,
    RFC varchar(13),
    Nombre varchar(150) NOT NULL,
    LugarExpedicion varchar(5),
    Domicilio varchar(250),
    RegimenFiscal varchar(3),
    NoEstacion varchar(20),
    CuentaTimbrado varchar(50),
    UsuarioTimbrado varchar(50),
    PasswordTimbrado varchar(50),
    UrlTimbrado varchar(250),
    Servidor varchar(100),
    BaseDatos varchar(100),
    PermisoCRE varchar(50),
    Serie varchar(10),
    Denominacion varchar(150),
    RutaVolumetricos varchar(250)
);

CREATE TABLE Islas (
    Gasolinera integer NOT NULL REFERENCES Gasolineras(Codigo),
    Codigo integer NOT NULL,
    Descripcion varchar(50) NOT NULL,
    PRIMARY KEY (Gasolinera, Codigo)
);

-- Empleados de la estación que pueden quedar como responsables de una isla.
CREATE TABLE Responsables (
    Codigo integer PRIMARY KEY,
    Gasolinera integer NOT NULL REFERENCES Gasolineras(Codigo),
    Nombre varchar(150) NOT NULL,
    Puesto varchar(50)
);

-- CentroCostosEstatus: 'A' activo, 'I' inactivo. Gasolinera: estación del centro (NULL si no es de una estación).
CREATE TABLE CentroCostos (
    CentroCostosId integer PRIMARY KEY,
    CentroCostosCodigo varchar(20) NOT NULL,
    CentroCostosDescripcion varchar(150),
    CentroCostosEstatus varchar(1) NOT NULL DEFAULT 'A',
    Gasolinera integer REFERENCES Gasolineras(Codigo)
);

-- Tipo de cambio USD -> MXN de cada estación, vigente desde Fecha.
CREATE TABLE TiposCambio (
    Gasolinera integer NOT NULL REFERENCES Gasolineras(Codigo),
    Fecha date NOT NULL,
    TC numeric(10,4) NOT NULL,
    PRIMARY KEY (Gasolinera, Fecha)
);

CREATE TABLE Asignaciones (
    Gasolinera integer NOT NULL,
    Fecha date NOT NULL,
    Turno integer NOT NULL,
    Isla integer NOT NULL,
    Responsable integer NOT NULL,
    Nombre varchar(150),
    FechaAsignacion timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (Gasolinera, Fecha, Turno, Isla)
);

CREATE FUNCTION sp_consulta_gasolineras()
RETURNS TABLE (Codigo integer, RFC text, Nombre text, LugarExpedicion text, Domicilio text, RegimenFiscal text,
               NoEstacion text, CuentaTimbrado text, UsuarioTimbrado text, PasswordTimbrado text, UrlTimbrado text,
               Servidor text, BaseDatos text, PermisoCRE text, Serie text, Denominacion text)
LANGUAGE sql STABLE AS $$
    SELECT g.Codigo, g.RFC, g.Nombre, g.LugarExpedicion, g.Domicilio, g.RegimenFiscal, g.NoEstacion,
           g.CuentaTimbrado, g.UsuarioTimbrado, g.PasswordTimbrado, g.UrlTimbrado, g.Servidor, g.BaseDatos,
           g.PermisoCRE, g.Serie, g.Denominacion
    FROM Gasolineras g
    ORDER BY g.Codigo
$$;

CREATE FUNCTION sp_consulta_gasolinera(codgas integer)
RETURNS TABLE (Codigo integer, RFC text, Nombre text, LugarExpedicion text, Domicilio text, RegimenFiscal text,
               NoEstacion text, CuentaTimbrado text, UsuarioTimbrado text, PasswordTimbrado text, UrlTimbrado text,
               Servidor text, BaseDatos text, PermisoCRE text, Serie text, Denominacion text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM sp_consulta_gasolineras() g WHERE g.Codigo = codgas
$$;

CREATE FUNCTION sp_consulta_centrocostos()
RETURNS TABLE (CentroCostosId integer, CentroCostosCodigo text, CentroCostosDescripcion text, CentroCostosEstatus text)
LANGUAGE sql STABLE AS $$
    SELECT c.CentroCostosId, c.CentroCostosCodigo, c.CentroCostosDescripcion, c.CentroCostosEstatus
    FROM CentroCostos c
    ORDER BY c.CentroCostosId
$$;

-- Centro de costos activo de una estación.
CREATE FUNCTION sp_consulta_centrocostosac(codgas integer)
RETURNS TABLE (CentroCostosId integer, CentroCostosCodigo text, CentroCostosDescripcion text, CentroCostosEstatus text)
LANGUAGE sql STABLE AS $$
    SELECT c.CentroCostosId, c.CentroCostosCodigo, c.CentroCostosDescripcion, c.CentroCostosEstatus
    FROM CentroCostos c
    WHERE c.Gasolinera = codgas AND c.CentroCostosEstatus = 'A'
    ORDER BY c.CentroCostosId
$$;

-- Tipo de cambio vigente hoy en la estación (el último con fecha no posterior a hoy).
CREATE FUNCTION sp_consulta_tipo_cambio(gasolinera integer)
RETURNS TABLE (TC numeric)
LANGUAGE sql STABLE AS $$
    SELECT t.TC
    FROM TiposCambio t
    WHERE t.Gasolinera = sp_consulta_tipo_cambio.gasolinera AND t.Fecha <= current_date
    ORDER BY t.Fecha DESC
    LIMIT 1
$$;

CREATE FUNCTION sp_consulta_responsables(gasolinera integer)
RETURNS TABLE (Codigo integer, Nombre text, Puesto text)
LANGUAGE sql STABLE AS $$
    SELECT r.Codigo, r.Nombre, r.Puesto
    FROM Responsables r
    WHERE r.Gasolinera = sp_consulta_responsables.gasolinera
    ORDER BY r.Nombre
$$;

-- Islas de la estación con sus bombas (tabla bombas de ControlGas, 02_controlgas.sql).
CREATE FUNCTION sp_consulta_islas(codigoestacion integer)
RETURNS TABLE (NoBomba integer, Descripcion text, CodigoIsla integer)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY
    SELECT DISTINCT b.nro, i.Descripcion::text, i.Codigo
    FROM Islas i
    LEFT JOIN bombas b ON b.codgas = i.Gasolinera AND b.codisl = i.Codigo
    WHERE i.Gasolinera = codigoestacion
    ORDER BY i.Codigo, b.nro;
END
$$;

-- Asigna (o reemplaza) el responsable de una isla en una estación, fecha y turno.
CREATE FUNCTION sp_asignar_vendedor(gasolinera integer, fecha text, turno integer, isla integer,
                                    responsable integer, nombre text)
RETURNS TABLE (Exitoso boolean, ErrorMensaje text, Mensaje text)
LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Islas i
                   WHERE i.Gasolinera = sp_asignar_vendedor.gasolinera AND i.Codigo = sp_asignar_vendedor.isla) THEN
        RETURN QUERY SELECT false,
            format('La isla %s no existe en la estación %s', sp_asignar_vendedor.isla, sp_asignar_vendedor.gasolinera),
            ''::text;
        RETURN;
    END IF;

    INSERT INTO Asignaciones AS a (Gasolinera, Fecha, Turno, Isla, Responsable, Nombre, FechaAsignacion)
    VALUES (sp_asignar_vendedor.gasolinera, sp_asignar_vendedor.fecha::date, sp_asignar_vendedor.turno,
            sp_asignar_vendedor.isla, sp_asignar_vendedor.responsable, sp_asignar_vendedor.nombre, now())
    ON CONFLICT ON CONSTRAINT asignaciones_pkey
    DO UPDATE SET Responsable = EXCLUDED.Responsable, Nombre = EXCLUDED.Nombre, FechaAsignacion = EXCLUDED.FechaAsignacion;

    RETURN QUERY SELECT true, ''::text, 'Asignación registrada'::text;
END
$$;

CREATE FUNCTION sp_consulta_asignaciones(gasolinera integer, fecha text, turno integer)
RETURNS TABLE (Gasolinera integer, Fecha text, Turno integer, Isla integer, Responsable integer, Nombre text,
               FechaAsignacion timestamp)
LANGUAGE sql STABLE AS $$
    SELECT a.Gasolinera, to_char(a.Fecha, 'YYYY-MM-DD'), a.Turno, a.Isla, a.Responsable, a.Nombre, a.FechaAsignacion
    FROM Asignaciones a
    WHERE a.Gasolinera = sp_consulta_asignaciones.gasolinera
      AND a.Fecha = sp_consulta_asignaciones.fecha::date
      AND a.Turno = sp_consulta_asignaciones.turno
    ORDER BY a.Isla
$$;
