#!/bin/bash
# Builds, starts a throwaway MariaDB and the page (start.sh), checks the page's replies with curl.
cd "$(dirname "$0")"
dotnet build src -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
data=$(mktemp -d)
mariadb-install-db --datadir="$data" --auth-root-authentication-method=normal >/dev/null 2>&1
mariadbd --user=root --datadir="$data" --socket="$data/sock" --bind-address=127.0.0.1 --port=3306 --skip-name-resolve 2>"$data.log" &
db=$!
setsid ./start.sh 2>"$data.web.log" &
web=$!
trap 'kill -- -$web; kill $db; wait; rm -rf "$data" "$data".*' EXIT
sql() { mariadb -S "$data/sock" -uroot "$@"; }
for i in $(seq 30); do sql -e "" 2>/dev/null && break; sleep 1; done
sql -e "CREATE DATABASE odin; CREATE USER odin IDENTIFIED BY 'odin'; GRANT ALL ON odin.* TO odin"
sql odin < db/schema.sql

url="http://127.0.0.1:8080/ProducttypeConfig.aspx"
conn="DBIP=127.0.0.1&DBName=odin&DBUID=odin"
pass=0 fail=0
check() {
  if [ "$2" == "$3" ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL $1: got [$2], want [$3]"; fi
}
for i in $(seq 60); do curl -sf "$url?param=1" >/dev/null && break; sleep 1; done

check "empty table gives an empty reply" "$(curl -s "$url?$conn&DBPWD=odin")" ""
sql odin -e "INSERT INTO ProductType VALUES ('A', 'Alpha'), ('B', 'Beta')"
check "rows with default separators" "$(curl -s "$url?$conn&DBPWD=odin")" $'A|Alpha\r\nB|Beta'
check "reply is text/plain" "$(curl -s -o /dev/null -w '%{content_type}' "$url?$conn&DBPWD=odin")" "text/plain"
check "colsep and rowsep from the query" "$(curl -s "$url?$conn&DBPWD=odin&colsep=%3B&rowsep=~")" "A;Alpha~B;Beta"
check "without DBIP the Web.config connection" "$(curl -s "$url")" $'A|Alpha\r\nB|Beta'
check "param in the query does nothing" "$(curl -s "$url?param=1&$conn&DBPWD=odin")" ""
logged() { cat src/Logs/FE_*.log 2>/dev/null | grep -c "ProducttypeConfig.aspx | Page_Load"; }
before=$(logged)
check "wrong DBPWD gives an empty reply" "$(curl -s "$url?$conn&DBPWD=wrong")" ""
check "wrong DBPWD is logged" "$(logged)" "$((before + 1))"
before=$(logged)
(for i in $(seq 50); do curl -s -o /dev/null "$url?$conn&DBPWD=wrong" & done; wait)
check "50 failures at once are all logged" "$(logged)" "$((before + 50))"

echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
