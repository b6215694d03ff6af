#!/bin/bash
# (Re)starts fastcgi-mono-server4 on the web root and waits until the site answers.
# The server gets no inherited descriptors above 2, so it never keeps a caller's flock lock.
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=/tmp/galrivex
[ -f $RUN/fastcgi.pid ] && kill "$(cat $RUN/fastcgi.pid)" 2>/dev/null && sleep 1
export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/:"$ROOT/galriVex/src/JALNOTO" /socket=tcp:127.0.0.1:9000 > $RUN/fastcgi.log 2>&1 < /dev/null 3>&- 4>&- 5>&- 6>&- 7>&- 8>&- 9>&- &
echo $! > $RUN/fastcgi.pid
for i in $(seq 1 60); do
  [ "$(curl -s -o /dev/null -w "%{http_code}" http://127.0.0.1/login.aspx)" != 502 ] && break
  sleep 2
done
