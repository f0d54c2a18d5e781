#!/usr/bin/env bash
# Makes the registration service stand-in's localhost certificate trusted on this machine.
set -e
cp "$(dirname "$0")/localhost.crt" /usr/local/share/ca-certificates/regocheck-localhost.crt
update-ca-certificates > /dev/null
