#!/usr/bin/env bash
# Starts the solution upload site on 127.0.0.1: fastcgi-mono-server4 runs this folder as the ASP.NET application and
# nginx hands it the requests. Usage: ./start.sh [port]  (default 8002); Ctrl-C or SIGTERM stops both.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-8002}"
fastcgi_port="$((port + 1000))"
run="$(mktemp -d "${TMPDIR:-/tmp}/melrotra-solution-upload.XXXXXX")"
chmod 755 "$run"  # nginx workers (nobody, when started as root) keep upload bodies in it
export MONO_IOMAP=all

[ -f "$here/bin/Melrotra.EdcServer.SolutionUploadService.dll" ] || dotnet build "$here/Melrotra.EdcServer.SolutionUploadService.csproj"

cat > "$run/nginx.conf" <<EOF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/body;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$port;
        root $here;
        # The build's folders stay hidden, as IIS hides bin/.
        location ~ ^/(bin|obj)/ { return 404; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
EOF

fastcgi-mono-server4 /applications=/:"$here" /socket=tcp:127.0.0.1:"$fastcgi_port" /logfile="$run/fastcgi.log" &
fastcgi_pid=$!
nginx -p "$run" -e "$run/nginx-error.log" -c "$run/nginx.conf" -g 'daemon off;' &
nginx_pid=$!
trap 'kill "$nginx_pid" "$fastcgi_pid" 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM

echo "Solution upload site: http://127.0.0.1:$port/Default.aspx and http://127.0.0.1:$port/SimpleUpload.aspx (logs in $run)"
wait -n  # until one of them stops; the trap then stops the other
