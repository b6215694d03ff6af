#!/bin/bash
# Starts the program: the database, the outside stand-ins, fastcgi-mono-server4 behind nginx on 127.0.0.1.
# --reset is handed to db.sh: the program starts from empty databases.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
WEB=$ROOT/galriVex/src/JALNOTO
RUN=/tmp/galrivex
# Stops only the processes these scripts started, by the ids they recorded.
stop() { [ -f $RUN/$1.pid ] && kill "$(cat $RUN/$1.pid)" 2>/dev/null && sleep 1; rm -f $RUN/$1.pid; }
stop stubs; stop fastcgi; stop nginx/nginx
bash "$ROOT/scripts/db.sh" "$@"
mkdir -p $RUN/mail $RUN/stubs $RUN/pagseguro $RUN/nginx
for h in www010.dataprev.gov.br consulta2.confirmeonline.com.br consulta.example; do
  grep -q " $h\$" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done
[ -f $RUN/stubs/people.tsv ] || cp "$ROOT/stubs/OutsideServers/people.tsv" $RUN/stubs/people.tsv
nohup mono "$ROOT/stubs/OutsideServers/bin/OutsideServers.exe" http://127.0.0.1:8091/ $RUN/stubs/people.tsv > $RUN/stubs.log 2>&1 &
echo $! > $RUN/stubs.pid
cat > $RUN/nginx/nginx.conf <<CONF
worker_processes 1;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 256; }
http {
  access_log off;
  client_body_temp_path $RUN/nginx;
  fastcgi_temp_path $RUN/nginx;
  proxy_temp_path $RUN/nginx;
  server {
    listen 127.0.0.1:80 default_server;
    server_name localhost 127.0.0.1;
    root $WEB;
    index Default.aspx;
    location /pagseguro/ { proxy_pass http://127.0.0.1:8091; }
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
  server {
    listen 127.0.0.1:80;
    server_name www010.dataprev.gov.br consulta2.confirmeonline.com.br consulta.example;
    location / { proxy_pass http://127.0.0.1:8091; proxy_set_header Host \$host; }
  }
}
CONF
nginx -c $RUN/nginx/nginx.conf
bash "$ROOT/scripts/restart-web.sh"
echo "Open http://127.0.0.1/login.aspx"
