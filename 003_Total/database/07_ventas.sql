-- Ventas (TG): reportes de ventas de VentasRepository. Calculan todo de los despachos de ControlGas
-- (02_controlgas.sql), las estaciones e islas (01_gasolineras.sql), los valores de pago (06_tabulador.sql) y las tablas
-- de abajo. fchtrn = días desde 1899-12-31; hratrn = HHMM; nrotur = turno. Un rango de fechas abarca completos su primer
-- y su último día; estación, producto o tipo 0 = todos.
-- Ventas: despachos con tiptrn NULL, 1 (venta) o 4 (venta capturada a mano); 2 (jarreo) y 3 (consumo propio) no cuentan.
-- Valor de pago de un despacho: el de Valores cuya FormaPago es la clave de datref ('@P:04' -> 4); sin datref, efectivo (clave 01).

-- Tipos de transacción de Despachos.tiptrn (TipoMovimiento de los reportes).
CREATE TABLE TiposTransaccion (
    tiptrn integer PRIMARY KEY,
    den varchar(50) NOT NULL
);
INSERT INTO TiposTransaccion VALUES (1, 'Venta'), (2, 'Jarreo'), (3, 'Consumo propio'), (4, 'Venta manual');

-- Clase de venta de cada valor de pago (Valores de 06_tabulador.sql): Contado, Tarjeta, Debito, Vales o Credito.
CREATE TABLE ClasesValor (
    Codigo integer PRIMARY KEY REFERENCES Valores(Codigo),
    Clase varchar(20) NOT NULL
);
INSERT INTO ClasesValor VALUES
    (1, 'Tarjeta'), (2, 'Debito'), (3, 'Vales'), (4, 'Credito'), (5, 'Contado'), (6, 'Contado'), (7, 'Contado'), (8, 'Contado');

-- Totales del corte de turno por producto, como los cierra ControlGas.
CREATE TABLE Cortes (
    codgas integer NOT NULL,
    fch date NOT NULL,
    nrotur integer NOT NULL,
    codprd integer NOT NULL REFERENCES Productos(cod),
    can numeric(18,4) NOT NULL,
    mto numeric(18,2) NOT NULL,
    PRIMARY KEY (codgas, fch, nrotur, codprd)
);

-- Gastos pagados en la estación, por turno e isla, con su concepto y su responsable.
CREATE TABLE ConceptosGasto (
    cod integer PRIMARY KEY,
    den varchar(100) NOT NULL
);
CREATE TABLE Gastos (
    codgas integer NOT NULL,
    fch date NOT NULL,
    nrotur integer NOT NULL,
    codisl integer NOT NULL,
    codcg integer NOT NULL REFERENCES ConceptosGasto(cod),
    mto numeric(18,2) NOT NULL,
    obs varchar(200),
    codres integer NOT NULL REFERENCES Responsables(Codigo),
    FOREIGN KEY (codgas, codisl) REFERENCES Islas(Gasolinera, Codigo)
);

-- Despachos facturados: la factura del cliente (FacturasClientes de 02_controlgas.sql) que ampara cada despacho.
-- De la factura: la estación que la emitió (codgas) y el UUID de su CFDI (satuid); lo abonado es total - saldo.
ALTER TABLE FacturasClientes ADD COLUMN IF NOT EXISTS codgas integer, ADD COLUMN IF NOT EXISTS satuid varchar(40);
CREATE TABLE FacturasDespachos (
    codgas integer NOT NULL,
    nrotrn integer NOT NULL,
    serie integer NOT NULL,
    folio integer NOT NULL,
    PRIMARY KEY (codgas, nrotrn),
    FOREIGN KEY (codgas, nrotrn) REFERENCES Despachos(codgas, nrotrn),
    FOREIGN KEY (serie, folio) REFERENCES FacturasClientes(serie, folio)
);

-- Ventas por día, estación y producto.
CREATE FUNCTION sp_consulta_ventas_dia(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(Fecha text, Estacion text, CodigoProducto text, Producto text, Cantidad numeric, Venta numeric)
LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), g.Nombre::text, d.codprd::text, p.den::text,
           sum(d.can), sum(d.mto)
    FROM Despachos d JOIN Productos p ON p.cod = d.codprd JOIN Gasolineras g ON g.Codigo = d.codgas
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas)
    GROUP BY d.fchtrn, d.codgas, g.Nombre, d.codprd, p.den
    ORDER BY d.fchtrn, d.codgas, d.codprd
$$;

-- Ventas a clientes por cliente y valor de pago en todas las estaciones; tipo = valor de pago (0 = todos).
CREATE FUNCTION sp_consulta_credito(fecha_inicial date, fecha_final date, tipo integer)
RETURNS TABLE(Cliente integer, Nombre text, "Tipo" text, Litros numeric, Cantidad bigint, Monto numeric)
LANGUAGE sql AS $$
    SELECT d.codcli, c.den::text, v.Descripcion::text, sum(d.can), count(*), sum(d.mto)
    FROM Despachos d JOIN Clientes c ON c.cod = d.codcli
         JOIN Valores v ON v.FormaPago = coalesce(replace(d.datref, '@P:', '')::integer, 1)
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (tipo = 0 OR v.Codigo = tipo)
    GROUP BY d.codcli, c.den, v.Descripcion
    ORDER BY d.codcli, v.Descripcion
$$;

-- Volumen e importe por estación y producto de todas las estaciones, por clase de forma de pago.
CREATE FUNCTION sp_consulta_ventas_forma_pago(fecha_inicial date, fecha_final date)
RETURNS TABLE(Codigo integer, Estacion text, Producto text,
              CantidadContado numeric, ImporteContado numeric, CantidadCredito numeric, ImporteCredito numeric,
              CantidadDebito numeric, ImporteDebito numeric, CantidadTarjeta numeric, ImporteTarjeta numeric,
              CantidadVales numeric, ImporteVales numeric)
LANGUAGE sql AS $$
    SELECT d.codgas, g.Nombre::text, p.den::text,
           coalesce(sum(d.can) FILTER (WHERE k.Clase = 'Contado'), 0), coalesce(sum(d.mto) FILTER (WHERE k.Clase = 'Contado'), 0),
           coalesce(sum(d.can) FILTER (WHERE k.Clase = 'Credito'), 0), coalesce(sum(d.mto) FILTER (WHERE k.Clase = 'Credito'), 0),
           coalesce(sum(d.can) FILTER (WHERE k.Clase = 'Debito'), 0), coalesce(sum(d.mto) FILTER (WHERE k.Clase = 'Debito'), 0),
           coalesce(sum(d.can) FILTER (WHERE k.Clase = 'Tarjeta'), 0), coalesce(sum(d.mto) FILTER (WHERE k.Clase = 'Tarjeta'), 0),
           coalesce(sum(d.can) FILTER (WHERE k.Clase = 'Vales'), 0), coalesce(sum(d.mto) FILTER (WHERE k.Clase = 'Vales'), 0)
    FROM Despachos d JOIN Productos p ON p.cod = d.codprd JOIN Gasolineras g ON g.Codigo = d.codgas
         JOIN Valores v ON v.FormaPago = coalesce(replace(d.datref, '@P:', '')::integer, 1) JOIN ClasesValor k ON k.Codigo = v.Codigo
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
    GROUP BY d.codgas, g.Nombre, d.codprd, p.den
    ORDER BY d.codgas, d.codprd
$$;

-- Importe pagado con vales por estación, vale (el cliente que lo emitió, o la forma de pago) y día.
CREATE FUNCTION sp_consulta_tick_vales(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(CodEstacion text, Estacion text, TipoVale text, Monto numeric, Fecha text)
LANGUAGE sql AS $$
    SELECT d.codgas::text, g.Nombre::text, coalesce(c.den, v.Descripcion)::text, sum(d.mto),
           to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD')
    FROM Despachos d JOIN Gasolineras g ON g.Codigo = d.codgas
         JOIN Valores v ON v.FormaPago = coalesce(replace(d.datref, '@P:', '')::integer, 1) JOIN ClasesValor k ON k.Codigo = v.Codigo
         LEFT JOIN Clientes c ON c.cod = d.codcli
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND k.Clase = 'Vales'
    GROUP BY d.codgas, g.Nombre, coalesce(c.den, v.Descripcion), d.fchtrn
    ORDER BY d.codgas, d.fchtrn, 3
$$;

-- Gastos pagados en la estación.
CREATE FUNCTION sp_consulta_gastos_estacion(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(Fecha timestamp, CodEstacion text, Estacion text, DesCG text, Turno integer, Monto numeric,
              Observacion text, Responsable text, Isla text)
LANGUAGE sql AS $$
    SELECT x.fch::timestamp, x.codgas::text, g.Nombre::text, c.den::text, x.nrotur, x.mto, x.obs::text, r.Nombre::text,
           i.Descripcion::text
    FROM Gastos x JOIN ConceptosGasto c ON c.cod = x.codcg JOIN Gasolineras g ON g.Codigo = x.codgas
         JOIN Responsables r ON r.Codigo = x.codres JOIN Islas i ON i.Gasolinera = x.codgas AND i.Codigo = x.codisl
    WHERE x.fch BETWEEN fecha_inicial AND fecha_final AND (cod_gas = 0 OR x.codgas = cod_gas)
    ORDER BY x.fch, x.codgas, x.nrotur, x.codisl
$$;

-- Despachos de más de 100 litros.
CREATE FUNCTION sp_consulta_mas_cien(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(Estacion text, Producto text, Fecha text, Despacho integer, Litros numeric, Importe numeric)
LANGUAGE sql AS $$
    SELECT g.Nombre::text, p.den::text, to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), d.nrotrn, d.can, d.mto
    FROM Despachos d JOIN Productos p ON p.cod = d.codprd JOIN Gasolineras g ON g.Codigo = d.codgas
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND d.can > 100
    ORDER BY d.fchtrn, d.codgas, d.nrotrn
$$;

-- Importe por valor de pago (con su clase) por estación, día y turno; por_turno = false: de todos los turnos, Turno 0.
CREATE FUNCTION ventas_valor(fecha_inicial date, fecha_final date, cod_gas integer, por_turno boolean)
RETURNS TABLE(codgas integer, Estacion text, Fecha text, Turno integer, Valor integer, Clase text, Descripcion text,
              Monto numeric)
LANGUAGE sql STABLE AS $$
    SELECT d.codgas, g.Nombre::text, to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'),
           CASE WHEN por_turno THEN d.nrotur ELSE 0 END, v.Codigo, k.Clase::text, v.Descripcion::text, sum(d.mto)
    FROM Despachos d JOIN Gasolineras g ON g.Codigo = d.codgas
         JOIN Valores v ON v.FormaPago = coalesce(replace(d.datref, '@P:', '')::integer, 1) JOIN ClasesValor k ON k.Codigo = v.Codigo
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas)
    GROUP BY d.codgas, g.Nombre, d.fchtrn, 4, v.Codigo, k.Clase, v.Descripcion
$$;

-- Total por valor de pago por estación, día y turno.
CREATE FUNCTION sp_consulta_concepto(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(CodEstacion integer, Fecha text, Estacion text, Turno integer, Tipo text, Concepto text, Total numeric)
LANGUAGE sql AS $$
    SELECT x.codgas, x.Fecha, x.Estacion, x.Turno, x.Clase, x.Descripcion, x.Monto
    FROM ventas_valor(fecha_inicial, fecha_final, cod_gas, true) x
    ORDER BY x.codgas, x.Fecha, x.Turno, x.Valor
$$;

-- Total por valor de pago por estación y día (todos los turnos; Turno 0).
CREATE FUNCTION sp_consulta_concepto_totalizado(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(CodEstacion integer, Fecha text, Estacion text, Turno integer, Tipo text, Concepto text, Total numeric)
LANGUAGE sql AS $$
    SELECT x.codgas, x.Fecha, x.Estacion, x.Turno, x.Clase, x.Descripcion, x.Monto
    FROM ventas_valor(fecha_inicial, fecha_final, cod_gas, false) x
    ORDER BY x.codgas, x.Fecha, x.Valor
$$;

-- Ventas a clientes por día, cliente y producto; tipo = valor de pago (0 = todos).
CREATE FUNCTION sp_consulta_ventas_clientes(fecha_inicial date, fecha_final date, cod_gas integer, tipo integer)
RETURNS TABLE(Fecha timestamp, CodCliente text, Estacion text, Cliente text, Producto text, Litros numeric,
              Monto numeric, TipoDescripcion text, "Tipo" text)
LANGUAGE sql AS $$
    SELECT (date '1899-12-31' + d.fchtrn)::timestamp, d.codcli::text, g.Nombre::text, c.den::text, p.den::text,
           sum(d.can), sum(d.mto), v.Descripcion::text, v.Codigo::text
    FROM Despachos d JOIN Clientes c ON c.cod = d.codcli JOIN Productos p ON p.cod = d.codprd
         JOIN Gasolineras g ON g.Codigo = d.codgas JOIN Valores v ON v.FormaPago = coalesce(replace(d.datref, '@P:', '')::integer, 1)
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND (tipo = 0 OR v.Codigo = tipo)
    GROUP BY d.fchtrn, d.codgas, g.Nombre, d.codcli, c.den, d.codprd, p.den, v.Codigo, v.Descripcion
    ORDER BY d.fchtrn, d.codgas, d.codcli, d.codprd
$$;

-- Corte de turno contra despachos por día, estación y producto (diferencia = corte - despachos).
CREATE FUNCTION sp_consulta_ventas_vs_despachos(fecha_inicial date, fecha_final date, cod_gas integer, cod_producto integer)
RETURNS TABLE(Fecha timestamp, Estacion text, Producto text, CantidadCorte numeric, ImporteCorte numeric,
              CantidadDespachos numeric, ImporteDespachos numeric, DifCantidad numeric, DifImporte numeric)
LANGUAGE sql AS $$
    WITH c AS (SELECT codgas, fch, codprd, sum(can) can, sum(mto) mto FROM Cortes
               WHERE fch BETWEEN fecha_inicial AND fecha_final GROUP BY codgas, fch, codprd),
         d AS (SELECT codgas, date '1899-12-31' + fchtrn fch, codprd, sum(can) can, sum(mto) mto FROM Despachos
               WHERE fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
                 AND coalesce(tiptrn, 1) NOT IN (2, 3)
               GROUP BY codgas, fchtrn, codprd),
         x AS (SELECT coalesce(c.codgas, d.codgas) codgas, coalesce(c.fch, d.fch) fch, coalesce(c.codprd, d.codprd) codprd,
                      coalesce(c.can, 0) cc, coalesce(c.mto, 0) ci, coalesce(d.can, 0) dc, coalesce(d.mto, 0) di
               FROM c FULL JOIN d ON d.codgas = c.codgas AND d.fch = c.fch AND d.codprd = c.codprd)
    SELECT x.fch::timestamp, g.Nombre::text, p.den::text, x.cc, x.ci, x.dc, x.di, x.cc - x.dc, x.ci - x.di
    FROM x JOIN Productos p ON p.cod = x.codprd JOIN Gasolineras g ON g.Codigo = x.codgas
    WHERE (cod_gas = 0 OR x.codgas = cod_gas) AND (cod_producto = 0 OR x.codprd = cod_producto)
    ORDER BY x.fch, x.codgas, x.codprd
$$;

-- Importe por valor de pago por día de una estación.
CREATE FUNCTION sp_consulta_formapago_tot(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(Fecha text, Valor integer, Monto text, ValorDescripcion text)
LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), v.Codigo, sum(d.mto)::text, v.Descripcion::text
    FROM Despachos d JOIN Valores v ON v.FormaPago = coalesce(replace(d.datref, '@P:', '')::integer, 1)
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas)
    GROUP BY d.fchtrn, v.Codigo, v.Descripcion
    ORDER BY d.fchtrn, v.Codigo
$$;

-- Volumen e importe de combustible por día y producto; producto 0 = todos.
CREATE FUNCTION sp_consulta_formaspago_tot_combustible(fecha_inicial date, fecha_final date, cod_gas integer, producto integer)
RETURNS TABLE(Fecha text, CodProducto text, "Producto" text, VentasReales text, MontoTotal text)
LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), d.codprd::text, p.den::text, sum(d.can)::text,
           sum(d.mto)::text
    FROM Despachos d JOIN Productos p ON p.cod = d.codprd
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND (producto = 0 OR d.codprd = producto)
    GROUP BY d.fchtrn, d.codprd, p.den
    ORDER BY d.fchtrn, d.codprd
$$;

-- Importe por valor de pago por estación y día.
CREATE FUNCTION sp_consulta_formaspago_tot_combustible_det(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(CodEstacion text, Estacion text, TipoVale text, Valores text, ValorDescripcion text, Monto text, Fecha text)
LANGUAGE sql AS $$
    SELECT x.codgas::text, x.Estacion, x.Clase, x.Valor::text, x.Descripcion, x.Monto::text, x.Fecha
    FROM ventas_valor(fecha_inicial, fecha_final, cod_gas, false) x
    ORDER BY x.codgas, x.Fecha, x.Valor
$$;

-- Ventas por día, estación, producto y precio: volumen, importe, número de ventas; unidad vacía = todas.
CREATE FUNCTION sp_consulta_formaspago_tot_combustibleprod_det(fecha_inicial date, fecha_final date, cod_gas integer,
                                                               unidad text DEFAULT NULL)
RETURNS TABLE(Fecha text, CodEstacion integer, Estacion text, Producto text, VentasReales text, MontoTotal text,
              Cantidad text, DetalleCodProducto text, Precio text, "Unidad" text)
LANGUAGE sql AS $$
    SELECT to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), d.codgas, g.Nombre::text, p.den::text,
           sum(d.can)::text, sum(d.mto)::text, count(*)::text, d.codprd::text, d.pre::text, p.uni::text
    FROM Despachos d JOIN Productos p ON p.cod = d.codprd JOIN Gasolineras g ON g.Codigo = d.codgas
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND (coalesce(unidad, '') = '' OR p.uni = unidad)
    GROUP BY d.fchtrn, d.codgas, g.Nombre, d.codprd, p.den, p.uni, d.pre
    ORDER BY d.fchtrn, d.codgas, d.codprd, d.pre
$$;

-- Despachos a clientes capturados a mano (tiptrn 4), con su vehículo y su factura (UUID y RFC del cliente facturado).
CREATE FUNCTION sp_conculta_clientesmanuales(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(Despacho text, CodEstacion text, Estacion text, NumBomba text, Fecha text, HoraDespacho text, Turno text,
              CodProducto text, Producto text, CantidadLitros numeric, Monto numeric, CodCliente text, NumVehiculo text,
              Tarjeta text, TipoMovimiento text, Precio text, Referencia text, satuid text, satrfc text)
LANGUAGE sql AS $$
    SELECT d.nrotrn::text, d.codgas::text, g.Nombre::text, d.nrobom::text,
           to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'),
           to_char(d.hratrn / 100, 'FM00') || ':' || to_char(d.hratrn % 100, 'FM00'), d.nrotur::text,
           d.codprd::text, p.den::text, d.can, d.mto, d.codcli::text, v.nroeco::text, d.tar::text, t.den::text,
           d.pre::text, d.datref::text, f.satuid::text, c.rfc::text
    FROM Despachos d JOIN Productos p ON p.cod = d.codprd JOIN Gasolineras g ON g.Codigo = d.codgas
         JOIN TiposTransaccion t ON t.tiptrn = d.tiptrn
         LEFT JOIN ClientesVehiculos v ON v.codcli = d.codcli AND v.tar = d.tar
         LEFT JOIN FacturasDespachos x ON x.codgas = d.codgas AND x.nrotrn = d.nrotrn
         LEFT JOIN FacturasClientes f ON f.serie = x.serie AND f.folio = x.folio LEFT JOIN Clientes c ON c.cod = f.codcli
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND d.codcli <> 0 AND d.tiptrn = 4
    ORDER BY d.fchtrn, d.hratrn, d.codgas, d.nrotrn
$$;

-- Despachos facturados con su factura.
CREATE FUNCTION sp_consulta_ventasfacturas(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(NumDespacho text, CodGas integer, NumBomba integer, Estacion text, Turno integer, CodIsla integer,
              Fecha text, Fecha2 text, Hora text, TipoMovimiento text, CodProducto integer, Producto text, Codcli text,
              Cliente text, Cantidad numeric, Monto numeric, NumFactura text, MontoAbono numeric, CodgasFac text,
              Ref text)
LANGUAGE sql AS $$
    SELECT d.nrotrn::text, d.codgas, d.nrobom, g.Nombre::text, d.nrotur, b.codisl,
           to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), to_char(date '1899-12-31' + d.fchtrn, 'DD/MM/YYYY'),
           to_char(d.hratrn / 100, 'FM00') || ':' || to_char(d.hratrn % 100, 'FM00'), t.den::text, d.codprd,
           p.den::text, d.codcli::text, c.den::text, d.can, d.mto, f.serie || '-' || f.folio, f.total - f.saldo, f.codgas::text,
           d.datref::text
    FROM Despachos d JOIN FacturasDespachos x ON x.codgas = d.codgas AND x.nrotrn = d.nrotrn
         JOIN FacturasClientes f ON f.serie = x.serie AND f.folio = x.folio
         JOIN Productos p ON p.cod = d.codprd JOIN Gasolineras g ON g.Codigo = d.codgas
         LEFT JOIN bombas b ON b.codgas = d.codgas AND b.nro = d.nrobom
         LEFT JOIN Clientes c ON c.cod = d.codcli LEFT JOIN TiposTransaccion t ON t.tiptrn = coalesce(d.tiptrn, 1)
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
      AND (cod_gas = 0 OR d.codgas = cod_gas)
    ORDER BY d.fchtrn, d.hratrn, d.codgas, d.nrotrn
$$;
