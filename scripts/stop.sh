#!/bin/bash
# Detiene lo que arrancó scripts/start.sh (PostgreSQL queda en marcha).
source "$(dirname "$0")/common.sh"
detener_servicios
