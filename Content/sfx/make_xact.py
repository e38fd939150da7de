#!/usr/bin/env python3
# Writes placeholder XACT files (sfxproj.xgs, sfx/music .xwb/.xsb) of plain sine tones, in the
# layout MonoGame 3.8's AudioEngine/WaveBank/SoundBank read. Run: python3 make_xact.py
import math, os, struct

RATE = 22050
DIR = os.path.dirname(os.path.abspath(__file__))
CATS = ["Global", "Default", "Music"]
SFX = [("spray", 500, .3), ("spatter", 600, .1), ("hit", 700, .15), ("fblock", 800, .15),
       ("swing", 900, .2), ("throw", 1000, .2), ("footstep", 1100, .1), ("whoosh", 1200, .25)]
MUSIC = [("cheese", (300, 400)), ("fortress", (200, 250))]


def tone(parts, amp):
    out = bytearray()
    for f, secs in parts:
        n = int(RATE * secs)
        for i in range(n):
            env = min(1, i / 110, (n - 1 - i) / 110)
            out += struct.pack("<h", int(amp * env * 32767 * math.sin(2 * math.pi * f * i / RATE)))
    return bytes(out)


def save(name, data):
    with open(os.path.join(DIR, name), "wb") as f:
        f.write(data)


def head(magic, tool, fmt):
    return magic + struct.pack("<HHHIIB", tool, fmt, 0, 0, 0, 1)


def xgs():
    names = b"".join(c.encode() + b"\0" for c in CATS)
    cats = b"".join(struct.pack("<BHHBHBB", 255, 0, 0, 0, 0xFFFF if i == 0 else 0, 0xB4,
                                3 if c == "Music" else 2) for i, c in enumerate(CATS))
    co, no = 77, 77 + len(cats)
    end = no + len(names)
    h = head(b"XGSF", 46, 42) + struct.pack("<7H", len(CATS), 0, 0x16, 0x16, 0, 0, 0)
    h += struct.pack("<11I", co, end, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF,
                     no, end, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF)
    save("sfxproj.xgs", h + cats + names)


def bank(name, waves, cat):
    meta, data = b"", b""
    for w in waves:
        fmt = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31
        meta += struct.pack("<6I", len(w) // 2 << 4, fmt, len(data), len(w), 0, 0)
        data += w + b"\0" * (-len(w) % 4)
    mo = 52 + 96
    do = mo + len(meta) + (-(mo + len(meta)) % 2048)
    h = b"WBND" + struct.pack("<II10I", 46, 44, 52, 96, mo, len(meta), 0, 0, 0, 0, do, len(data))
    bd = struct.pack("<II64sIIIIQ", 0, len(waves), name.encode(), 24, 64, 4, 0, 0)
    hdr = h + bd + meta
    save(name + ".xwb", hdr + b"\0" * (do - len(hdr)) + data)

    cues = [c[0] for c in cat]
    cn = b"".join(c.encode() + b"\0" for c in cues)
    n = len(cues)
    wo = 74 + 64
    no = wo + 64
    so = no + len(cn)
    po = so + 5 * n
    h = head(b"SDBK", 46, 43) + struct.pack("<HHHHBHHH", n, 0, 0xFFFF, n, 1, n, len(cn), 0)
    h += struct.pack("<10I", so, 0xFFFFFFFF, no, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, wo,
                     0xFFFFFFFF, 0xFFFFFFFF, po)
    simple = b"".join(struct.pack("<BI", 0, po + 12 * i) for i in range(n))
    sounds = b"".join(struct.pack("<BHBhBHHB", 0, c[1], 0xB4, 0, 0, 0, i, 0) for i, c in enumerate(cat))
    save(name + ".xsb", h + struct.pack("64s", name.encode()) + struct.pack("64s", name.encode())
         + cn + simple + sounds)


xgs()
bank("sfx", [tone([(f, s)], .5) for _, f, s in SFX], [(c, 1) for c, _, _ in SFX])
bank("music", [tone([(a, .5), (b, .5)] * 3, .3) for _, (a, b) in MUSIC], [(c, 2) for c, _ in MUSIC])
