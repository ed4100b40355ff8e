# Builds the viewer's native stand-in, the library, the example and the tests, and runs them
# under Mono with the stand-in on LD_LIBRARY_PATH.
NUGET_PACKAGES ?= $(HOME)/.nuget/packages
RUN = LD_LIBRARY_PATH=$(CURDIR)/stubs mono

test: build
	$(RUN) $(NUGET_PACKAGES)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Interop.MibeRel.Tests.dll

example: build
	$(RUN) example/bin/Debug/net48/Example.exe example/model.txt example/parts.txt 2

build:
	gcc -Wall -shared -fPIC -o stubs/libole32.so stubs/ole32.c
	dotnet build example
	dotnet build tests

.PHONY: test example build
