using System;
using Xunit.Internal;

// Usage: <assembly path> <class full name> <method name>
var (sourceFile, sourceLine) = CecilSourceInformationProviderHelper.ForceCreate(args[0]).GetSourceInformation(args[1], args[2]);
Console.WriteLine($"{sourceFile ?? "(unknown file)"}:{sourceLine?.ToString() ?? "(unknown line)"}");
