-- Logística (TG): reportes de LogisticaRepository. Calculan todo de los despachos, tanques y lecturas de sonda de
-- ControlGas (02_controlgas.sql), las estaciones (01_gasolineras.sql) y las zonas, compras y presupuestos de abajo.
-- Días de los despachos: fchtrn = días desde 1899-12-31; nrotur = turno. Un rango de fechas abarca completos su primer
-- y su último día; estación, producto, turno o zona 0 = todos. @turno lleva en casi todas las llamadas la zona de
-- consolidación (ZonaConso; en la semanal, la Zona): el controlador lo hace a propósito.
-- Líneas de producto por clave SAT (Productos.codsat): TSP premium 15101515, DS diésel 15101505; las variantes sin
-- sufijo (TMR) toman todos los productos y filtran por el producto pedido.
-- Los reportes de ventas cuentan lo que 07_ventas.sql cuenta como venta (ni jarreo, tiptrn 2, ni consumo propio, 3);
-- la conciliación y el estado de los tanques dejan fuera sólo el jarreo, cuyo combustible vuelve al tanque.

-- Zona y zona de consolidación de cada estación.
CREATE TABLE ZonasGasolinera (
    codgas integer PRIMARY KEY,
    zona integer NOT NULL,
    zonaconso integer NOT NULL
);

-- Lecturas de cierre de turno: la lectura de sonda de un tanque (02_controlgas.sql) que cierra el turno nrotur del
-- día de su fch lleva ese turno; las demás lecturas quedan en NULL.
ALTER TABLE LecturasSonda ADD COLUMN IF NOT EXISTS nrotur integer;

-- Compras de combustible: recepción (canrec, litros recibidos en el turno) y la factura del proveedor
-- (can litros facturados a pre, con sus importes de IVA e IEPS).
CREATE TABLE ComprasCombustible (
    codgas integer NOT NULL,
    fch date NOT NULL,
    nrotur integer NOT NULL,
    codprd integer NOT NULL REFERENCES Productos(cod),
    codopr integer NOT NULL,
    rfc varchar(20) NOT NULL,
    prv varchar(200) NOT NULL,
    ref varchar(50) NOT NULL,
    folio varchar(50) NOT NULL,
    canrec numeric(18,2) NOT NULL,
    can numeric(18,2) NOT NULL,
    pre numeric(18,4) NOT NULL,
    iva numeric(18,2) NOT NULL,
    ieps numeric(18,2) NOT NULL
);

-- Presupuesto de venta (litros) por estación, producto y mes.
CREATE TABLE Presupuestos (
    codgas integer NOT NULL,
    codprd integer NOT NULL REFERENCES Productos(cod),
    anio integer NOT NULL,
    mes integer NOT NULL,
    vol numeric(18,2) NOT NULL,
    PRIMARY KEY (codgas, codprd, anio, mes)
);

-- Nombres de día y de mes para los reportes.
CREATE FUNCTION logistica_dia(d date) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT (ARRAY['Domingo','Lunes','Martes','Miércoles','Jueves','Viernes','Sábado'])[extract(dow FROM d) + 1]
$$;

CREATE FUNCTION logistica_mes(m integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT (ARRAY['Enero','Febrero','Marzo','Abril','Mayo','Junio','Julio','Agosto','Septiembre','Octubre',
                  'Noviembre','Diciembre'])[m]
$$;

-- Diferencia = inventario físico - contable.
CREATE FUNCTION logistica_estado(dif numeric) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN dif > 0 THEN 'Sobrante' WHEN dif < 0 THEN 'Faltante' ELSE 'Correcto' END
$$;

-- Conciliación por estación y producto entre dos lecturas de cierre (las de cada turno, o por_turno = false la última
-- de cada día; la existencia física es la suma de los tanques del producto): inventario anterior (lectura previa)
-- + compras recibidas - ventas = contable, frente al físico medido.
-- Ventas y compras son las de los turnos posteriores a la lectura previa y hasta la actual inclusive.
CREATE FUNCTION logistica_conciliacion(fi date, ff date, cod_gas integer, producto integer, por_turno boolean)
RETURNS TABLE(fch date, nrotur integer, codgas integer, codprd integer,
              ventas numeric, compra numeric, anterior numeric, fisico numeric)
LANGUAGE sql STABLE AS $$
    WITH lect AS (
        SELECT t.codgas, t.codprd, l.fch::date AS fch, l.nrotur, sum(l.vol) AS vol
        FROM LecturasSonda l JOIN Tanques t ON t.codgas = l.codgas AND t.nro = l.nrotan
        WHERE l.nrotur IS NOT NULL AND l.fch < ff + 1 AND (cod_gas = 0 OR t.codgas = cod_gas)
          AND (producto = 0 OR t.codprd = producto)
        GROUP BY 1, 2, 3, 4),
    corte AS (
        SELECT l.*, lag(l.fch) OVER w AS fch0, lag(l.nrotur) OVER w AS tur0, lag(l.vol) OVER w AS vol0
        FROM lect l
        WHERE por_turno OR l.nrotur = (SELECT max(m.nrotur) FROM lect m
                                       WHERE m.codgas = l.codgas AND m.codprd = l.codprd AND m.fch = l.fch)
        WINDOW w AS (PARTITION BY l.codgas, l.codprd ORDER BY l.fch, l.nrotur))
    SELECT c.fch, c.nrotur, c.codgas, c.codprd,
        (SELECT coalesce(sum(d.can), 0) FROM Despachos d
         WHERE d.codgas = c.codgas AND d.codprd = c.codprd AND coalesce(d.tiptrn, 1) <> 2
           AND (d.fchtrn, d.nrotur) > (c.fch0 - date '1899-12-31', c.tur0)
           AND (d.fchtrn, d.nrotur) <= (c.fch - date '1899-12-31', c.nrotur)),
        (SELECT coalesce(sum(p.canrec), 0) FROM ComprasCombustible p
         WHERE p.codgas = c.codgas AND p.codprd = c.codprd
           AND (p.fch, p.nrotur) > (c.fch0, c.tur0) AND (p.fch, p.nrotur) <= (c.fch, c.nrotur)),
        c.vol0, c.vol
    FROM corte c
    WHERE c.fch >= fi AND c.vol0 IS NOT NULL
$$;

-- Conciliación por fecha, turno, estación y producto; aquí @turno es el turno.
CREATE FUNCTION sp_consulta_logistica_cat(fecha_inicial date, fecha_final date, cod_gas integer, producto integer,
                                          turno integer)
RETURNS TABLE(Fecha text, Turno integer, CodGasolinera integer, Estacion text, CodProducto integer, Producto text,
              VentasReales text, InventarioFisico text, InventarioAnterior text, Compra text,
              InventarioContable text, Diferencia text, Estado text)
LANGUAGE sql AS $$
    SELECT to_char(c.fch, 'YYYY-MM-DD'), c.nrotur, c.codgas, g.Nombre::text, c.codprd, p.den::text,
           round(c.ventas, 2)::text, round(c.fisico, 2)::text, round(c.anterior, 2)::text, round(c.compra, 2)::text,
           round(c.anterior + c.compra - c.ventas, 2)::text,
           round(c.fisico - (c.anterior + c.compra - c.ventas), 2)::text,
           logistica_estado(c.fisico - (c.anterior + c.compra - c.ventas))
    FROM logistica_conciliacion(fecha_inicial, fecha_final, cod_gas, producto, true) c
         JOIN Gasolineras g ON g.Codigo = c.codgas JOIN Productos p ON p.cod = c.codprd
    WHERE turno = 0 OR c.nrotur = turno
    ORDER BY c.fch, c.nrotur, c.codgas, c.codprd
$$;

-- Carátula: la conciliación por día.
CREATE FUNCTION sp_consulta_logistica_caratula(fecha_inicial date, fecha_final date, cod_gas integer, producto integer)
RETURNS TABLE(Fecha text, Estacion text, CodProducto integer, Producto text, VentasReales text,
              InventarioFisico text, InventarioAnterior text, InventarioContable text, Compra text,
              Diferencia text, Estado text, FechaName text)
LANGUAGE sql AS $$
    SELECT to_char(c.fch, 'YYYY-MM-DD'), g.Nombre::text, c.codprd, p.den::text,
           round(c.ventas, 2)::text, round(c.fisico, 2)::text, round(c.anterior, 2)::text,
           round(c.anterior + c.compra - c.ventas, 2)::text, round(c.compra, 2)::text,
           round(c.fisico - (c.anterior + c.compra - c.ventas), 2)::text,
           logistica_estado(c.fisico - (c.anterior + c.compra - c.ventas)), logistica_dia(c.fch)
    FROM logistica_conciliacion(fecha_inicial, fecha_final, cod_gas, producto, false) c
         JOIN Gasolineras g ON g.Codigo = c.codgas JOIN Productos p ON p.cod = c.codprd
    ORDER BY c.fch, c.codgas, c.codprd
$$;

-- Carátula, sólo los días con diferencia entre el físico y el contable.
CREATE FUNCTION sp_consulta_logistica_caratula_dif(fecha_inicial date, fecha_final date, cod_gas integer,
                                                   producto integer)
RETURNS TABLE(Fecha text, Estacion text, CodProducto integer, Producto text, VentasReales text,
              InventarioFisico text, InventarioAnterior text, InventarioContable text, Compra text,
              Diferencia text, Estado text, FechaName text)
LANGUAGE sql AS $$
    SELECT * FROM sp_consulta_logistica_caratula(fecha_inicial, fecha_final, cod_gas, producto) c
    WHERE c.Diferencia::numeric <> 0
$$;

-- Carátula totalizada por estación en el rango: inventario anterior al primer día, físico del último,
-- compras y ventas de todo el rango (todos los productos, o el pedido).
CREATE FUNCTION sp_consulta_logistica_caratula_totalizado(fecha_inicial date, fecha_final date, cod_gas integer,
                                                          producto integer)
RETURNS TABLE(CodGasolinera text, Estacion text, VentasReales text, InventarioFisico text, InventarioAnterior text,
              InventarioContable text, Compra text, Diferencia text, Estado text)
LANGUAGE sql AS $$
    WITH prd AS (
        SELECT c.codgas, sum(c.ventas) AS ventas, sum(c.compra) AS compra,
               (array_agg(c.anterior ORDER BY c.fch))[1] AS anterior, (array_agg(c.fisico ORDER BY c.fch DESC))[1] AS fisico
        FROM logistica_conciliacion(fecha_inicial, fecha_final, cod_gas, producto, false) c
        GROUP BY c.codgas, c.codprd),
    est AS (
        SELECT codgas, sum(ventas) AS ventas, sum(compra) AS compra, sum(anterior) AS anterior, sum(fisico) AS fisico
        FROM prd GROUP BY codgas)
    SELECT e.codgas::text, g.Nombre::text, round(e.ventas, 2)::text, round(e.fisico, 2)::text,
           round(e.anterior, 2)::text, round(e.anterior + e.compra - e.ventas, 2)::text, round(e.compra, 2)::text,
           round(e.fisico - (e.anterior + e.compra - e.ventas), 2)::text,
           logistica_estado(e.fisico - (e.anterior + e.compra - e.ventas))
    FROM est e JOIN Gasolineras g ON g.Codigo = e.codgas
    ORDER BY e.codgas
$$;

-- Litros vendidos por día y estación; @turno = zona de consolidación.
CREATE FUNCTION sp_consulta_logistica_tota(fecha_inicial date, fecha_final date, cod_gas integer, turno integer)
RETURNS TABLE(Fecha timestamp, FechaName text, Estacion text, VentasTotales double precision)
LANGUAGE sql AS $$
    SELECT date '1899-12-31' + d.fchtrn, logistica_dia(date '1899-12-31' + d.fchtrn), g.Nombre::text,
           sum(d.can)::double precision
    FROM Despachos d JOIN Gasolineras g ON g.Codigo = d.codgas LEFT JOIN ZonasGasolinera z ON z.codgas = d.codgas
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND (turno = 0 OR z.zonaconso = turno)
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
    GROUP BY d.fchtrn, d.codgas, g.Nombre
    ORDER BY d.fchtrn, d.codgas
$$;

-- Los mismos totales por día y estación, para el operador: sin filtro de zona.
CREATE FUNCTION sp_consulta_logistica_operador(fecha_inicial date, fecha_final date, cod_gas integer)
RETURNS TABLE(Fecha timestamp, FechaName text, Estacion text, VentasTotales double precision)
LANGUAGE sql AS $$
    SELECT * FROM sp_consulta_logistica_tota(fecha_inicial, fecha_final, cod_gas, 0)
$$;

-- Litros vendidos por día, estación y producto de una línea (linea = clave SAT; NULL = todas); zon = ZonaConso.
CREATE FUNCTION logistica_ventas_producto(fi date, ff date, cod_gas integer, producto integer, zon integer,
                                          linea text)
RETURNS TABLE(Fecha text, CodGasolinera integer, Estacion text, TotalizadoEst double precision, Producto text,
              CodProducto integer, FechaName text)
LANGUAGE sql STABLE AS $$
    SELECT to_char(date '1899-12-31' + d.fchtrn, 'YYYY-MM-DD'), d.codgas, g.Nombre::text, sum(d.can)::double precision,
           p.den::text, d.codprd, logistica_dia(date '1899-12-31' + d.fchtrn)
    FROM Despachos d JOIN Gasolineras g ON g.Codigo = d.codgas JOIN Productos p ON p.cod = d.codprd
         LEFT JOIN ZonasGasolinera z ON z.codgas = d.codgas
    WHERE d.fchtrn BETWEEN fi - date '1899-12-31' AND ff - date '1899-12-31'
      AND (cod_gas = 0 OR d.codgas = cod_gas) AND (producto = 0 OR d.codprd = producto)
      AND (zon = 0 OR z.zonaconso = zon) AND (linea IS NULL OR p.codsat = linea)
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
    GROUP BY d.fchtrn, d.codgas, g.Nombre, d.codprd, p.den
    ORDER BY d.fchtrn, d.codgas, d.codprd
$$;

-- Todos los productos (o productotmr). También lo llama GetLogisticasTotalProdu sólo con las fechas.
CREATE FUNCTION sp_consulta_logistica_cat_prod(fecha_inicial date, fecha_final date, cod_gas integer DEFAULT 0,
                                               productotmr integer DEFAULT 0, turno integer DEFAULT 0)
RETURNS TABLE(Fecha text, CodGasolinera integer, Estacion text, TotalizadoEst double precision, Producto text,
              CodProducto integer, FechaName text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_ventas_producto(fecha_inicial, fecha_final, cod_gas, productotmr, turno, NULL)
$$;

-- Línea TSP (premium).
CREATE FUNCTION sp_consulta_logistica_cat_prod_tsp(fecha_inicial date, fecha_final date, cod_gas integer,
                                                   producto integer, turno integer)
RETURNS TABLE(Fecha text, CodGasolinera integer, Estacion text, TotalizadoEst double precision, Producto text,
              CodProducto integer, FechaName text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_ventas_producto(fecha_inicial, fecha_final, cod_gas, producto, turno, '15101515')
$$;

-- Línea DS (diésel).
CREATE FUNCTION sp_consulta_logistica_cat_prod_ds(fecha_inicial date, fecha_final date, cod_gas integer,
                                                  producto integer, turno integer)
RETURNS TABLE(Fecha text, CodGasolinera integer, Estacion text, TotalizadoEst double precision, Producto text,
              CodProducto integer, FechaName text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_ventas_producto(fecha_inicial, fecha_final, cod_gas, producto, turno, '15101505')
$$;

-- Consolidado mensual frente al presupuesto, por estación (por_estacion) o por zona de consolidación, y por producto
-- (por_producto) o todos juntos. Días trabajados = días con venta en el rango; proyección = ventas / días trabajados
-- x días del mes; Diferencia = proyección - presupuesto; porcentajes = ventas y proyección sobre el presupuesto.
CREATE FUNCTION logistica_mensual(fi date, ff date, zon integer, cod_gas integer, prod integer, linea text,
                                  por_estacion boolean, por_producto boolean)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer, ProductoId integer, Producto text)
LANGUAGE sql STABLE AS $$
    WITH est AS (
        SELECT g.Codigo AS codgas, g.Nombre::text AS nomgas, coalesce(z.zonaconso, 0) AS zonac
        FROM Gasolineras g LEFT JOIN ZonasGasolinera z ON z.codgas = g.Codigo
        WHERE (cod_gas = 0 OR g.Codigo = cod_gas) AND (zon = 0 OR z.zonaconso = zon)),
    prd AS (
        SELECT p.cod AS codprd, p.den::text AS nomprd FROM Productos p
        WHERE (prod = 0 OR p.cod = prod) AND (linea IS NULL OR p.codsat = linea)),
    vta AS (
        SELECT extract(year FROM date '1899-12-31' + d.fchtrn)::int AS anio,
               extract(month FROM date '1899-12-31' + d.fchtrn)::int AS mes, e.zonac,
               CASE WHEN por_estacion THEN e.codgas ELSE 0 END AS codgas,
               CASE WHEN por_producto THEN p.codprd ELSE 0 END AS codprd,
               sum(d.can) AS ventas, count(DISTINCT d.fchtrn)::int AS dias
        FROM Despachos d JOIN est e ON e.codgas = d.codgas JOIN prd p ON p.codprd = d.codprd
        WHERE d.fchtrn BETWEEN fi - date '1899-12-31' AND ff - date '1899-12-31'
          AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
        GROUP BY 1, 2, 3, 4, 5),
    pre AS (
        SELECT b.anio, b.mes, e.zonac, CASE WHEN por_estacion THEN e.codgas ELSE 0 END AS codgas,
               CASE WHEN por_producto THEN p.codprd ELSE 0 END AS codprd, sum(b.vol) AS pres
        FROM Presupuestos b JOIN est e ON e.codgas = b.codgas JOIN prd p ON p.codprd = b.codprd
        GROUP BY 1, 2, 3, 4, 5),
    cal AS (
        SELECT v.*, coalesce(b.pres, 0) AS pres, v.ventas / v.dias * x.diasmes AS proy, x.diasmes
        FROM vta v LEFT JOIN pre b USING (anio, mes, zonac, codgas, codprd)
             CROSS JOIN LATERAL (SELECT extract(day FROM make_date(v.anio, v.mes, 1) + interval '1 month - 1 day')::int
                                 AS diasmes) x)
    SELECT c.mes, logistica_mes(c.mes), c.anio::text, round(c.ventas, 2)::text, c.dias, c.diasmes, c.codgas,
           coalesce(e.nomgas, 'Zona ' || c.zonac), round(c.proy, 2)::text, round(c.pres, 2)::text,
           round(c.proy - c.pres, 2)::text, coalesce(round(c.ventas / nullif(c.pres, 0) * 100, 2), 0)::text,
           coalesce(round(c.proy / nullif(c.pres, 0) * 100, 2), 0)::text, c.zonac, c.codprd, p.nomprd
    FROM cal c LEFT JOIN est e ON e.codgas = c.codgas LEFT JOIN prd p ON p.codprd = c.codprd
    ORDER BY c.anio, c.mes, c.zonac, c.codgas, c.codprd
$$;

-- Litros por mes y estación.
CREATE FUNCTION sp_consulta_logistica_periodo(fecha_inicial date, fecha_final date, turno integer, cod_gas integer)
RETURNS TABLE(Mes text, Estacion text, Ejercicio text, Total text)
LANGUAGE sql AS $$
    SELECT m.Mes, m.Estacion, m.Ejercicio, m.VentasReales
    FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, 0, NULL, true, false) m
$$;

-- Litros y días trabajados por mes, estación y producto.
CREATE FUNCTION sp_consulta_logistica_periodo_prodms(fecha_inicial date, fecha_final date, cod_gas integer,
                                                     producto integer, turno integer)
RETURNS TABLE(Mes text, Estacion text, Ejercicio text, Total text, DiasTrabajados integer, DiasTotalesMes integer,
              Producto text, Periodo text)
LANGUAGE sql AS $$
    SELECT m.Mes, m.Estacion, m.Ejercicio, m.VentasReales, m.DiasTrabajados, m.DiasTotalesMes, m.Producto,
           m.Perido::text
    FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, producto, NULL, true, true) m
$$;

-- Proyección contra presupuesto por mes y estación.
CREATE FUNCTION sp_consulta_logistica_periodo_proyms(fecha_inicial date, fecha_final date, turno integer,
                                                     cod_gas integer)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer)
LANGUAGE sql AS $$
    SELECT m.Perido, m.Mes, m.Ejercicio, m.VentasReales, m.DiasTrabajados, m.DiasTotalesMes, m.CodGasolinera,
           m.Estacion, m.ProyeccionMensual, m.PresupuestoTotal, m.Diferencia, m.PresupuestoPorcentaje,
           m.PresupuestoPorcentaje2, m.ZonaConso
    FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, 0, NULL, true, false) m
$$;

-- Lo mismo totalizado por zona de consolidación.
CREATE FUNCTION sp_consulta_logistica_totalizado_consi(fecha_inicial date, fecha_final date, turno integer,
                                                       cod_gas integer)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer)
LANGUAGE sql AS $$
    SELECT m.Perido, m.Mes, m.Ejercicio, m.VentasReales, m.DiasTrabajados, m.DiasTotalesMes, m.CodGasolinera,
           m.Estacion, m.ProyeccionMensual, m.PresupuestoTotal, m.Diferencia, m.PresupuestoPorcentaje,
           m.PresupuestoPorcentaje2, m.ZonaConso
    FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, 0, NULL, false, false) m
$$;

-- Totalizado por zona de consolidación y producto.
CREATE FUNCTION sp_consulta_logistica_totalizado_consi_tm(fecha_inicial date, fecha_final date, turno integer,
                                                          producto integer)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer, ProductoId integer, Producto text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_mensual(fecha_inicial, fecha_final, turno, 0, producto, NULL, false, true)
$$;

-- Proyección contra presupuesto por mes, estación y producto (todas las líneas).
CREATE FUNCTION sp_consulta_logistica_periodo_prod_ms(fecha_inicial date, fecha_final date, turno integer,
    cod_gas integer, producto integer)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer, ProductoId integer, Producto text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, producto, NULL, true, true)
$$;

-- Línea TSP (premium).
CREATE FUNCTION sp_consulta_logistica_periodo_prod_ms_tsp(fecha_inicial date, fecha_final date, turno integer,
    cod_gas integer, producto integer)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer, ProductoId integer, Producto text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, producto, '15101515', true, true)
$$;

-- Línea DS (diésel).
CREATE FUNCTION sp_consulta_logistica_periodo_prod_ms_ds(fecha_inicial date, fecha_final date, turno integer,
    cod_gas integer, producto integer)
RETURNS TABLE(Perido integer, Mes text, Ejercicio text, VentasReales text, DiasTrabajados integer,
              DiasTotalesMes integer, CodGasolinera integer, Estacion text, ProyeccionMensual text,
              PresupuestoTotal text, Diferencia text, PresupuestoPorcentaje text, PresupuestoPorcentaje2 text,
              ZonaConso integer, ProductoId integer, Producto text)
LANGUAGE sql AS $$
    SELECT * FROM logistica_mensual(fecha_inicial, fecha_final, turno, cod_gas, producto, '15101505', true, true)
$$;

-- Litros por semana (ISO: semana y su año) y producto en cada zona; @turno = zona.
CREATE FUNCTION sp_consulta_logistica_semanal(fecha_inicial date, fecha_final date, turno integer, producto integer)
RETURNS TABLE(Semana integer, TotalSemanal text, CodProducto integer, annf integer, Producto text, Zona integer)
LANGUAGE sql AS $$
    SELECT extract(week FROM x.f)::int, round(sum(d.can), 2)::text, d.codprd, extract(isoyear FROM x.f)::int,
           p.den::text, coalesce(z.zona, 0)
    FROM Despachos d CROSS JOIN LATERAL (SELECT date '1899-12-31' + d.fchtrn AS f) x
         JOIN Productos p ON p.cod = d.codprd LEFT JOIN ZonasGasolinera z ON z.codgas = d.codgas
    WHERE d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' AND fecha_final - date '1899-12-31'
      AND (turno = 0 OR z.zona = turno) AND (producto = 0 OR d.codprd = producto)
      AND coalesce(d.tiptrn, 1) NOT IN (2, 3)
    GROUP BY 4, 1, 3, 5, 6
    ORDER BY 4, 1, 6, 3
$$;

-- Compras de combustible con su factura: Subtotal = litros facturados x precio; Total = Subtotal + IVA + IEPS.
CREATE FUNCTION sp_consulta_logistica_comprasfac(fecha_inicial date, fecha_final date, cod_gas integer,
                                                 producto integer)
RETURNS TABLE(Fecha text, CodGasolineras integer, Estacion text, Producto text, CodProducto integer, RFC text,
              CantidadCompra text, Turno text, CodOpr text, Proveedor text, Referencia text, Folio text,
              Cantidad text, Precio text, Subtotal text, iva text, ieps text, Total text)
LANGUAGE sql AS $$
    SELECT to_char(c.fch, 'YYYY-MM-DD'), c.codgas, g.Nombre::text, p.den::text, c.codprd, c.rfc::text,
           c.canrec::text, c.nrotur::text, c.codopr::text, c.prv::text, c.ref::text, c.folio::text, c.can::text,
           c.pre::text, round(c.can * c.pre, 2)::text, c.iva::text, c.ieps::text,
           round(c.can * c.pre + c.iva + c.ieps, 2)::text
    FROM ComprasCombustible c JOIN Gasolineras g ON g.Codigo = c.codgas JOIN Productos p ON p.cod = c.codprd
    WHERE c.fch BETWEEN fecha_inicial AND fecha_final
      AND (cod_gas = 0 OR c.codgas = cod_gas) AND (producto = 0 OR c.codprd = producto)
    ORDER BY c.fch, c.nrotur, c.codgas, c.codprd
$$;

-- Estado de los tanques por estación y producto en una fecha: capacidad operativa, existencia (última lectura de
-- cada tanque hasta esa fecha), venta del día, venta promedio diaria de los 7 días que terminan en la fecha,
-- llenado (%) y días de inventario = existencia / promedio. Estado: Crítico en o bajo el volumen mínimo de
-- operación, Bajo con menos de 3 días de inventario, si no Normal.
CREATE FUNCTION sp_consulta_dasreporte(fecha_inicial date, cod_gas integer)
RETURNS TABLE(CodigoGasolinera integer, Estacion text, CodProd text, Producto text, CapacidadOpe text, Volumen text,
              TotalizadoEst text, Porcentaje text, DiasInventario text, Promedio text, Estado text)
LANGUAGE sql AS $$
    WITH tan AS (
        SELECT t.codgas, t.codprd, sum(t.capope) AS cap, sum(t.volmin) AS volmin,
               sum((SELECT l.vol FROM LecturasSonda l WHERE l.codgas = t.codgas AND l.nrotan = t.nro
                      AND l.fch < fecha_inicial + 1 ORDER BY l.fch DESC, l.id DESC LIMIT 1)) AS vol
        FROM Tanques t WHERE cod_gas = 0 OR t.codgas = cod_gas
        GROUP BY 1, 2),
    cal AS (
        SELECT t.*,
            (SELECT coalesce(sum(d.can), 0) FROM Despachos d WHERE d.codgas = t.codgas AND d.codprd = t.codprd
               AND coalesce(d.tiptrn, 1) <> 2
               AND d.fchtrn = fecha_inicial - date '1899-12-31') AS dia,
            (SELECT coalesce(sum(d.can), 0) / 7 FROM Despachos d WHERE d.codgas = t.codgas AND d.codprd = t.codprd
               AND coalesce(d.tiptrn, 1) <> 2
               AND d.fchtrn BETWEEN fecha_inicial - date '1899-12-31' - 6 AND fecha_inicial - date '1899-12-31') AS prom
        FROM tan t)
    SELECT c.codgas, g.Nombre::text, c.codprd::text, p.den::text, round(c.cap, 2)::text, round(c.vol, 2)::text,
           round(c.dia, 2)::text, round(c.vol / nullif(c.cap, 0) * 100, 2)::text,
           round(c.vol / nullif(c.prom, 0), 2)::text, round(c.prom, 2)::text,
           CASE WHEN c.vol <= c.volmin THEN 'Crítico' WHEN c.vol / nullif(c.prom, 0) < 3 THEN 'Bajo' ELSE 'Normal' END
    FROM cal c JOIN Gasolineras g ON g.Codigo = c.codgas JOIN Productos p ON p.cod = c.codprd
    ORDER BY c.codgas, c.codprd
$$;
