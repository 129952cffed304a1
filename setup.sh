#!/bin/sh
# Installs what the back end and its tests need, starts MariaDB and the aiosmtpd mail stand-in,
# and recreates database ralradex from db/schema.sql.
set -e
cd "$(dirname "$0")"
SUDO=$([ "$(id -u)" = 0 ] || echo sudo)
PKGS="mono-devel libmono-system-servicemodel4.0a-cil libmono-system-servicemodel-web4.0-cil libmono-system-web-extensions4.0-cil mariadb-server python3-aiosmtpd"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
    $SUDO apt-get update
    $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y $PKGS
fi
$SUDO mysqladmin ping >/dev/null 2>&1 || $SUDO service mariadb start
if ! pgrep -f "aiosmtpd -n -l 127.0.0.1:2525" >/dev/null; then
    nohup /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >/tmp/aiosmtpd.log 2>&1 &
fi
$SUDO mysql -e "DROP DATABASE IF EXISTS ralradex; CREATE DATABASE ralradex;
    CREATE USER IF NOT EXISTS 'ralradex'@'localhost' IDENTIFIED BY 'ralradex';
    GRANT ALL ON ralradex.* TO 'ralradex'@'localhost';"
$SUDO mysql ralradex < db/schema.sql
