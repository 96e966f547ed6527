#!/usr/bin/env bash
# Installs what is missing, builds every part and runs all tests under Mono inside xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
command -v R >/dev/null || need+=(r-base-core)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
[ -d /usr/lib/mono/4.5/System.Windows.Forms.dll ] || [ -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] || need+=(libmono-system-windows-forms4.0-cil libmono-system-drawing4.0-cil)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends "${need[@]}"
fi
dotnet build Vortex.slnx -c Release -nologo -v q
# The runner is copied beside the exes, since the library looks for the worker beside the running exe.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.* bin/
export MONO_IOMAP=all
xvfb-run -a mono bin/xunit.console.exe bin/Tests.dll -parallel none -noshadow
