#!/bin/bash
# Builds everything and runs every test project (bin/*.Tests.dll) under Mono and Xvfb.
# The assemblies share one application domain: Mono aborts when a second domain loads the core.
# Writes the closing line "N passed, N failed" to bin/test-summary.txt and prints it.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build Program.slnx -nologo -v q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
# A copy of the runner beside the build: tests that make culture folders beside the running executable
# then stay within this checkout.
mkdir -p bin/runner && cp -ru "$packages/xunit.runner.console/2.9.3/tools/net48/." bin/runner/
runner="bin/runner/xunit.console.exe"
export MONO_IOMAP=all
rm -f bin/TestResults.xml
# One app domain for all test assemblies: under Mono a second assembly in its own domain
# aborts the runtime (mono_class_from_mono_type_internal) while xunit orders its collections.
# Mono keeps its registry and file-dialog settings under $HOME/.mono: a home of this checkout's own keeps
# runs of other checkouts (and folders they remove) out of these tests.
mkdir -p bin/home
# libgdiplus may abort the runtime while fonts are freed (a known race in its font cache): then no results
# file is written and the run is made once more. no-gdb-backtrace keeps the crash report from hanging; should it
# hang all the same, the attempt is ended after 20 minutes (a whole run takes under 10).
export MONO_DEBUG=no-gdb-backtrace
for attempt in 1 2; do
    HOME="$PWD/bin/home" timeout -k 30 1200 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/*.Tests.dll -noshadow -parallel none -appdomains denied -xml bin/TestResults.xml
    status=$?
    [ -f bin/TestResults.xml ] && break
    echo "(the runtime aborted before writing the results; running the tests again)"
done
python3 - <<'PY' | tee bin/test-summary.txt
import xml.etree.ElementTree as ET
try:
    asm = ET.parse("bin/TestResults.xml").getroot().findall("assembly")
except Exception:
    asm = []
passed = sum(int(a.get("passed", 0)) for a in asm)
failed = sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in asm)
print(f"{passed} passed, {failed} failed")
PY
# The results file decides: Mono's WinForms may throw from a finalizer as the runner exits, after
# every result is written, which makes the exit code non-zero although no test failed.
python3 -c '
import sys, xml.etree.ElementTree as ET
a = ET.parse("bin/TestResults.xml").getroot().findall("assembly")
bad = sum(int(x.get("failed", 0)) + int(x.get("errors", 0)) for x in a)
sys.exit(0 if a and bad == 0 else 1)' 2>/dev/null || exit 1
[ $status -ne 0 ] && echo "(the runner exited with $status after writing every result)"
exit 0
