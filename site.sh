#!/bin/bash
# ./site.sh test: build, start the site and pass the tests; ./site.sh start: serve the site until stopped.
set -e
cd "$(dirname "$0")"
ROOT=$PWD PORT=${PORT:-8080} RUN=/tmp/hotel-site
export DEBIAN_FRONTEND=noninteractive SITE_URL=http://127.0.0.1:$PORT/
apt-get update -qq
apt-get install -y -qq mono-devel mono-fastcgi-server4 libmono-microsoft-web-infrastructure1.0-cil nginx-light postgresql >/dev/null
pg_ctlcluster 15 main start 2>/dev/null || true
until pg_isready -q -h 127.0.0.1; do sleep 1; done
su postgres -c "psql -qc \"CREATE ROLE hotel LOGIN PASSWORD 'hotel'\"" 2>/dev/null || true
su postgres -c "createdb -O hotel hotel" 2>/dev/null || true
PGPASSWORD=hotel PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U hotel hotel -f src/schema.sql
dotnet build src -nologo -v q -clp:ErrorsOnly
mkdir -p $RUN
cat > $RUN/nginx.conf <<CONF
pid $RUN/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:$ROOT/src /socket=tcp:127.0.0.1:9000 > $RUN/fastcgi.log 2>&1 &
FASTCGI=$!
nginx -c $RUN/nginx.conf
stop() { nginx -c $RUN/nginx.conf -s stop; kill $FASTCGI; pg_ctlcluster 15 main stop; }
trap stop EXIT
for i in $(seq 120); do curl -sf -o /dev/null $SITE_URL && break; sleep 1; done
echo "Site at $SITE_URL"
if [ "$1" = test ]; then dotnet test tests -nologo; else wait $FASTCGI; fi
