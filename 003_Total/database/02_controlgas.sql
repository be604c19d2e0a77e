-- ControlGas (base SG12): tablas que leen las consultas en línea de ClienteRepository, DespachoRepository y BombasRepository.
CREATE SCHEMA IF NOT EXISTS dbo;

CREATE TABLE Clientes (
    cod integer PRIMARY KEY,
    satuso varchar(10),
    den varchar(200),
    rfc varchar(20),
    dom varchar(200),
    domnroext varchar(20),
    domnroint varchar(20),
    col varchar(100),
    ciu varchar(100),
    est varchar(100),
    pai varchar(50),
    codpos varchar(10),
    correo varchar(200),
    mtodis numeric(18,2),
    codext integer
);

CREATE TABLE ClientesVehiculos (
    codcli integer NOT NULL REFERENCES Clientes(cod),
    tar integer NOT NULL,
    plc varchar(50),
    nroeco varchar(50),
    nropat varchar(50),
    rut varchar(100),
    acumes numeric(18,2),
    PRIMARY KEY (codcli, tar)
);

CREATE TABLE Productos (
    cod integer PRIMARY KEY,
    codsat varchar(20),
    uni varchar(10),
    den varchar(100)
);

-- fch: día de ControlGas (días desde 1899-12-31, como fchtrn).
CREATE TABLE Precios (
    codgas integer NOT NULL,
    codprd integer NOT NULL REFERENCES Productos(cod),
    fch integer NOT NULL,
    pre numeric(18,4) NOT NULL,
    preiie numeric(18,4) NOT NULL,
    iva numeric(9,4) NOT NULL,
    PRIMARY KEY (codgas, codprd, fch)
);

CREATE TABLE bombas (
    codgas integer NOT NULL,
    nro integer NOT NULL,
    codisl integer NOT NULL
);

-- fchtrn: días desde 1899-12-31; hratrn: HHMM; datref: forma de pago ('@P:04'...).
CREATE TABLE Despachos (
    codgas integer NOT NULL,
    nrotrn integer NOT NULL,
    fchtrn integer NOT NULL,
    hratrn integer NOT NULL,
    nrobom integer NOT NULL,
    codprd integer NOT NULL REFERENCES Productos(cod),
    can numeric(18,4) NOT NULL,
    mto numeric(18,2) NOT NULL,
    pre numeric(18,4) NOT NULL,
    codcli integer NOT NULL DEFAULT 0,
    tar integer NOT NULL DEFAULT 0,
    nrotur integer NOT NULL,
    datref varchar(20),
    tiptrn integer,
    PRIMARY KEY (codgas, nrotrn)
);

-- Despachos.tiptrn: 2 jarreo (despacho de calibración), 3 consumo propio; los demás tipos son ventas.

-- Importe en letras, como en los tickets: 250.50 -> 'DOSCIENTOS CINCUENTA PESOS 50/100 M.N.'
CREATE FUNCTION dbo.CantidadConLetra(monto numeric)
RETURNS varchar LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
    unidades text[] := ARRAY['UN', 'DOS', 'TRES', 'CUATRO', 'CINCO', 'SEIS', 'SIETE', 'OCHO', 'NUEVE', 'DIEZ',
        'ONCE', 'DOCE', 'TRECE', 'CATORCE', 'QUINCE', 'DIECISÉIS', 'DIECISIETE', 'DIECIOCHO', 'DIECINUEVE', 'VEINTE',
        'VEINTIUN', 'VEINTIDÓS', 'VEINTITRÉS', 'VEINTICUATRO', 'VEINTICINCO', 'VEINTISÉIS', 'VEINTISIETE',
        'VEINTIOCHO', 'VEINTINUEVE'];
    decenas text[] := ARRAY['DIEZ', 'VEINTE', 'TREINTA', 'CUARENTA', 'CINCUENTA', 'SESENTA', 'SETENTA', 'OCHENTA', 'NOVENTA'];
    centenas text[] := ARRAY['CIENTO', 'DOSCIENTOS', 'TRESCIENTOS', 'CUATROCIENTOS', 'QUINIENTOS', 'SEISCIENTOS',
        'SETECIENTOS', 'OCHOCIENTOS', 'NOVECIENTOS'];
    importe numeric := round(abs(monto), 2);
    entero bigint := trunc(importe);
    centavos integer := ((importe - trunc(importe)) * 100)::integer;
    -- grupos de tres cifras: miles de millones, millones, miles, unidades
    grupos integer[] := ARRAY[(entero / 1000000000) % 1000, (entero / 1000000) % 1000, (entero / 1000) % 1000, entero % 1000];
    palabras text[] := ARRAY['', '', '', ''];
    n integer; d integer; texto text := ''; millones text := '';
BEGIN
    FOR i IN 1..4 LOOP
        n := grupos[i];
        d := n % 100;
        IF n = 100 THEN
            palabras[i] := 'CIEN';
        ELSIF n > 0 THEN
            palabras[i] := CASE WHEN n >= 100 THEN centenas[n / 100] || ' ' ELSE '' END
                || CASE WHEN d = 0 THEN ''
                        WHEN d < 30 THEN unidades[d]
                        WHEN d % 10 = 0 THEN decenas[d / 10]
                        ELSE decenas[d / 10] || ' Y ' || unidades[d % 10] END;
            palabras[i] := trim(palabras[i]);
        END IF;
    END LOOP;

    IF grupos[1] > 0 THEN
        millones := CASE WHEN grupos[1] = 1 THEN 'MIL' ELSE palabras[1] || ' MIL' END;
    END IF;
    IF grupos[2] > 0 THEN
        millones := trim(millones || ' ' || palabras[2]);
    END IF;
    IF millones <> '' THEN
        texto := millones || CASE WHEN entero / 1000000 = 1 THEN ' MILLÓN' ELSE ' MILLONES' END;
    END IF;
    IF grupos[3] > 0 THEN
        texto := trim(texto || ' ' || CASE WHEN grupos[3] = 1 THEN 'MIL' ELSE palabras[3] || ' MIL' END);
    END IF;
    IF grupos[4] > 0 THEN
        texto := trim(texto || ' ' || palabras[4]);
    END IF;

    IF entero = 0 THEN
        texto := 'CERO PESOS';
    ELSIF entero = 1 THEN
        texto := 'UN PESO';
    ELSIF entero >= 1000000 AND entero % 1000000 = 0 THEN
        texto := texto || ' DE PESOS';
    ELSE
        texto := texto || ' PESOS';
    END IF;

    RETURN texto || ' ' || lpad(centavos::text, 2, '0') || '/100 M.N.';
END
$$;

-- Base TG: facturas de clientes, tanques y sus lecturas, depósitos y controles volumétricos.

-- Facturas de crédito de los clientes; saldo: importe aún por pagar.
CREATE TABLE FacturasClientes (
    serie integer NOT NULL,
    folio integer NOT NULL,
    codcli integer NOT NULL REFERENCES Clientes(cod),
    fecha date NOT NULL,
    vencimiento date NOT NULL,
    total numeric(18,2) NOT NULL,
    saldo numeric(18,2) NOT NULL,
    PRIMARY KEY (serie, folio)
);

-- Tanques de cada estación (también los usa 08_logistica.sql). Capacidades en litros: operativa (capope),
-- máxima o nominal (capmax), de fondaje (capfon) y volumen mínimo de operación (volmin).
CREATE TABLE Tanques (
    codgas integer NOT NULL,
    nro integer NOT NULL,
    codprd integer NOT NULL REFERENCES Productos(cod),
    capope numeric(18,2) NOT NULL,
    capmax numeric(18,2),
    capfon numeric(18,2),
    volmin numeric(18,2),
    PRIMARY KEY (codgas, nro)
);

-- Lecturas de la sonda de cada tanque: volumen, volumen compensado por temperatura (volcxt), agua y temperatura.
CREATE TABLE LecturasSonda (
    id serial PRIMARY KEY,
    codgas integer NOT NULL,
    nrotan integer NOT NULL,
    fch timestamp NOT NULL,
    vol numeric(18,2) NOT NULL,
    volcxt numeric(18,2) NOT NULL,
    agua numeric(18,2) NOT NULL,
    tmp numeric(6,2) NOT NULL,
    FOREIGN KEY (codgas, nrotan) REFERENCES Tanques(codgas, nro)
);

-- Depósitos de valores de una estación por fecha y turno; Dolares en USD, lo demás en pesos.
CREATE TABLE Depositos (
    Gasolinera integer NOT NULL REFERENCES Gasolineras(Codigo),
    Fecha date NOT NULL,
    Turno integer NOT NULL,
    Dolares numeric(18,2) NOT NULL DEFAULT 0,
    MN numeric(18,2) NOT NULL DEFAULT 0,
    Morralla numeric(18,2) NOT NULL DEFAULT 0,
    Cheques numeric(18,2) NOT NULL DEFAULT 0
);

-- Volumen por producto reportado en el control volumétrico diario de una estación.
-- Un día de la estación con despachos y sin renglones aquí está pendiente.
CREATE TABLE Volumetricos (
    Gasolinera integer NOT NULL REFERENCES Gasolineras(Codigo),
    Fecha date NOT NULL,
    CodProducto integer NOT NULL REFERENCES Productos(cod),
    Volumen numeric(18,3) NOT NULL,
    PRIMARY KEY (Gasolinera, Fecha, CodProducto)
);

-- Clientes con saldo por pagar, con la fecha y hora de su última carga.
CREATE FUNCTION sp_consulta_saldo_clientes()
RETURNS TABLE (Codigo integer, Externo integer, Cliente text, Saldo numeric, UltimaCarga timestamp)
LANGUAGE sql STABLE AS $$
    SELECT c.cod, c.codext, c.den, sum(f.saldo),
           (SELECT max(DATE '1899-12-31' + d.fchtrn + make_interval(hours => d.hratrn / 100, mins => d.hratrn % 100))
            FROM Despachos d WHERE d.codcli = c.cod)
    FROM Clientes c
    JOIN FacturasClientes f ON f.codcli = c.cod
    GROUP BY c.cod, c.codext, c.den
    HAVING sum(f.saldo) > 0
    ORDER BY c.cod
$$;

-- Facturas con saldo ya vencidas o que vencen en los próximos 7 días.
CREATE FUNCTION sp_consulta_facturas()
RETURNS TABLE (Descripcion text, Codigo integer, Cliente text, Serie integer, Folio integer, Fecha text,
               Vencimiento text, Saldo numeric)
LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN f.vencimiento < current_date THEN 'Vencida' ELSE 'Por vencer' END,
           c.cod, c.den, f.serie, f.folio, to_char(f.fecha, 'YYYY-MM-DD'), to_char(f.vencimiento, 'YYYY-MM-DD'), f.saldo
    FROM FacturasClientes f
    JOIN Clientes c ON c.cod = f.codcli
    WHERE f.saldo > 0 AND f.vencimiento <= current_date + 7
    ORDER BY f.vencimiento, f.serie, f.folio
$$;

CREATE FUNCTION sp_tanques()
RETURNS TABLE (CodGas integer, Estacion text, CodProducto integer, Producto text, NroTanque integer)
LANGUAGE sql STABLE AS $$
    SELECT t.codgas, g.Nombre, t.codprd, p.den, t.nro
    FROM Tanques t
    JOIN Gasolineras g ON g.Codigo = t.codgas
    JOIN Productos p ON p.cod = t.codprd
    ORDER BY t.codgas, t.nro
$$;

-- Última lectura de sonda de un tanque con sus capacidades (útil = operativa - fondaje; ocupada = volumen);
-- los total* son el volumen actual de la estación por familia de producto
-- (clave SAT 15101514 Magna, 15101515 Premium, 15101505 Diésel).
CREATE FUNCTION sp_consulta_dashboard(codgas text, nrotanque text)
RETURNS TABLE (Transaccion integer, CodGas text, NroTanque text, Estacion text, CodTanque integer, Volumen numeric,
               VolumenCxT numeric, Agua numeric, Temperatura numeric, Fecha text, CodProducto integer, Producto text,
               CapacidadMax numeric, CapacidadOcu numeric, CapacidadOpe numeric, CapacidadUti numeric,
               CapacidadFon numeric, VolMinimo numeric, Porcentaje numeric, totalMaxima numeric, totalSper numeric,
               totalDiesel numeric)
LANGUAGE sql STABLE AS $$
    WITH actuales AS (
        SELECT t.nro, p.codsat, l.*
        FROM Tanques t
        JOIN Productos p ON p.cod = t.codprd
        JOIN LATERAL (SELECT s.id, s.fch, s.vol, s.volcxt, s.agua, s.tmp FROM LecturasSonda s
                      WHERE s.codgas = t.codgas AND s.nrotan = t.nro
                      ORDER BY s.fch DESC, s.id DESC LIMIT 1) l ON true
        WHERE t.codgas = sp_consulta_dashboard.codgas::integer
    )
    SELECT a.id, t.codgas::text, t.nro::text, g.Nombre, t.nro, a.vol, a.volcxt, a.agua, a.tmp,
           to_char(a.fch, 'YYYY-MM-DD HH24:MI:SS'), t.codprd, p.den, t.capmax, a.vol, t.capope,
           t.capope - coalesce(t.capfon, 0), t.capfon, t.volmin, round(a.vol * 100 / t.capope, 2),
           (SELECT coalesce(sum(x.vol), 0) FROM actuales x WHERE x.codsat = '15101514'),
           (SELECT coalesce(sum(x.vol), 0) FROM actuales x WHERE x.codsat = '15101515'),
           (SELECT coalesce(sum(x.vol), 0) FROM actuales x WHERE x.codsat = '15101505')
    FROM Tanques t
    JOIN actuales a ON a.nro = t.nro
    JOIN Gasolineras g ON g.Codigo = t.codgas
    JOIN Productos p ON p.cod = t.codprd
    WHERE t.codgas = sp_consulta_dashboard.codgas::integer AND t.nro = sp_consulta_dashboard.nrotanque::integer
$$;

-- Depósitos del día de todas las estaciones, en pesos (dólares al tipo de cambio vigente), por turno.
CREATE FUNCTION sp_consulta_depositos(fecha text)
RETURNS TABLE (CodigoGasolinera integer, ClaveEstacion text, Gasolinera text, Fecha text,
               Turno1 text, Turno2 text, Turno3 text, Turno4 text)
LANGUAGE sql STABLE AS $$
    WITH dep AS (
        SELECT d.Gasolinera, d.Turno,
               d.MN + d.Morralla + d.Cheques + d.Dolares * coalesce(
                   (SELECT t.TC FROM TiposCambio t WHERE t.Gasolinera = d.Gasolinera AND t.Fecha <= d.Fecha
                    ORDER BY t.Fecha DESC LIMIT 1), 0) AS importe
        FROM Depositos d
        WHERE d.Fecha = sp_consulta_depositos.fecha::date
    )
    SELECT g.Codigo, g.NoEstacion, g.Nombre, to_char(sp_consulta_depositos.fecha::date, 'YYYY-MM-DD'),
           to_char(coalesce(sum(dep.importe) FILTER (WHERE dep.Turno = 1), 0), 'FM999999999990.00'),
           to_char(coalesce(sum(dep.importe) FILTER (WHERE dep.Turno = 2), 0), 'FM999999999990.00'),
           to_char(coalesce(sum(dep.importe) FILTER (WHERE dep.Turno = 3), 0), 'FM999999999990.00'),
           to_char(coalesce(sum(dep.importe) FILTER (WHERE dep.Turno = 4), 0), 'FM999999999990.00')
    FROM Gasolineras g
    LEFT JOIN dep ON dep.Gasolinera = g.Codigo
    GROUP BY g.Codigo, g.NoEstacion, g.Nombre
    ORDER BY g.Codigo
$$;

-- Depósitos de una estación por fecha y turno entre dos fechas; Dolares2: los dólares en pesos.
CREATE FUNCTION sp_estaciones_depositos(fecha_inicial text, fecha_final text, cod_gas integer)
RETURNS TABLE (CodigoGasolinera integer, Gasolinera text, Fecha text, Turno text, Dolares numeric, Dolares2 numeric,
               MN numeric, Morralla numeric, Cheques numeric)
LANGUAGE sql STABLE AS $$
    SELECT g.Codigo, g.Nombre, to_char(d.Fecha, 'YYYY-MM-DD'), d.Turno::text, sum(d.Dolares),
           round(sum(d.Dolares * coalesce((SELECT t.TC FROM TiposCambio t WHERE t.Gasolinera = d.Gasolinera
                                           AND t.Fecha <= d.Fecha ORDER BY t.Fecha DESC LIMIT 1), 0)), 2),
           sum(d.MN), sum(d.Morralla), sum(d.Cheques)
    FROM Depositos d
    JOIN Gasolineras g ON g.Codigo = d.Gasolinera
    WHERE d.Gasolinera = cod_gas AND d.Fecha BETWEEN fecha_inicial::date AND fecha_final::date
    GROUP BY g.Codigo, g.Nombre, d.Fecha, d.Turno
    ORDER BY d.Fecha, d.Turno
$$;

-- Jarreos (despachos de calibración, tiptrn 2) de una estación entre dos fechas.
CREATE FUNCTION sp_consulta_jarreos(codigoestacion integer, fechaini text, fechafin text)
RETURNS TABLE (Transaccion integer, Gasolinera integer, Fecha text, FechaFin text, Hora text, Turno integer,
               Bomba integer, Producto integer, Descripcion text, Cantidad numeric, Total numeric)
LANGUAGE sql STABLE AS $$
    SELECT d.nrotrn, d.codgas, to_char(DATE '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'),
           to_char(sp_consulta_jarreos.fechafin::date, 'YYYY-MM-DD'),
           to_char(d.hratrn / 100, 'FM00') || ':' || to_char(d.hratrn % 100, 'FM00'),
           d.nrotur, d.nrobom, d.codprd, p.den, d.can, d.mto
    FROM Despachos d
    JOIN Productos p ON p.cod = d.codprd
    WHERE d.codgas = codigoestacion AND d.tiptrn = 2
      AND d.fchtrn BETWEEN fechaini::date - DATE '1899-12-31' AND sp_consulta_jarreos.fechafin::date - DATE '1899-12-31'
    ORDER BY d.fchtrn, d.hratrn, d.nrotrn
$$;

-- Estímulo fiscal por estación, día y gasolina (15101514 = 87 octanos, 15101515 = 91): volumen despachado
-- (menores y mayores de 150 litros) menos consumos propios y calibración, contra el control volumétrico.
CREATE FUNCTION sp_consulta_estimulo(inicial text, final text, est87 numeric, est91 numeric)
RETURNS TABLE (Estacion text, Gasolinera text, FechaCorte text, PermisoCRE text, Producto text, CveProducto text,
               Menores_150 numeric, Mayores_150 numeric, ConsumosPropios numeric, Calibracion numeric,
               CuotaEstimulo numeric, Volumen numeric, VolumenVolumetrico numeric, Variacion numeric,
               ImporteEstimulo numeric)
LANGUAGE sql STABLE AS $$
    WITH dia AS (
        SELECT d.codgas, d.fchtrn, d.codprd,
               coalesce(sum(d.can) FILTER (WHERE d.can < 150), 0) AS menores,
               coalesce(sum(d.can) FILTER (WHERE d.can >= 150), 0) AS mayores,
               coalesce(sum(d.can) FILTER (WHERE d.tiptrn = 3), 0) AS consumos,
               coalesce(sum(d.can) FILTER (WHERE d.tiptrn = 2), 0) AS calibracion
        FROM Despachos d
        WHERE d.fchtrn BETWEEN inicial::date - DATE '1899-12-31' AND final::date - DATE '1899-12-31'
        GROUP BY d.codgas, d.fchtrn, d.codprd
    ), calculo AS (
        SELECT dia.*, DATE '1899-12-31' + dia.fchtrn AS fecha,
               CASE p.codsat WHEN '15101514' THEN est87 ELSE est91 END AS cuota,
               dia.menores + dia.mayores - dia.consumos - dia.calibracion AS volumen
        FROM dia JOIN Productos p ON p.cod = dia.codprd
        WHERE p.codsat IN ('15101514', '15101515')
    )
    SELECT g.Codigo::text, g.Nombre, to_char(c.fecha, 'YYYY-MM-DD'), g.PermisoCRE, p.den, p.codsat,
           c.menores, c.mayores, c.consumos, c.calibracion, c.cuota, c.volumen, coalesce(v.Volumen, 0),
           c.volumen - coalesce(v.Volumen, 0), round(c.volumen * c.cuota, 2)
    FROM calculo c
    JOIN Gasolineras g ON g.Codigo = c.codgas
    JOIN Productos p ON p.cod = c.codprd
    LEFT JOIN Volumetricos v ON v.Gasolinera = c.codgas AND v.Fecha = c.fecha AND v.CodProducto = c.codprd
    ORDER BY g.Codigo, c.fecha, p.codsat
$$;

-- Días cerrados con despachos cuyo control volumétrico aún no está registrado.
CREATE FUNCTION sp_volumetricos_pendientes()
RETURNS TABLE (Codigo integer, Nombre text, PermisoCRE text, Fecha timestamp, RutaVolumetricos text)
LANGUAGE sql STABLE AS $$
    SELECT g.Codigo, g.Nombre, g.PermisoCRE, dias.fecha::timestamp, g.RutaVolumetricos
    FROM (SELECT DISTINCT d.codgas, DATE '1899-12-31' + d.fchtrn AS fecha FROM Despachos d) dias
    JOIN Gasolineras g ON g.Codigo = dias.codgas
    WHERE dias.fecha < current_date
      AND NOT EXISTS (SELECT 1 FROM Volumetricos v WHERE v.Gasolinera = dias.codgas AND v.Fecha = dias.fecha)
    ORDER BY g.Codigo, dias.fecha
$$;
