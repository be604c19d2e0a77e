#!/bin/bash
# Instala lo que falta, compila, arranca todo sobre una base nueva, corre las pruebas y detiene lo que arrancó.
source "$(dirname "$0")/common.sh"
instalar
compilar
iniciar_postgres
iniciar_servicios nueva
trap detener_servicios EXIT
for f in "$RAIZ"/tests/data/*.sql; do
  if [ -e "$f" ]; then psql -q -v ON_ERROR_STOP=1 -f "$f" >/dev/null; fi
done
dotnet test "$RAIZ/tests/Total.Tests" -nologo
