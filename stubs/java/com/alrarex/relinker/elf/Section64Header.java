// Stand-in for the bound Java library, written from the binding's JNI signatures and the ELF64 format.
package com.alrarex.relinker.elf;

public class Section64Header extends Elf.SectionHeader {
    public Section64Header(ElfParser parser, Elf.Header header, int index) {
        int at = Math.toIntExact(header.shoff + (long) index * header.shentsize);
        info = parser.bytes(header).getInt(at + 0x2C) & 0xFFFFFFFFL;
    }
}
