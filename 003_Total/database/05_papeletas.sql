-- Papeletas de depósito, clientes del programa de lealtad y lecturas de bombas (base TG).
-- Procedimientos de PapeletaRepository, LealtadReporitory y LecturaRepository.
-- Usa Gasolineras, Islas y TiposCambio (01_gasolineras.sql), Productos y dbo.CantidadConLetra (02_controlgas.sql).

-- Papeletas ------------------------------------------------------------------------------------

CREATE TABLE TiposImporte (
    IdTipoImporte integer PRIMARY KEY,
    Descripcion varchar(50) NOT NULL
);
INSERT INTO TiposImporte VALUES (1, 'Moneda nacional'), (2, 'Dólares');

-- Efectivo contado en un turno que se deposita en el banco (lo escribe el corte de la estación).
-- CodigoValor: valor del corte (6 efectivo pesos, 5 efectivo dólares); Monto en la moneda de IdTipoImporte.
CREATE TABLE ValoresTurno (
    CodigoEstacion integer NOT NULL REFERENCES Gasolineras(Codigo),
    Fecha date NOT NULL,
    Turno integer NOT NULL,
    CodigoValor integer NOT NULL,
    IdTipoImporte integer NOT NULL REFERENCES TiposImporte(IdTipoImporte),
    Cantidad numeric(18,2) NOT NULL,
    Monto numeric(18,2) NOT NULL,
    PRIMARY KEY (CodigoEstacion, Fecha, Turno, CodigoValor)
);

-- Cuenta bancaria en la que deposita cada estación cada tipo de importe.
CREATE TABLE CuentasBancarias (
    CodigoEstacion integer NOT NULL REFERENCES Gasolineras(Codigo),
    IdTipoImporte integer NOT NULL REFERENCES TiposImporte(IdTipoImporte),
    NombreBanco varchar(100) NOT NULL,
    NumeroCuenta varchar(30) NOT NULL,
    DireccionBanco varchar(250),
    PRIMARY KEY (CodigoEstacion, IdTipoImporte)
);

CREATE TABLE Papeletas (
    FolioPapeleta serial PRIMARY KEY,
    CodigoEstacion integer NOT NULL REFERENCES Gasolineras(Codigo),
    IdTipoImporte integer NOT NULL REFERENCES TiposImporte(IdTipoImporte),
    FechaValores date NOT NULL,
    Turno integer NOT NULL,
    TipoCambio numeric(10,4) NOT NULL,
    ImporteMN numeric(18,2) NOT NULL,
    ImporteUSD numeric(18,2) NOT NULL,
    ImporteUSDaMN numeric(18,2) NOT NULL,
    ImporteTotalMN numeric(18,2) NOT NULL,
    NumeroRemision varchar(50),
    Selladora varchar(50),
    Fajillas integer NOT NULL,
    Encargado varchar(150),
    IdUsuario integer,
    FechaRegistro timestamp NOT NULL DEFAULT now(),
    UNIQUE (CodigoEstacion, FechaValores, Turno, IdTipoImporte)
);

-- Reimpresiones de una papeleta con el nuevo número de remisión.
CREATE TABLE PapeletaReimpresiones (
    Id serial PRIMARY KEY,
    FolioPapeleta integer NOT NULL REFERENCES Papeletas(FolioPapeleta),
    NumeroRemision varchar(50) NOT NULL,
    Notas text,
    Fecha timestamp NOT NULL DEFAULT now()
);

-- Importe en letras en dólares, a partir del texto en pesos de dbo.CantidadConLetra.
CREATE FUNCTION papeleta_letra_usd(monto numeric) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT replace(replace(replace(dbo.CantidadConLetra(monto), 'PESOS', 'DÓLARES'), 'PESO', 'DÓLAR'), 'M.N.', 'USD');
$$;

CREATE FUNCTION sp_consultar_tipos_importe()
RETURNS TABLE("IdTipoImporte" integer, "Descripcion" text)
LANGUAGE sql AS $$
    SELECT t.IdTipoImporte, t.Descripcion FROM TiposImporte t ORDER BY t.IdTipoImporte;
$$;

-- Valores del turno para armar la papeleta; TipoCambio: el vigente de la estación en la fecha.
CREATE FUNCTION sp_consulta_papeleta_valores(fecha text, turno integer, codigoestacion integer)
RETURNS TABLE("CodigoEstacion" integer, "Turno" integer, "FechaValores" timestamp, "CodigoValor" integer, "DescMoneda" text,
              "IdTipoImporte" integer, "Cantidad" double precision, "Monto" numeric, "TipoCambio" numeric)
LANGUAGE sql AS $$
    SELECT v.CodigoEstacion, v.Turno, v.Fecha::timestamp, v.CodigoValor, t.Descripcion, v.IdTipoImporte, v.Cantidad::float8, v.Monto,
           (SELECT c.TC FROM TiposCambio c WHERE c.Gasolinera = v.CodigoEstacion AND c.Fecha <= v.Fecha ORDER BY c.Fecha DESC LIMIT 1)
    FROM ValoresTurno v JOIN TiposImporte t ON t.IdTipoImporte = v.IdTipoImporte
    WHERE v.CodigoEstacion = $3 AND v.Fecha = $1::date AND v.Turno = $2
    ORDER BY v.IdTipoImporte, v.CodigoValor;
$$;

-- Registra la papeleta de un tipo de importe de la estación, fecha y turno: el importe es la suma de los
-- valores del turno en esa moneda (los dólares también en pesos con el tipo de cambio). Una por estación,
-- fecha, turno y tipo de importe.
CREATE FUNCTION sp_guardar_papeleta(codigoestacion integer, idtipoimporte integer, numeroremision text, turno integer,
                                    tipocambio numeric, encargado text, selladora text, fajillas integer, fechavalores text,
                                    idusuario integer DEFAULT NULL)
RETURNS TABLE("FolioPapeleta" integer, "Exitoso" boolean, "ErrorMensaje" text, "Mensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vfecha date := fechavalores::date;
    vimporte numeric;
    vfolio integer;
BEGIN
    IF NOT EXISTS (SELECT 1 FROM TiposImporte t WHERE t.IdTipoImporte = idtipoimporte) THEN
        RETURN QUERY SELECT 0, false, format('No existe el tipo de importe %s', idtipoimporte), NULL::text;
        RETURN;
    END IF;
    SELECT p.FolioPapeleta INTO vfolio FROM Papeletas p
    WHERE p.CodigoEstacion = codigoestacion AND p.FechaValores = vfecha AND p.Turno = turno AND p.IdTipoImporte = idtipoimporte;
    IF FOUND THEN
        RETURN QUERY SELECT vfolio, false,
            format('Ya existe la papeleta %s de la estación %s, fecha %s, turno %s', vfolio, codigoestacion, vfecha, turno), NULL::text;
        RETURN;
    END IF;
    SELECT sum(v.Monto) INTO vimporte FROM ValoresTurno v
    WHERE v.CodigoEstacion = codigoestacion AND v.Fecha = vfecha AND v.Turno = turno AND v.IdTipoImporte = idtipoimporte;
    IF coalesce(vimporte, 0) <= 0 THEN
        RETURN QUERY SELECT 0, false,
            format('No hay valores que depositar en la estación %s, fecha %s, turno %s', codigoestacion, vfecha, turno), NULL::text;
        RETURN;
    END IF;
    INSERT INTO Papeletas AS p (CodigoEstacion, IdTipoImporte, FechaValores, Turno, TipoCambio, ImporteMN, ImporteUSD,
                                ImporteUSDaMN, ImporteTotalMN, NumeroRemision, Selladora, Fajillas, Encargado, IdUsuario)
    SELECT codigoestacion, idtipoimporte, vfecha, turno, tipocambio, x.mn, x.usd, x.usdmn, x.mn + x.usdmn,
           numeroremision, selladora, fajillas, encargado, idusuario
    FROM (SELECT CASE WHEN idtipoimporte = 1 THEN vimporte ELSE 0 END AS mn,
                 CASE WHEN idtipoimporte = 2 THEN vimporte ELSE 0 END AS usd,
                 CASE WHEN idtipoimporte = 2 THEN round(vimporte * tipocambio, 2) ELSE 0 END AS usdmn) x
    RETURNING p.FolioPapeleta INTO vfolio;
    RETURN QUERY SELECT vfolio, true, NULL::text, NULL::text;
END $$;

CREATE TYPE papeleta_vista AS (
    FolioPapeleta integer, CodigoEstacion integer, IdTipoImporte integer, Descripcion text, Turno integer, TipoCambio numeric,
    ImporteMN numeric, ImporteUSD numeric, ImporteUSDaMN numeric, ImporteTotalMN numeric, NumeroRemision text, Selladora text,
    Fajillas integer, Encargado text, IdUsuario integer, FechaRegistro text, FechaValores timestamp, FechaValoresTexto text,
    NombreEstacion text, DireccionEstacion text, NombreBanco text, NumeroCuenta text, DireccionBanco text,
    ImporteMNLetra text, ImporteUSDLetra text, ImporteUSDaMNLetra text, ImporteTotalLetra text);

-- Papeletas con lo que lleva la impresión: estación, banco e importes en letra.
CREATE FUNCTION papeletas_vista() RETURNS SETOF papeleta_vista LANGUAGE sql STABLE AS $$
    SELECT p.FolioPapeleta, p.CodigoEstacion, p.IdTipoImporte, t.Descripcion::text, p.Turno, p.TipoCambio,
           p.ImporteMN, p.ImporteUSD, p.ImporteUSDaMN, p.ImporteTotalMN, p.NumeroRemision::text, p.Selladora::text,
           p.Fajillas, p.Encargado::text, p.IdUsuario, to_char(p.FechaRegistro, 'YYYY-MM-DD HH24:MI:SS'),
           p.FechaValores::timestamp, to_char(p.FechaValores, 'YYYY-MM-DD'),
           g.Nombre::text, g.Domicilio::text, c.NombreBanco::text, c.NumeroCuenta::text, c.DireccionBanco::text,
           dbo.CantidadConLetra(p.ImporteMN)::text, papeleta_letra_usd(p.ImporteUSD),
           dbo.CantidadConLetra(p.ImporteUSDaMN)::text, dbo.CantidadConLetra(p.ImporteTotalMN)::text
    FROM Papeletas p
    JOIN TiposImporte t ON t.IdTipoImporte = p.IdTipoImporte
    JOIN Gasolineras g ON g.Codigo = p.CodigoEstacion
    LEFT JOIN CuentasBancarias c ON c.CodigoEstacion = p.CodigoEstacion AND c.IdTipoImporte = p.IdTipoImporte;
$$;

CREATE FUNCTION sp_consulta_papeleta(foliopapeleta integer)
RETURNS SETOF papeleta_vista LANGUAGE sql AS $$
    SELECT * FROM papeletas_vista() v WHERE v.FolioPapeleta = $1;
$$;

-- Papeletas de la estación con fecha de valores entre fechainicio y fechafin (días completos);
-- foliopapeleta y turno NULL o 0: todos.
CREATE FUNCTION sp_consulta_papeletas(codigoestacion integer, foliopapeleta integer DEFAULT NULL, turno integer DEFAULT NULL,
                                      fechainicio timestamp DEFAULT NULL, fechafin timestamp DEFAULT NULL)
RETURNS SETOF papeleta_vista LANGUAGE sql AS $$
    SELECT * FROM papeletas_vista() v
    WHERE v.CodigoEstacion = $1 AND (coalesce($2, 0) = 0 OR v.FolioPapeleta = $2) AND (coalesce($3, 0) = 0 OR v.Turno = $3)
      AND v.FechaValores::date BETWEEN $4::date AND $5::date
    ORDER BY v.FolioPapeleta;
$$;

CREATE FUNCTION sp_guardar_papeleta_reimpresion(foliopapeleta integer, numeroremision text, notas text DEFAULT NULL)
RETURNS TABLE("Exitoso" boolean, "ErrorMensaje" text, "Mensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF coalesce(trim(numeroremision), '') = '' THEN
        RETURN QUERY SELECT false, 'El número de remisión es obligatorio'::text, NULL::text;
        RETURN;
    END IF;
    UPDATE Papeletas p SET NumeroRemision = trim(numeroremision) WHERE p.FolioPapeleta = foliopapeleta;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, format('No existe la papeleta %s', foliopapeleta), NULL::text;
        RETURN;
    END IF;
    INSERT INTO PapeletaReimpresiones (FolioPapeleta, NumeroRemision, Notas) VALUES (foliopapeleta, trim(numeroremision), notas);
    RETURN QUERY SELECT true, NULL::text, 'Reimpresión registrada'::text;
END $$;

-- Lealtad -------------------------------------------------------------------------------------

-- Clientes del programa de lealtad, con los campos de cliente de ControlGas.
CREATE TABLE LealtadClientes (
    cod integer PRIMARY KEY,
    den varchar(200) NOT NULL,
    dom varchar(200),
    col varchar(100),
    del varchar(100),
    ciu varchar(100),
    est varchar(100),
    tel varchar(20),
    rfc varchar(20),
    codext integer,
    codval integer
);

CREATE TYPE lealtad_respuesta AS (cod integer, Exitoso boolean, ErrorMensaje text, Mensaje text);

-- cod 0: alta con el siguiente código; si no, alta o actualización con ese código.
CREATE FUNCTION sp_guardar_lealtad_clientes(cod integer, den text, dom text DEFAULT NULL, col text DEFAULT NULL,
                                            del text DEFAULT NULL, ciu text DEFAULT NULL, est text DEFAULT NULL,
                                            tel text DEFAULT NULL, rfc text DEFAULT NULL, codext integer DEFAULT NULL,
                                            codval integer DEFAULT NULL)
RETURNS SETOF lealtad_respuesta
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vcod integer := coalesce(cod, 0);
BEGIN
    IF coalesce(trim(den), '') = '' THEN
        RETURN QUERY SELECT vcod, false, 'El nombre del cliente es obligatorio'::text, NULL::text;
        RETURN;
    END IF;
    IF vcod = 0 THEN
        SELECT coalesce(max(l.cod), 0) + 1 INTO vcod FROM LealtadClientes l;
    END IF;
    INSERT INTO LealtadClientes AS l VALUES (vcod, trim(den), dom, col, del, ciu, est, tel, upper(rfc), codext, codval)
    ON CONFLICT ON CONSTRAINT lealtadclientes_pkey DO UPDATE
    SET den = EXCLUDED.den, dom = EXCLUDED.dom, col = EXCLUDED.col, del = EXCLUDED.del, ciu = EXCLUDED.ciu,
        est = EXCLUDED.est, tel = EXCLUDED.tel, rfc = EXCLUDED.rfc, codext = EXCLUDED.codext, codval = EXCLUDED.codval;
    RETURN QUERY SELECT vcod, true, NULL::text, NULL::text;
END $$;

-- Lecturas -------------------------------------------------------------------------------------

-- Lecturas de cada bomba y producto por estación, fecha y turno: las electrónicas (con el importe) las
-- escribe ControlGas; las mecánicas se capturan con sp_actualizar_lectura (NULL mientras no se capturan).
CREATE TABLE Lecturas (
    Id serial PRIMARY KEY,
    CodigoEstacion integer NOT NULL REFERENCES Gasolineras(Codigo),
    Fecha date NOT NULL,
    Turno integer NOT NULL,
    CodIsla integer NOT NULL,
    Bomba integer NOT NULL,
    CodProducto integer NOT NULL,
    LecturaInicialElectronica numeric(18,3) NOT NULL,
    LecturaFinalElectronica numeric(18,3) NOT NULL,
    ImporteLecturaElectronica numeric(18,2) NOT NULL,
    LecturaInicialMecanica numeric(18,3),
    LecturaFinalMecanica numeric(18,3),
    FechaActualizacion timestamp,
    UNIQUE (CodigoEstacion, Fecha, Turno, CodIsla, Bomba, CodProducto)
);

-- Lecturas de la estación, fecha y turno; con idtabulador (> 0) las de la estación, fecha y turno de ese
-- tabulador (Tabuladores, 06_tabulador.sql). Litros vendidos = final - inicial de cada juego de lecturas.
CREATE FUNCTION sp_consulta_lecturas(codigoestacion integer DEFAULT 0, fecha text DEFAULT NULL, turno integer DEFAULT 0,
                                     idtabulador integer DEFAULT 0)
RETURNS TABLE("Id" integer, "Gasolinera" integer, "CodigoEstacion" integer, "Fecha" text, "Turno" integer, "IdTabulador" integer,
              "CodIsla" integer, "Isla" text, "Bomba" integer, "CodProducto" integer, "Producto" text,
              "LecturaInicialElectronica" numeric, "LecturaFinalElectronica" numeric, "LitrosVendidosElectronica" numeric,
              "LecturaInicialMecanica" numeric, "LecturaFinalMecanica" numeric, "LitrosVendidosMecanica" numeric,
              "ImporteLecturaElectronica" numeric, "DiferenciaLitros" numeric, "CapturaFinal" integer, "FechaActualizacion" timestamp)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vestacion integer := codigoestacion;
    vfecha date := nullif(fecha, '')::date;
    vturno integer := turno;
BEGIN
    IF coalesce(idtabulador, 0) > 0 THEN
        SELECT t.CodigoEstacion, t.FechaTabular, t.Turno INTO vestacion, vfecha, vturno FROM Tabuladores t WHERE t.Id = idtabulador;
    END IF;
    RETURN QUERY
    SELECT l.Id, l.CodigoEstacion, l.CodigoEstacion, to_char(l.Fecha, 'YYYY-MM-DD'), l.Turno,
           coalesce((SELECT t.Id FROM Tabuladores t
                     WHERE t.CodigoEstacion = l.CodigoEstacion AND t.FechaTabular = l.Fecha AND t.Turno = l.Turno), 0),
           l.CodIsla, i.Descripcion::text, l.Bomba, l.CodProducto, p.den::text,
           l.LecturaInicialElectronica, l.LecturaFinalElectronica, x.electronica,
           coalesce(l.LecturaInicialMecanica, 0), coalesce(l.LecturaFinalMecanica, 0), x.mecanica,
           l.ImporteLecturaElectronica, x.electronica - x.mecanica,
           CASE WHEN l.LecturaFinalMecanica IS NULL THEN 0 ELSE 1 END, l.FechaActualizacion
    FROM Lecturas l
    CROSS JOIN LATERAL (SELECT l.LecturaFinalElectronica - l.LecturaInicialElectronica AS electronica,
                               coalesce(l.LecturaFinalMecanica - l.LecturaInicialMecanica, 0) AS mecanica) x
    LEFT JOIN Islas i ON i.Gasolinera = l.CodigoEstacion AND i.Codigo = l.CodIsla
    LEFT JOIN Productos p ON p.cod = l.CodProducto
    WHERE l.CodigoEstacion = vestacion AND l.Fecha = vfecha AND l.Turno = vturno
    ORDER BY l.CodIsla, l.Bomba, l.CodProducto;
END $$;

-- Captura de la lectura mecánica de una bomba y producto: campo 1 la inicial, 2 la final, otro valor ambas.
CREATE FUNCTION sp_actualizar_lectura(codigoestacion integer, bomba integer, fecha text, turno integer, codisla integer,
                                      codproducto integer, lecturainicialmecanica numeric DEFAULT NULL,
                                      lecturafinalmecanica numeric DEFAULT NULL, campo integer DEFAULT 0)
RETURNS TABLE("CodProducto" integer, "Exitoso" boolean, "ErrorMensaje" text, "Mensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    l Lecturas%ROWTYPE;
BEGIN
    SELECT * INTO l FROM Lecturas x
    WHERE x.CodigoEstacion = codigoestacion AND x.Fecha = fecha::date AND x.Turno = turno AND x.CodIsla = codisla
      AND x.Bomba = bomba AND x.CodProducto = codproducto;
    IF NOT FOUND THEN
        RETURN QUERY SELECT codproducto, false,
            format('No existe la lectura de la bomba %s, producto %s (estación %s, fecha %s, turno %s)',
                   bomba, codproducto, codigoestacion, fecha::date, turno), NULL::text;
        RETURN;
    END IF;
    IF campo IS DISTINCT FROM 2 THEN
        l.LecturaInicialMecanica := lecturainicialmecanica;
    END IF;
    IF campo IS DISTINCT FROM 1 THEN
        l.LecturaFinalMecanica := lecturafinalmecanica;
    END IF;
    IF l.LecturaFinalMecanica < l.LecturaInicialMecanica THEN
        RETURN QUERY SELECT codproducto, false, 'La lectura final no puede ser menor que la inicial'::text, NULL::text;
        RETURN;
    END IF;
    UPDATE Lecturas x SET LecturaInicialMecanica = l.LecturaInicialMecanica, LecturaFinalMecanica = l.LecturaFinalMecanica,
           FechaActualizacion = now()
    WHERE x.Id = l.Id;
    RETURN QUERY SELECT codproducto, true, NULL::text, NULL::text;
END $$;
