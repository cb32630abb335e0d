#!/usr/bin/env bash
# Installs and starts MariaDB when needed and loads schema.sql and data.sql into the database
# that config.ini names: when that database is missing, or always with --fresh.
set -euo pipefail
cd "$(dirname "$0")/.."
conf() { grep "^$1=" config.ini | cut -d= -f2-; }
name=$(conf db.name); user=$(conf db.username); pass=$(conf db.password)

if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start >/dev/null 2>&1 || { mysqld_safe >/dev/null 2>&1 & }
    for i in $(seq 1 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
if [ "${1:-}" = "--fresh" ] || ! mysql -e "USE \`$name\`" >/dev/null 2>&1; then
    mysql -e "DROP DATABASE IF EXISTS \`$name\`; CREATE DATABASE \`$name\` CHARACTER SET utf8mb4;
        CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$pass';
        CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$pass';
        GRANT ALL ON \`$name\`.* TO '$user'@'127.0.0.1'; GRANT ALL ON \`$name\`.* TO '$user'@'localhost';"
    mysql "$name" < database/schema.sql
    mysql "$name" < database/data.sql
    echo "Base de datos $name cargada."
fi
