#!/usr/bin/env bash
# Starts the terminal client under Mono, as on the device: code page 932 (LANG=ja_JP.SJIS) and
# its rooted backslash paths mapped to /ITMATEXII (MONO_IOMAP=all). A first start writes
# /ITMATEXII/APP.XML pointing the client at the stand-in server on this machine.
set -e
cd "$(dirname "$0")"
dotnet build src/PDAVII.csproj -v q -nologo >/dev/null
if [ ! -f /ITMATEXII/APP.XML ]; then
  mkdir -p /ITMATEXII
  echo '<ITMATEXII><SETTING><IP>127.0.0.1</IP><PORT>12001</PORT></SETTING></ITMATEXII>' > /ITMATEXII/APP.XML
fi
LANG=ja_JP.SJIS MONO_IOMAP=all exec mono src/bin/Debug/net48/PDAVII.exe
