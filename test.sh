#!/usr/bin/env bash
# Installs what is missing, builds, starts the stand-ins (stubs/), runs every test and stops the stand-ins.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth
fi
[ -d stubs/node_modules ] || (cd stubs && npm ci)

S3_PORT=${S3_PORT:-4568}
WS_PORT=${WS_PORT:-4569}
data=$(mktemp -d)
node stubs/s3rver.js "$S3_PORT" "$data/s3" landaren-temp landaren-full landaren-thumb &
s3=$!
node stubs/wsserver.js "$WS_PORT" "$data/ws" &
ws=$!
trap 'kill $s3 $ws 2>/dev/null; rm -rf "$data"' EXIT
for port in "$S3_PORT" "$WS_PORT"; do
  for _ in $(seq 50); do (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
done

export MONO_IOMAP=all
export AWS_ENDPOINT_URL_S3=http://127.0.0.1:$S3_PORT
export WS_STUB_URL=http://127.0.0.1:$WS_PORT/upload
export WS_STUB_DIR=$data/ws
export UCLOUD_STUB_ROOT=$data/ucloud
xvfb-run -a dotnet test LandaRen.sln
