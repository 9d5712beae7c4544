// Stand-in for the bound Java library, written from the binding's JNI signatures and the ELF64 format.
package com.alrarex.relinker.elf;

import java.io.IOException;
import java.nio.ByteBuffer;
import java.nio.file.Files;
import java.nio.file.Paths;

public class ElfParser {
    final ByteBuffer bytes;

    public ElfParser(String path) throws IOException {
        bytes = ByteBuffer.wrap(Files.readAllBytes(Paths.get(path)));
        if (bytes.limit() < 4 || bytes.getInt(0) != 0x7F454C46) {
            throw new IOException("not an ELF file: " + path);
        }
    }

    /** A view of the file in the byte order that the header gives. */
    ByteBuffer bytes(Elf.Header header) {
        return bytes.duplicate().order(header.order);
    }
}
