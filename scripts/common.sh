#!/bin/bash
# Configuración y pasos comunes de los comandos de arranque y de pruebas.
set -e
RAIZ="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SITIO="$RAIZ/001_Api"
VAR="$RAIZ/.run"
export PGHOST=127.0.0.1 PGPORT=5432 PGUSER=total PGPASSWORD=total PGDATABASE=${PGDATABASE:-total}
mkdir -p "$VAR"

instalar() {
  local faltan=""
  command -v mono >/dev/null || faltan="$faltan mono-complete"
  command -v fastcgi-mono-server4 >/dev/null || faltan="$faltan mono-fastcgi-server4"
  command -v nginx >/dev/null || faltan="$faltan nginx-light"
  command -v pg_ctlcluster >/dev/null || faltan="$faltan postgresql"
  if [ -n "$faltan" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltan >/dev/null
  fi
}

compilar() {
  dotnet build "$RAIZ/Total.sln" -c Release -v q -nologo
  for p in "$RAIZ"/stubs/*/*.csproj; do
    if [ -e "$p" ]; then dotnet build "$p" -c Release -v q -nologo; fi
  done
}

# psql como administrador del clúster (socket local, usuario postgres).
pg_admin() {
  su postgres -c "psql -h /var/run/postgresql -U postgres -d postgres -qAtc \"$1\""
}

iniciar_postgres() {
  local ver; ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
  pg_lsclusters -h | grep -q "^$ver main" || pg_createcluster "$ver" main >/dev/null
  pg_ctlcluster "$ver" main start 2>/dev/null || true
  until pg_admin 'select 1' >/dev/null 2>&1; do sleep 1; done
  pg_admin "select 1 from pg_roles where rolname='total'" | grep -q 1 ||
    pg_admin "create role total login superuser password 'total'" >/dev/null
}

# Crea la base con los archivos del esquema cuando no existe (o siempre, con "nueva").
cargar_esquema() {
  if [ "$1" = nueva ]; then pg_admin "drop database if exists $PGDATABASE with (force)" >/dev/null; fi
  if ! pg_admin "select 1 from pg_database where datname='$PGDATABASE'" | grep -q 1; then
    pg_admin "create database $PGDATABASE owner total" >/dev/null
    for f in "$RAIZ"/003_Total/database/*.sql; do
      if [ -e "$f" ]; then psql -q -v ON_ERROR_STOP=1 -f "$f" >/dev/null; fi
    done
  fi
}

iniciar_servicios() {
  detener_servicios
  cargar_esquema "$1"
  ( cd "$VAR" && exec dotnet "$RAIZ/stubs/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll" ) > "$VAR/sqlserver.log" 2>&1 &
  echo $! > "$VAR/sqlserver.pid"
  ( cd "$VAR" && exec dotnet "$RAIZ/stubs/TimbradoStandIn/bin/Release/net10.0/TimbradoStandIn.dll" ) > "$VAR/timbrado.log" 2>&1 &
  echo $! > "$VAR/timbrado.pid"
  ( cd "$VAR" && exec fastcgi-mono-server4 /applications=/:"$SITIO" /socket=tcp:127.0.0.1:9000 ) > "$VAR/mono.log" 2>&1 &
  echo $! > "$VAR/mono.pid"
  mkdir -p "$VAR/nginx"
  cat > "$VAR/nginx.conf" <<CONF
pid $VAR/nginx.pid;
error_log $VAR/nginx/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $VAR/nginx/body;
  fastcgi_temp_path $VAR/nginx/fastcgi;
  proxy_temp_path $VAR/nginx/proxy;
  uwsgi_temp_path $VAR/nginx/uwsgi;
  scgi_temp_path $VAR/nginx/scgi;
  server {
    listen 127.0.0.1:8080;
    location / {
      root $SITIO;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
  nginx -c "$VAR/nginx.conf"
  for i in $(seq 1 120); do
    curl -sf http://127.0.0.1:8080/api/Home/Hola >/dev/null && return 0
    sleep 1
  done
  echo "El programa no respondió en 127.0.0.1:8080" >&2; return 1
}

detener_servicios() {
  [ -f "$VAR/nginx.pid" ] && nginx -c "$VAR/nginx.conf" -s stop 2>/dev/null || true
  for s in mono timbrado sqlserver; do
    [ -f "$VAR/$s.pid" ] && kill "$(cat "$VAR/$s.pid")" 2>/dev/null || true
    rm -f "$VAR/$s.pid"
  done
  pkill -f "fastcgi-mono-server4.exe /applications=/:$SITIO" 2>/dev/null || true
  sleep 1
}
