// Stand-in for the bound Java library, written from the binding's JNI signatures and the ELF64 format.
package com.alrarex.relinker.elf;

import java.nio.ByteBuffer;
import java.nio.ByteOrder;

public final class Elf {
    public abstract static class ProgramHeader {
        public static final int PT_LOAD = 1;
        public static final int PT_DYNAMIC = 2;

        public long type;
        public long offset;
        public long vaddr;
        public long memsz;
    }

    public abstract static class SectionHeader {
        public long info;
    }

    public static class Header {
        final ByteOrder order;
        final long phoff;
        final long shoff;
        final int phentsize;
        final int shentsize;

        public Header(ElfParser parser) {
            order = parser.bytes.get(5) == 2 ? ByteOrder.BIG_ENDIAN : ByteOrder.LITTLE_ENDIAN;
            ByteBuffer bytes = parser.bytes(this);
            phoff = bytes.getLong(0x20);
            shoff = bytes.getLong(0x28);
            phentsize = bytes.getShort(0x36) & 0xFFFF;
            shentsize = bytes.getShort(0x3A) & 0xFFFF;
        }
    }
}
