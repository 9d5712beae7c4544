/*
 * These tests build a small little-endian ELF64 image in memory, write it to a temporary file,
 * open it through ElfParser and ElfHeader, and delete the file right after opening. Each test then
 * wraps entries of that image in Program64Header or Section64Header and checks the fields they
 * read, or writes fields through the setters and reads them back. Java-side failures are expected
 * to reach the caller as Java.Lang.Throwable, both for null arguments and for a file that is not
 * ELF.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using Com.Alrarex.Relinker.Elf;
using Xunit;

public class ElfTests
{
	// A little-endian ELF64 file: program headers PT_LOAD and PT_DYNAMIC at 0x40, then two section headers.
	static (ElfParser, ElfHeader) Open ()
	{
		// The 0x40-byte ELF header, two 56-byte program headers and two 64-byte section headers
		// give 0x130 bytes, with section headers starting at 0xB0.
		var elf = new byte [0x40 + 2 * 56 + 2 * 64];
		// Each field goes in as eight little-endian bytes, in rising order, so a narrower field is written over by the next.
		void Put (int at, long value) => BinaryPrimitives.WriteInt64LittleEndian (elf.AsSpan (at), value);
		"\u007FELF\u0002\u0001"u8.CopyTo (elf);
		Put (0x20, 0x40);
		Put (0x28, 0x40 + 2 * 56);
		Put (0x36, 56);
		Put (0x3A, 64);
		// This must follow the write at 0x3A, whose eight bytes run through 0x41 and would
		// otherwise zero the type of program header 0 (1, PT_LOAD); 0x28 into an entry is memsz.
		Put (0x40, 1);
		Put (0x40 + 0x28, 0x1000);
		// The second program header starts at 0x40 + 56 = 0x78; type 2 is PT_DYNAMIC, and 0x8,
		// 0x10 and 0x28 hold offset, vaddr and memsz.
		Put (0x78, 2);
		Put (0x78 + 0x8, 0x2f00);
		Put (0x78 + 0x10, 0x3f00);
		Put (0x78 + 0x28, 0x200);
		// The second section header starts at 0xB0 + 64 = 0xF0, and 0x2C into it is sh_info, so
		// index 1 should read 23.
		Put (0xB0 + 64 + 0x2C, 23);
		var path = Path.GetTempFileName ();
		File.WriteAllBytes (path, elf);
		var parser = new ElfParser (path);
		File.Delete (path);
		return (parser, new ElfHeader (parser));
	}

	[Fact]
	public void ProgramHeaderReadsTheEntryAtItsIndex ()
	{
		var (parser, header) = Open ();
		var load = new Program64Header (parser, header, 0);
		var dynamic = new Program64Header (parser, header, 1);
		Assert.Equal ((ElfProgramHeader.PtLoad, 0x1000L), (load.Type, load.Memsz));
		Assert.Equal ((ElfProgramHeader.PtDynamic, 0x2f00L, 0x3f00L, 0x200L), (dynamic.Type, dynamic.Offset, dynamic.Vaddr, dynamic.Memsz));
	}

	[Fact]
	public void SectionHeaderReadsInfo ()
	{
		var (parser, header) = Open ();
		Assert.Equal (23, new Section64Header (parser, header, 1).Info);
	}

	[Fact]
	public void SettersWriteIntoTheJavaObject ()
	{
		var (parser, header) = Open ();
		var program = new Program64Header (parser, header, 0) { Type = 6, Offset = 7, Vaddr = 8, Memsz = 9 };
		var section = new Section64Header (parser, header, 0) { Info = 10 };
		Assert.Equal ((6L, 7L, 8L, 9L, 10L), (program.Type, program.Offset, program.Vaddr, program.Memsz, section.Info));
	}

	[Fact]
	public void NullParserOrHeaderThrowsJavaThrowable ()
	{
		var (parser, header) = Open ();
		Assert.Throws<Java.Lang.Throwable> (() => new Program64Header (null, header, 0));
		Assert.Throws<Java.Lang.Throwable> (() => new Section64Header (parser, null, 0));
	}

	[Fact]
	public void OpeningAFileThatIsNotElfThrowsJavaThrowable ()
	{
		var path = Path.GetTempFileName ();
		File.WriteAllText (path, "not an ELF file");
		var thrown = Assert.Throws<Java.Lang.Throwable> (() => new ElfParser (path));
		File.Delete (path);
		// The thrown Java message is expected to name the file that failed to parse.
		Assert.Contains (path, thrown.Message);
	}
}
