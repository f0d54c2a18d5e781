#!/usr/bin/env bash
# Starts the app: the registration service stand-in in the background and the device stand-in in
# this terminal. Quitting the device (quit, or the end of piped input) stops both.
set -e
cd "$(dirname "$0")/.."
bash stubs/RegistrationService/trust-localhost.sh
dotnet build stubs/Device/Device.csproj -v q -nologo -clp:ErrorsOnly
dotnet build stubs/RegistrationService/RegistrationService.csproj -v q -nologo -clp:ErrorsOnly
(cd stubs/RegistrationService/bin/Debug/net10.0 && exec dotnet RegistrationService.dll > service.log 2>&1) &
service=$!
trap 'kill $service 2> /dev/null' EXIT
until (exec 3<> /dev/tcp/127.0.0.1/7443) 2> /dev/null; do sleep 0.2; done
dotnet stubs/Device/bin/Debug/net10.0/Device.dll "$@"
