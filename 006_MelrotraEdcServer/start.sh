#!/usr/bin/env bash
# Starts the EDC server's web service (006) on 127.0.0.1: fastcgi-mono-server4 runs this folder as the ASP.NET application
# under the virtual path /melrotra/<solutionId>/<projectId>/EdcServer (the ids name a solution and project of the
# windows service's solutions folder) and nginx hands it the requests.
# Usage: ./start.sh [port] [solutionId] [projectId]  (default 8006 contosocom contosocom); Ctrl-C or SIGTERM stops all.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-8006}"
vpath="/melrotra/${2:-contosocom}/${3:-contosocom}/EdcServer"
fastcgi_port="$((port + 1000))"
run="$(mktemp -d "${TMPDIR:-/tmp}/melrotra-edc-server.XXXXXX")"
chmod 755 "$run"  # nginx workers (nobody, when started as root) keep request bodies in it
export MONO_IOMAP=all

[ -f "$here/bin/Melrotra.EdcServer.dll" ] || dotnet build "$here/Melrotra.EdcServer.csproj"

pids=()
# 1. The windows service (008), at the WindowsService.ServiceUrl of Web.config (http://127.0.0.1:8733/EdcServerWindowsService/),
#    unless it runs already; it is ready once it answers (its start builds it and puts the example solution in place).
service_url="http://127.0.0.1:8733/EdcServerWindowsService/"
if ! curl -s -o /dev/null "$service_url"; then
    "$here/../008_MelrotraEdcServerWindowsService/start.sh" &
    pids+=($!)
    for _ in $(seq 300); do curl -s -o /dev/null "$service_url" && break; sleep 1; done
fi

# 2. fastcgi-mono-server4 with the app, and nginx in front of it; nginx's root holds the virtual path as a link to here.
mkdir -p "$run/root$(dirname "$vpath")" && ln -s "$here" "$run/root$vpath"

cat > "$run/nginx.conf" <<NGINX
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/body;
    client_max_body_size 50m;
    # Mono's webHttp encoder takes the process down on a POST without a content type or with an empty JSON body (an
    # empty XML body hangs): such requests pass on as text/plain, read raw, as .NET reads an empty body.
    map "\$content_type|\$content_length" \$body_content_type { "~^[^|]*\|0?\$" text/plain; "~^\|" text/plain; default \$content_type; }
    server {
        listen 127.0.0.1:$port;
        root $run/root;
        location = $vpath { return 301 $vpath/; }
        # The build's folders stay hidden, as IIS hides bin/.
        location ~ ^$vpath/(bin|obj)/ { return 404; }
        location $vpath/ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param CONTENT_TYPE \$body_content_type;
            fastcgi_index _Default.aspx;
            fastcgi_split_path_info ^(.+?\.(?:svc|aspx))(/.*)\$;
            fastcgi_param PATH_INFO \$fastcgi_path_info;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
NGINX

fastcgi-mono-server4 /applications="$vpath":"$here" /socket=tcp:127.0.0.1:"$fastcgi_port" /logfile="$run/fastcgi.log" &
pids+=($!)
nginx -p "$run" -e "$run/nginx-error.log" -c "$run/nginx.conf" -g 'daemon off;' &
pids+=($!)
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM

echo "EDC server web service: http://127.0.0.1:$port$vpath/ (logs in $run)"
wait -n  # until one of them stops; the trap then stops the others
