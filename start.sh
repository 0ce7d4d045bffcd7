#!/usr/bin/env bash
# Builds the site and serves it on 127.0.0.1:${PORT:-8080}: nginx in front of Mono's FastCGI server
# on 127.0.0.1:${FCGI_PORT:-9000}. Both stop when this script is stopped.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-9000}
dotnet build -c Release "$root/PaperBasedTest.csproj"

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location / {
            fastcgi_pass 127.0.0.1:$fcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fcgi_port &
fcgi=$!
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
web=$!
trap 'kill $fcgi $web 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$port/testmonitor/keypromt.aspx and http://127.0.0.1:$port/sites3/Std_DoTest1.aspx?pbt_id=1"
wait
