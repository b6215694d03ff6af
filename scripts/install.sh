#!/bin/bash
# Installs what the project needs from Debian's packages (run as root).
set -e
need=""
for p in mono-devel mono-fastcgi-server4 nginx mariadb-server curl; do
  dpkg -s $p >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi
