# make test: build the program, the reader stand-in and the tests, and run the tests.
# make run: build and start the program on the reader stand-in.
BIN = bin/Debug/net48
TEST_BIN = tests/bin/Debug/net48
STUB = stubs/UhfReaderHid_API
NUGET_PACKAGES ?= $(HOME)/.nuget/packages
XUNIT_CONSOLE = $(NUGET_PACKAGES)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
UHF_HID_DEVICES ?= $(CURDIR)/$(STUB)/tags.txt

.PHONY: build test run

build:
	dotnet build UhfHidSample.csproj
	gcc -shared -fPIC -o $(BIN)/libUhfReaderHid_API.so $(STUB)/UhfReaderHid_API.c

test: build
	dotnet build tests/UhfHidSample.Tests.csproj
	cp $(BIN)/libUhfReaderHid_API.so $(TEST_BIN)/
	xvfb-run -a mono $(XUNIT_CONSOLE) $(TEST_BIN)/UhfHidSample.Tests.dll -noshadow

run: build
	UHF_HID_DEVICES="$(UHF_HID_DEVICES)" mono $(BIN)/UhfHidSample.exe
