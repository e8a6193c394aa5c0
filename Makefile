# Builds the package both ways and runs the tests under Mono (see README.md)
XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
TESTDLL = tests/BREWMPVsPkg.Tests/bin/Debug/net48/BREWMPVsPkg.Tests.dll

.PHONY: build test
build:
	dotnet build src/BREWMPVsPkg.csproj -p:VsSdk=real
	dotnet build src/BREWMPImport/BREWMPImport.csproj
	dotnet build stubs/DevenvStandIn/DevenvStandIn.csproj
	dotnet build tests/BREWMPVsPkg.Tests/BREWMPVsPkg.Tests.csproj
	dotnet build stubs/VsHost/VsHost.csproj

test: build
	cd / && MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono $(XUNIT) $(CURDIR)/$(TESTDLL) -parallel none -noshadow -appdomains denied
