#!/usr/bin/env bash
# Installs what prisatra needs on this machine and starts it, once: MariaDB with the posdata
# database, CUPS with a cups-pdf queue for the package printer, and the ordering-site stand-in.
set -e
cd "$(dirname "$0")"

pkgs="mono-devel libmono-system-windows-forms4.0-cil libmono-system-web4.0-cil libgdiplus xvfb
      mariadb-server cups printer-driver-cups-pdf poppler-utils"
missing=""
for p in $pkgs; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi

if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start
fi
mysql -e "CREATE DATABASE IF NOT EXISTS posdata;
          CREATE USER IF NOT EXISTS 'posdata'@'localhost' IDENTIFIED BY 'YOUR_PASSWORD';
          GRANT ALL ON posdata.* TO 'posdata'@'localhost';"
mysql posdata < src/schema.sql

if ! pgrep -x cupsd >/dev/null; then
    service cups start
fi
for i in $(seq 20); do lpstat -r | grep -q "is running" && break; sleep 0.5; done
if ! lpstat -p Package 2>/dev/null | grep -q enabled; then
    lpadmin -p Package -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd
fi

if ! (exec 3<>/dev/tcp/127.0.0.1/8765) 2>/dev/null; then
    nohup python3 stubs/orders_site.py >/tmp/orders_site.log 2>&1 &
    for i in $(seq 20); do (exec 3<>/dev/tcp/127.0.0.1/8765) 2>/dev/null && break; sleep 0.5; done
fi
