#!/usr/bin/env python3
# Builds the placeholder content in src/Content from tools/content-manifest.txt (format at its top):
# blank Texture2D and silent SoundEffect .xnb files (MonoGame DesktopGL, XNB version 5, uncompressed),
# SunBurn LightingEffect placeholders, the XACT files Audio/ZSurvivals.xgs, WaveBank.xwb, SoundBank.xsb,
# and the fonts when mgcb is found (set MGCB, or put mgcb on PATH); otherwise the committed font .xnb stay.
# mgcb 3.8.3: dotnet tool install dotnet-mgcb --version 3.8.3 --tool-path /tmp/mgcbtool; MGCB=/tmp/mgcbtool/mgcb
import os, shutil, struct, subprocess, sys, tempfile

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
OUT = os.path.join(ROOT, 'src', 'Content')
RATE, SILENCE = 22050, 2205  # 16-bit mono PCM, 0.1 s of silence
LIGHTING_READER = 'SynapseGaming.LightingSystem.Effects.Forward.LightingEffectReader, SunBurn'


def write(name, data):
    path = os.path.join(OUT, name)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)


def s7(s):  # .NET BinaryWriter string: 7-bit encoded length, UTF-8
    b, n, out = s.encode(), len(s.encode()), b''
    while n >= 0x80:
        out, n = out + bytes([n & 0x7F | 0x80]), n >> 7
    return out + bytes([n]) + b


def xnb(reader, payload):  # one reader (version 0), no shared resources, object of reader 1
    body = b'\x01' + s7(reader) + struct.pack('<i', 0) + b'\x00\x01' + payload
    return b'XNBd\x05\x00' + struct.pack('<I', 10 + len(body)) + body


def texture(w, h, rgba):
    data = bytes.fromhex(rgba) * (w * h)  # SurfaceFormat.Color, 1 level
    return xnb('Microsoft.Xna.Framework.Content.Texture2DReader',
               struct.pack('<5i', 0, w, h, 1, len(data)) + data)


def sound():  # WAVEFORMATEX, data, loop start/length (samples), duration (ms)
    fmt = struct.pack('<HHIIHHH', 1, 1, RATE, RATE * 2, 2, 16, 0)
    return xnb('Microsoft.Xna.Framework.Content.SoundEffectReader',
               struct.pack('<i', len(fmt)) + fmt + struct.pack('<i', SILENCE * 2) + bytes(SILENCE * 2)
               + struct.pack('<3i', 0, SILENCE, SILENCE * 1000 // RATE))


def names(lst):
    return b''.join(n.encode() + b'\0' for n in lst)


def xgs():  # categories Global, Default, Music (background music) and XACT's standard variables
    cats = [('Global', 0xFFFF, 0x2), ('Default', 0, 0x2), ('Music', 0, 0x3)]
    var = [('SpeedOfSound', 0x09, 343.5, 0, 1e6), ('ReleaseTime', 0x0F, 0, 0, 15000),
           ('AttackTime', 0x0F, 0, 0, 15000), ('NumCueInstances', 0x0F, 0, 0, 1024),
           ('Distance', 0x0D, 0, 0, 1e6), ('DopplerPitchScalar', 0x0D, 1, 0, 4),
           ('OrientationAngle', 0x0D, 0, -180, 180)]
    catdata = b''.join(struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, p, 0xB4, v) for _, p, v in cats)
    vardata = b''.join(struct.pack('<B3f', f, i, lo, hi) for _, f, i, lo, hi in var)
    catofs = 77
    varofs = catofs + len(catdata)
    catnames = varofs + len(vardata)
    varnames = catnames + len(names(c[0] for c in cats))
    head = b'XGSF' + struct.pack('<HHHIIBHHHHHHHIIIIIIIIIII', 0, 42, 0, 0, 0, 1, len(cats), len(var), 0, 0, 0, 0, 0,
                                 catofs, varofs, 0, 0, 0, 0, catnames, varnames, 0, 0, 0)
    return head + catdata + vardata + names(c[0] for c in cats) + names(v[0] for v in var)


def xwb(count):  # in-memory wave bank "WaveBank", one silent PCM wave per cue
    fmt = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31
    size = SILENCE * 2
    meta = b''.join(struct.pack('<6I', SILENCE << 4, fmt, i * size, size, 0, 0) for i in range(count))
    bank = struct.pack('<II64sIIIIQ', 0, count, b'WaveBank', 24, 64, 4, 0, 0)
    play = 52 + len(bank) + len(meta)
    segs = [(52, len(bank)), (52 + len(bank), len(meta)), (0, 0), (0, 0), (play, size * count)]
    return (b'WBND' + struct.pack('<II', 46, 44) + b''.join(struct.pack('<II', *s) for s in segs)
            + bank + meta + bytes(size * count))


def xsb(cues):  # simple cues, each with a complex sound of one clip playing its own wave
    table = names(n for n, _ in cues)
    cueofs = 74 + 64 + 64
    soundofs = cueofs + 5 * len(cues)
    cuedata, sounds = b'', b''
    for i, (n, music) in enumerate(cues):
        at = soundofs + len(sounds)
        cuedata += struct.pack('<BI', 0x04, at)
        ev = struct.pack('<BIHBBHBBHH', 1, 1, 0, 0, 0, i, 0, 255 if music else 0, 0, 0)  # one PlayWave event
        sounds += struct.pack('<BHBhBHB', 0x01, 2 if music else 1, 0xB4, 0, 0, 19 + len(ev), 1)
        sounds += struct.pack('<BIHH', 0xB4, at + 19, 0, 0) + ev
    nameofs = soundofs + len(sounds)
    head = b'SDBK' + struct.pack('<HHHIIBHHHHBHHHIIIIIIIIII', 0, 43, 0, 0, 0, 1, len(cues), 0, 0, len(cues), 1,
                                 len(cues), len(table), 0, cueofs, 0, nameofs, 0, 0, 0, 74 + 64, 0, 0, soundofs)
    return head + struct.pack('64s64s', b'SoundBank', b'WaveBank') + cuedata + sounds + table


def fonts(lst):
    mgcb = os.environ.get('MGCB') or shutil.which('mgcb')
    if not lst or not mgcb:
        return print('fonts not rebuilt: no mgcb') if lst else None
    tmp = tempfile.mkdtemp()
    lines = ['/outputDir:' + OUT, '/intermediateDir:' + tmp, '/platform:DesktopGL', '/profile:HiDef',
             '/compress:False', '/importer:FontDescriptionImporter', '/processor:FontDescriptionProcessor',
             '/processorParam:TextureFormat=Color']
    lines += ['/build:%s;%s.spritefont' % (os.path.join(OUT, n + '.spritefont'), n) for n in lst]
    with open(os.path.join(tmp, 'fonts.mgcb'), 'w') as f:
        f.write('\n'.join(lines) + '\n')
    subprocess.run([mgcb, '/@:' + os.path.join(tmp, 'fonts.mgcb')], cwd=tmp, check=True)
    shutil.rmtree(tmp)


def main():
    cues, fontlist = {}, []
    with open(os.path.join(ROOT, 'tools', 'content-manifest.txt')) as f:
        for line in f:
            line = line.split('#')[0].strip()
            if not line:
                continue
            kind, rest = line.split(None, 1)
            if kind == 'texture':
                p = rest.split()
                write(p[0] + '.xnb', texture(int(p[1]), int(p[2]), p[3] if len(p) > 3 else '00000000'))
            elif kind == 'sound':
                write(rest + '.xnb', sound())
            elif kind == 'lighting':
                write(rest + '.xnb', xnb(LIGHTING_READER, b''))
            elif kind == 'cue':
                music = rest.endswith(' music')
                cues[rest[:-6] if music else rest] = music
            elif kind == 'font':
                fontlist.append(rest) if rest not in fontlist else None
            else:
                sys.exit('unknown manifest line: ' + line)
    cues = list(cues.items())
    write('Audio/ZSurvivals.xgs', xgs())
    write('Audio/WaveBank.xwb', xwb(len(cues)))
    write('Audio/SoundBank.xsb', xsb(cues))
    fonts(fontlist)


if __name__ == '__main__':
    main()
