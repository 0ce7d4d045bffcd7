#!/usr/bin/env bash
# Builds and starts the site as start.sh does, requests both pages through nginx and
# fastcgi-mono-server4, and checks that each ends at the licence check.
set -u
cd "$(dirname "$0")/.."
export PORT=${PORT:-8181} FCGI_PORT=${FCGI_PORT:-9191}
base=http://127.0.0.1:$PORT
licence='Phần mềm chưa có giấy phép sử dụng.'
bash start.sh &
site=$!
trap 'kill $site 2>/dev/null; wait $site 2>/dev/null' EXIT
# Until both servers answer: nginx gives 502 while the FastCGI server is not up yet.
for _ in $(seq 120); do
  case $(curl -s -o /dev/null -w '%{http_code}' "$base/testmonitor/keypromt.aspx") in 000|502) sleep 1 ;; *) break ;; esac
done

passed=0 failed=0
# check NAME URL PIECE... : the page answers 200, holds every piece, and ends with the last one.
check() {
  local name=$1 url=$2 body status piece ok=1
  shift 2
  body=$(curl -s -w '\n%{http_code}' "$url")
  status=${body##*$'\n'}
  body=${body%$'\n'*}
  [ "$status" = 200 ] || ok=0
  for piece in "$@"; do
    [[ $body == *"$piece"* ]] || ok=0
  done
  [[ $body == *"$piece" ]] || ok=0
  if [ $ok = 1 ]; then
    passed=$((passed + 1)); echo "PASS $name"
  else
    failed=$((failed + 1)); echo "FAIL $name: $status"; echo "$body"
  fi
}

check keypromt "$base/testmonitor/keypromt.aspx" \
  '<!DOCTYPE html><html><head>' \
  "<body style=\"padding-left:20px; background-color:Navy;\">$licence</body></html>"
check Std_DoTest1 "$base/sites3/Std_DoTest1.aspx?pbt_id=1" \
  '<!DOCTYPE html><html><head>' \
  '<script type="text/javascript"  src="js/ASCIIMathML.js"></script>' \
  "<body onkeydown=\"return showKeyCode(event);\">"$'\r\n'"$licence</body></html>"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
