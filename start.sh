#!/bin/bash
# 启动网站: 需要时先编译, 缺少数据库时按 web/App_Data/schema.sql 建立, 再由 fastcgi-mono-server4 + nginx 提供服务.
# 设置: PORT (默认 8080), SITE_ROOT (默认 web; 指向不存在的目录时先把 web 复制过去, 不带数据库).
# 前台运行, Ctrl+C 或 SIGTERM 干净地停止.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
SITE_ROOT=${SITE_ROOT:-web}

# 同时启动的几份网站只编译一次.
flock src bash -c '[ -f web/bin/solneren.dll ] && [ -z "$(find src stubs solneren.csproj -newer web/bin/solneren.dll -print -quit)" ] ||
  dotnet build solneren.csproj -nologo -v q'
if [ ! -d "$SITE_ROOT" ]; then
  mkdir -p "$SITE_ROOT"
  cp -r web/. "$SITE_ROOT"
  rm -rf "$SITE_ROOT/database"
fi
ROOT=$(realpath "$SITE_ROOT")
mkdir -p "$ROOT/database"
for f in solneren.aspx base_tab.aspx back.aspx; do
  [ -f "$ROOT/database/$f" ] || sqlite3 "$ROOT/database/$f" < "$ROOT/App_Data/schema.sql"
done

RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
user $(id -un); daemon off; worker_processes 1; pid $RUN/nginx.pid; error_log $RUN/nginx.err;
events { worker_connections 64; }
http { access_log off; client_max_body_size 20m; client_body_temp_path $RUN/cb; fastcgi_temp_path $RUN/fc;
  proxy_temp_path $RUN/px; uwsgi_temp_path $RUN/uw; scgi_temp_path $RUN/sc;
  server { listen 127.0.0.1:$PORT; root $ROOT; index Default.aspx;
    location / { fastcgi_pass unix:$RUN/fcgi.sock; include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }
CONF

stop() { kill $FCGI $NGINX 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$RUN"; exit 0; }
trap stop INT TERM
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=unix:"$RUN/fcgi.sock" > "$RUN/fcgi.log" 2>&1 &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
echo "solneren: http://127.0.0.1:$PORT/"
wait
