#!/bin/bash
# ./run.sh test          installs what is missing, builds, and runs the tests against a copy of the site
#                        with a database made fresh from the schema
# ./run.sh start [port]  builds and serves the site at http://127.0.0.1:<port>/ (8080 unless PORT or the argument says)
set -e
cd "$(dirname "$0")"
packages="mono-devel mono-fastcgi-server4 nginx-light sqlite3 curl libmono-sqlite4.0-cil
  libmono-system-data-linq4.0-cil libmono-microsoft-web-infrastructure1.0-cil"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages; }
dotnet build src -nologo -v q

# serve SITE PORT: makes the database from the schema when it is missing, then starts fastcgi-mono-server4
# (on PORT + 1000) and nginx on 127.0.0.1:PORT in the background.
serve() {
  local site=$1 port=$2 fcgi=$(($2 + 1000)) run
  run=$(mktemp -d)
  [ -f "$site/App_Data/shop.sdf" ] || sqlite3 "$site/App_Data/shop.sdf" < "$site/App_Data/schema.sql"
  sed "s|@SITE@|$site|; s|@PORT@|$port|; s|@FCGI@|$fcgi|; s|@RUN@|$run|" host/nginx.conf > "$run/nginx.conf"
  (cd "$site" && exec fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi) > "$run/fastcgi.log" 2>&1 &
  nginx -p "$run" -e "$run/error.log" -c "$run/nginx.conf" &
  trap 'kill $(jobs -p) 2>/dev/null' EXIT
}

case "$1" in
  test)
    site=$(mktemp -d)/site
    cp -r src "$site"
    rm -f "$site/App_Data/shop.sdf"
    serve "$site" 8090
    curl -sf --retry 60 --retry-connrefused --retry-delay 2 --retry-all-errors http://127.0.0.1:8090/ > /dev/null
    SHOP_URL=http://127.0.0.1:8090/ dotnet test tests -nologo;;
  start)
    port=${2:-${PORT:-8080}}
    serve "$PWD/src" "$port"
    echo "The shop is at http://127.0.0.1:$port/ (admin: email admin, password admin123)"
    wait;;
  *) echo "usage: ./run.sh test | ./run.sh start [port]"; exit 2;;
esac
