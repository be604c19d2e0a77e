#!/bin/bash
# Instala lo que falta, compila y arranca PostgreSQL, los sustitutos de stubs/, Mono (FastCGI) y nginx en 127.0.0.1:8080.
source "$(dirname "$0")/common.sh"
instalar
compilar
iniciar_postgres
iniciar_servicios
echo "Back end en http://127.0.0.1:8080/ (detener: bash scripts/stop.sh)"
