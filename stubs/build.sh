#!/bin/bash
# Builds the native stand-ins into the folder given: bash stubs/build.sh <outdir>
set -e
out=${1:?usage: bash stubs/build.sh <outdir>}
src=$(dirname "$0")
mkdir -p "$out"
gcc -shared -fPIC -O2 -o "$out/libkernel32.so" "$src/kernel32/kernel32.c"
gcc -shared -fPIC -O2 -o "$out/libHTCSPApi.so" "$src/htcsp/htcsp.c"
gcc -shared -fPIC -O2 -o "$out/libmodes.so" "$src/modes/modes.c" -lcrypto
gcc -shared -fPIC -O2 -o "$out/libptyshim.so" "$src/ptyshim/ptyshim.c" -ldl
