-- Stand-in for SQL Server for this project (local runs and tests); NOT part of the product.
-- SQL Server behaviour the inline T-SQL of BombasRepository, ClienteRepository and
-- DespachoRepository relies on, for PostgreSQL. The stand-in loads this file at start
-- (idempotent). Nothing beyond what those queries use.

-- ISNULL(a, b)
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible
LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

-- CAST(int AS DATETIME): day 0 is 1900-01-01.
CREATE OR REPLACE FUNCTION public.tsql_datetime(integer) RETURNS timestamp
LANGUAGE sql IMMUTABLE STRICT AS $$SELECT timestamp '1900-01-01' + make_interval(days => $1)$$;

-- datetime - n: n days earlier.
CREATE OR REPLACE FUNCTION public.tsql_datetime_minus(timestamp, integer) RETURNS timestamp
LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 - make_interval(days => $2)$$;

-- CONVERT(type, datetime, style): style 23 is yyyy-mm-dd.
CREATE OR REPLACE FUNCTION public.tsql_convert(timestamp, integer) RETURNS text
LANGUAGE plpgsql IMMUTABLE STRICT AS $$
BEGIN
  IF $2 = 23 THEN RETURN to_char($1, 'YYYY-MM-DD'); END IF;
  RAISE EXCEPTION 'CONVERT style % is not carried by the SQL Server stand-in', $2;
END $$;

-- 'text' + CHAR(n) keeps the CHAR's trailing spaces, as SQL Server does; NULL gives NULL.
CREATE OR REPLACE FUNCTION public.tsql_concat_char(text, bpchar) RETURNS text
LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 || concat($2)';

-- int LIKE text (the stand-in sends LIKE as ILIKE: SQL Server's _CI_ collation): the int is compared as its text.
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
