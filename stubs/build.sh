#!/bin/sh
# Builds the native stand-ins in stubs/ (see each source's header for what it stands in for):
#   stubs/modes/libmodes.so     - modes.dll (AES-GCM for 002_Encrpty), on OpenSSL libcrypto
#   stubs/ptyshim/libptyshim.so - LD_PRELOAD modem-line answers so Mono's SerialPort opens a pty
# and then the stand-in meter (stubs/meter, built with the solution by `dotnet build`).
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o modes/libmodes.so modes/modes.c -lcrypto
gcc -shared -fPIC -O2 -o ptyshim/libptyshim.so ptyshim/ptyshim.c -ldl
