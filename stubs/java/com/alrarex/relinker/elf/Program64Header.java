// Stand-in for the bound Java library, written from the binding's JNI signatures and the ELF64 format.
package com.alrarex.relinker.elf;

import java.nio.ByteBuffer;

public class Program64Header extends Elf.ProgramHeader {
    public Program64Header(ElfParser parser, Elf.Header header, long index) {
        ByteBuffer bytes = parser.bytes(header);
        int at = Math.toIntExact(header.phoff + index * header.phentsize);
        type = bytes.getInt(at) & 0xFFFFFFFFL;
        offset = bytes.getLong(at + 0x8);
        vaddr = bytes.getLong(at + 0x10);
        memsz = bytes.getLong(at + 0x28);
    }
}
