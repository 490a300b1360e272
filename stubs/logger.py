#!/usr/bin/env python3
# Stand-in for the data logger: makes a pty pair, links its far end to LINK and answers the
# program's requests until it is stopped, building each frame from DATA (see sample.txt).
# Usage: python3 stubs/logger.py LINK DATA
#
# The frames (the program and this stand-in share them):
#   PC -> logger: one byte, 0x41 reads the tag table, 0x42 reads the history.
#   tag table: 0xC1, n, then n entries of 3 bytes: tag number, ID low byte, ID high byte.
#   history: 0xC2, the length L of the record area (3 bytes, little-endian), the number of time
#     points (2 bytes, little-endian), the record area, then a checksum: the low byte of the sum
#     of all bytes before it. A record is, for each tag, reading 1 (low, high), reading 2 (low,
#     high) and a flag byte, then the time as five BCD bytes yy MM dd hh mm. Readings are signed
#     16-bit tenths.
import os, pty, signal, sys, tty

def frames(path):
    rows = [l.split() for l in open(path, encoding='utf-8') if l.strip() and not l.startswith('#')]
    ids = [int(x) for x in rows[0]]
    table = bytes([0xC1, len(ids)]) + b''.join(bytes([k + 1, i & 0xFF, i >> 8]) for k, i in enumerate(ids))
    area = b''
    for row in rows[1:]:
        for k in range(len(ids)):
            r1, r2, flag = row[5 + 3 * k:8 + 3 * k]
            for r in (r1, r2):
                area += (round(float(r) * 10) & 0xFFFF).to_bytes(2, 'little')
            area += bytes([int(flag)])
        area += bytes(int(x) // 10 << 4 | int(x) % 10 for x in row[:5])
    hist = b'\xC2' + len(area).to_bytes(3, 'little') + (len(rows) - 1).to_bytes(2, 'little') + area
    return table, hist + bytes([sum(hist) & 0xFF])

def main(link, data):
    table, hist = frames(data)
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print('logger on', link, flush=True)
    try:
        while True:
            for c in os.read(master, 64):
                if c == 0x41:
                    os.write(master, table)
                elif c == 0x42:
                    os.write(master, hist)
    finally:
        os.remove(link)

if __name__ == '__main__':
    main(*sys.argv[1:3])
