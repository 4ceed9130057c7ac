#!/bin/bash
# Builds the native stand-ins (card readers: libSSCard, libSSSE32, libSSCardDriver, libNationECCode;
# Windows ini API: libkernel32) with gcc into the folder given as first argument, e.g. bash stubs/build-native.sh bin
set -e
out=${1:?usage: build-native.sh OUTDIR}
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$out"
for n in SSCard SSSE32 SSCardDriver NationECCode; do
    gcc -shared -fPIC -O2 -Wall -Wno-format-truncation -o "$out/lib$n.so" "$here/CardReaders/$n.c"
done
gcc -shared -fPIC -O2 -Wall -Wno-format-truncation -o "$out/libkernel32.so" "$here/Kernel32/kernel32.c"
