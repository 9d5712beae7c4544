// Prints, for each index, the 64-bit program header and the section header info of an ELF file.
using System;
using Com.Alrarex.Relinker.Elf;

if (args.Length < 2) {
	Console.Error.WriteLine ("usage: dotnet run --project example -- FILE INDEX...");
	return 1;
}
var parser = new ElfParser (args [0]);
var header = new ElfHeader (parser);
foreach (var index in args [1..]) {
	var program = new Program64Header (parser, header, long.Parse (index));
	var section = new Section64Header (parser, header, int.Parse (index));
	var type = program.Type switch {
		ElfProgramHeader.PtLoad => "PT_LOAD",
		ElfProgramHeader.PtDynamic => "PT_DYNAMIC",
		var other => $"0x{other:x}",
	};
	Console.WriteLine ($"{index}: program header type {type} offset 0x{program.Offset:x} vaddr 0x{program.Vaddr:x} memsz 0x{program.Memsz:x}; section header info {section.Info}");
}
return 0;
