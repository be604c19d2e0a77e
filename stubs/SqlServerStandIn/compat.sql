-- Sustituto de SQL Server para este proyecto (ejecuciones locales y pruebas); NO es parte del producto.
-- El comportamiento de SQL Server del que dependen las consultas T-SQL en línea de BombasRepository,
-- ClienteRepository y DespachoRepository, para PostgreSQL. El sustituto carga este archivo al arrancar
-- (idempotente). Nada más allá de lo que usan esas consultas.

-- ISNULL(a, b)
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible
LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

-- CAST(int AS DATETIME): el día 0 es 1900-01-01.
CREATE OR REPLACE FUNCTION public.tsql_datetime(integer) RETURNS timestamp
LANGUAGE sql IMMUTABLE STRICT AS $$SELECT timestamp '1900-01-01' + make_interval(days => $1)$$;

-- datetime - n: n días antes.
CREATE OR REPLACE FUNCTION public.tsql_datetime_minus(timestamp, integer) RETURNS timestamp
LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 - make_interval(days => $2)$$;

-- CONVERT(tipo, datetime, estilo): el estilo 23 es yyyy-mm-dd.
CREATE OR REPLACE FUNCTION public.tsql_convert(timestamp, integer) RETURNS text
LANGUAGE plpgsql IMMUTABLE STRICT AS $$
BEGIN
  IF $2 = 23 THEN RETURN to_char($1, 'YYYY-MM-DD'); END IF;
  RAISE EXCEPTION 'El sustituto de SQL Server no atiende el estilo % de CONVERT', $2;
END $$;

-- 'texto' + CHAR(n) conserva los espacios finales del CHAR, como SQL Server; NULL da NULL.
CREATE OR REPLACE FUNCTION public.tsql_concat_char(text, bpchar) RETURNS text
LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 || concat($2)';

-- int LIKE texto (el sustituto envía LIKE como ILIKE: la intercalación _CI_ de SQL Server): el int se compara como su texto.
CREATE OR REPLACE FUNCTION public.tsql_int_like(integer, text) RETURNS boolean
LANGUAGE sql IMMUTABLE AS 'SELECT $1::text ILIKE $2';

DO $$
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'bpchar'::regtype) THEN
    CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = bpchar, FUNCTION = public.tsql_concat_char);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '-' AND oprleft = 'timestamp'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR public.- (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = public.tsql_datetime_minus);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~*' AND oprleft = 'integer'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR public.~~* (LEFTARG = integer, RIGHTARG = text, FUNCTION = public.tsql_int_like);
  END IF;
END $$;
