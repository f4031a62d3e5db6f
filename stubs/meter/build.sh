#!/bin/bash
# Builds the native stand-ins of the meter link into each folder given:
#   bash stubs/meter/build.sh <dir> [<dir> ...]
#   libmodes.so   - stands in for modes.dll (AES-GCM of 002_Encrpty), on OpenSSL libcrypto
#   libptyshim.so - LD_PRELOAD library answering modem-line ioctls so Mono's SerialPort opens a pty
set -e
src=$(cd "$(dirname "$0")/.." && pwd)
for out in "${@:?usage: bash stubs/meter/build.sh <dir> [<dir> ...]}"; do
    mkdir -p "$out"
    gcc -shared -fPIC -O2 -o "$out/libmodes.so" "$src/modes/modes.c" -lcrypto
    gcc -shared -fPIC -O2 -o "$out/libptyshim.so" "$src/ptyshim/ptyshim.c" -ldl
done
