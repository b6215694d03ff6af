#!/bin/bash
# Starts Debian's MariaDB on 127.0.0.1:3306 and loads galriVex/sql/*.sql (run as root; safe to run again).
# With --reset it first drops the databases and the run data, so the tests start from an empty program.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)

for h in mysql.db.example mysql.records.example; do
  grep -qE "^127\.0\.0\.1[[:space:]]+(.*[[:space:]])?$h([[:space:]]|\$)" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done

[ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql > /dev/null
install -d -o mysql -g mysql /run/mysqld

up() { mysqladmin --protocol=socket -uroot ping > /dev/null 2>&1; }
start() {
  service mariadb start > /dev/null 2>&1 || true
  if ! up; then
    nohup mysqld_safe > /dev/null 2>&1 &
  fi
  for i in $(seq 1 60); do up && return 0; sleep 1; done
  echo "MariaDB did not start" >&2; exit 1
}

up || start

if [ "$1" = "--reset" ]; then
  for f in "$ROOT"/galriVex/sql/*.sql; do
    mysql --protocol=socket -uroot -e "drop database if exists $(basename "$f" .sql)"
  done
  rm -rf /tmp/galrivex/mail /tmp/galrivex/pagseguro /tmp/galrivex/stubs
fi
for f in "$ROOT"/galriVex/sql/*.sql; do
  mysql --protocol=socket -uroot --default-character-set=utf8mb4 < "$f"
done
echo "MariaDB ready on 127.0.0.1:3306"
