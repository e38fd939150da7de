import struct, zlib, os
d = os.path.dirname(os.path.abspath(__file__))
glsl = open(os.path.join(d, 'mapblood.glsl'), 'rb').read()
s = lambda t: bytes([len(t)]) + t.encode()
i, h, f = (lambda v: struct.pack('<i', v)), (lambda v: struct.pack('<h', v)), (lambda v: struct.pack('<f', v))
scalar = lambda n: b'\0\3' + s(n) + s('') + i(0) + b'\1\1' + i(0) + i(0) + f(0)
body = i(1) + s('ps_uniforms_vec4') + h(16) + i(3) + i(0) + h(0) + i(1) + h(4) + i(2) + h(8)
body += i(1) + b'\0' + i(len(glsl)) + glsl + b'\1\0\0\0\0' + s('ps_s0') + b'\3' + b'\1\0' + b'\0'
body += i(4) + scalar('a') + scalar('bloodSat') + scalar('bloodAlpha')
body += b'\3\7' + s('Texture') + s('') + i(0) + b'\0\0' + i(0) + i(0)
body += i(1) + s('MapBlood') + i(0) + i(1) + s('P0') + i(0) + i(-1) + i(0) + b'\0\0\0'
fx = b'MGFX\x0a\0' + i(zlib.crc32(glsl) & 0x7fffffff) + body + b'MGFX'
rd = s('Microsoft.Xna.Framework.Content.EffectReader, Microsoft.Xna.Framework.Graphics')
payload = b'\1' + rd + i(0) + b'\0\1' + i(len(fx)) + fx
open(os.path.join(d, 'mapblood.xnb'), 'wb').write(b'XNBd\5\0' + i(len(payload) + 10) + payload)
