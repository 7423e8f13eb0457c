# make test: builds everything and runs the tests; make run: starts the stand-in server and the
# example host on the sample document.
PORT = 8039
XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
export MONO_IOMAP = all

# The tests reference the add-in, the stand-ins and the host, so this builds them all.
build: stubs/libkernel32.so
	dotnet build -nologo -v q tests/Tests.csproj

stubs/libkernel32.so: stubs/kernel32.c
	gcc -shared -fPIC -O2 -o $@ $<

test: build
	xvfb-run -a mono $(XUNIT) tests/bin/Debug/net48/Tests.dll -noshadow

run: build
	mono stubs/Server/bin/Debug/net48/Server.exe $(PORT) 300 & \
	server=$$!; sleep 2; \
	mono example/bin/Debug/net48/WpsHost.exe example/sample.txt; \
	kill $$server

.PHONY: build test run
