#!/bin/bash
# Builds the site if needed, creates its database when missing, and serves it on 127.0.0.1:$PORT
# (default 8080) with fastcgi-mono-server4 behind nginx. SITE_ROOT may name another copy of
# Web/web to serve. Stops both servers when it is stopped (Ctrl-C).
set -e
here=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1000))}
SITE_ROOT=$(cd "${SITE_ROOT:-$here/Web/web}" && pwd)
RUN=${RUN_DIR:-$here/Web/run/$PORT}

if [ ! -f "$SITE_ROOT/bin/Z_Web.dll" ] || [ -n "$(find "$here" -name '*.cs' -newer "$SITE_ROOT/bin/Z_Web.dll" -not -path '*/obj/*' -not -path '*/tests/*' | head -1)" ]; then
    dotnet build "$here/Site.slnx" -nologo -v q
fi
db="$SITE_ROOT/App_Data/site.db"
if [ ! -f "$db" ]; then
    cat "$SITE_ROOT/App_Data/schema.sql" "$SITE_ROOT/App_Data/seed.sql" | sqlite3 "$db"
fi

mkdir -p "$RUN/tmp"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE_ROOT;
        # The static-looking links of Z_Publish's HTML mode (isHtml=1, extension HtmlName), served on
        # IIS by URL-rewrite rules: mapped here to their pages and query (_N after a list = page N).
        rewrite "^/(Article|Product|Simple)_C_(\d+)\.\w+\$" /\$1.aspx?ChannelID=\$2 last;
        rewrite "^/(Article|Product)_C_(\d+)_(\d+)\.\w+\$" /\$1.aspx?ChannelID=\$2&Page=\$3 last;
        rewrite "^/(Article|Product)_(\d+)\.\w+\$" /\$1.aspx?ClassID=\$2 last;
        rewrite "^/(Article|Product)_(\d+)_(\d+)\.\w+\$" /\$1.aspx?ClassID=\$2&Page=\$3 last;
        rewrite "^/(ShowArticle|ShowProduct|Simple)_(\d+)\.\w+\$" /\$1.aspx?ID=\$2 last;
        rewrite "^/(GuestBook|FriendLinks|Order)_(\d+)\.\w+\$" /\$1.aspx?Page=\$2 last;
        rewrite "^/(GuestBook|FriendLinks|Order|Write|ShowOrder|ShowProduct|Simple)\.\w+\$" /\$1.aspx last;
        location ~* ^/(app_data|bin)(/|\$) { return 404; }
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
# Mono's default watcher unloads the application the instant Web.Config changes and aborts the
# request that saved it (settings, install: a server error); polling lets that request finish first.
MONO_MANAGED_WATCHER=1 fastcgi-mono-server4 /applications=/:"$SITE_ROOT" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
nginx -c "$RUN/nginx.conf" -p "$RUN" &
echo "Site:  http://127.0.0.1:$PORT/Default.aspx"
echo "Admin: http://127.0.0.1:$PORT/Admin/Login.aspx"
wait
