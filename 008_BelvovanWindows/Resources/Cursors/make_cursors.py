# Writes grab.cur (open hand) and grabbing.cur (closed hand): 32x32, 32-bit BGRA cursors,
# white hands with a black outline, hot spot at the centre of the palm.
import struct, sys

def hand(closed):
    fill = set()
    # palm
    for y in range(14, 26):
        for x in range(9, 23):
            fill.add((x, y))
    for y in range(26, 28):
        for x in range(11, 21):
            fill.add((x, y))
    # four fingers; shorter when the hand is closed
    for i, x0 in enumerate((9, 13, 17, 21)):
        top = (11 if closed else (6 if i in (1, 2) else 8))
        for y in range(top, 14):
            for x in range(x0, x0 + 3):
                fill.add((x, y))
    # thumb
    for y in range(16, 21):
        for x in range(6 if not closed else 8, 9):
            fill.add((x, y))
    return fill

def outline(fill):
    edge = set()
    for (x, y) in fill:
        for dx, dy in ((1,0),(-1,0),(0,1),(0,-1),(1,1),(-1,-1),(1,-1),(-1,1)):
            p = (x + dx, y + dy)
            if p not in fill and 0 <= p[0] < 32 and 0 <= p[1] < 32:
                edge.add(p)
    return edge

def cur(closed):
    fill = hand(closed)
    edge = outline(fill)
    xor = bytearray()
    andmask = bytearray()
    for y in range(31, -1, -1):          # bottom-up rows
        bits = 0
        for x in range(32):
            if (x, y) in fill:
                xor += bytes((255, 255, 255, 255))
            elif (x, y) in edge:
                xor += bytes((0, 0, 0, 255))
            else:
                xor += bytes((0, 0, 0, 0))
                bits |= 1 << (31 - x)    # transparent
        andmask += struct.pack('>I', bits)
    header = struct.pack('<IiiHHIIiiII', 40, 32, 64, 1, 32, 0, len(xor) + len(andmask), 0, 0, 0, 0)
    image = header + bytes(xor) + bytes(andmask)
    icondir = struct.pack('<HHH', 0, 2, 1)
    entry = struct.pack('<BBBBHHII', 32, 32, 0, 0, 16, 19, len(image), 6 + 16)
    return icondir + entry + image

open(sys.argv[1] + '/grab.cur', 'wb').write(cur(False))
open(sys.argv[1] + '/grabbing.cur', 'wb').write(cur(True))
