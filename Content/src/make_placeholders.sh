#!/bin/sh
set -e
cd "$(dirname "$0")"
mkdir -p gfx
img() { convert -size "$2" "xc:$3" "gfx/$1.png"; }
img bg 64x64 '#b8c0d0'
convert -size 5120x1400 xc:'#8a8278' -size 5120x200 xc:'#d8d0c0' -append gfx/fore.png
img particles 256x256 white
while read n c d; do img "$n" 512x512 "$c"; img "${n}_dmg" 512x512 "$d"; done <<L
blueguy #3050c0 #301878
greenguy #30a040 #405818
japanguy #f0e8d0 #b07868
rusguy #8a3a20 #581808
L
while read n c d; do img "bust_$n" 256x256 "$c"; img "bust_${n}_dmg" 256x256 "$d"; done <<L
obama #5a4028 #3a2414
teresa #7080a0 #404860
gorbachev #909090 #585050
lama #f09020 #985010
L
${MGCB:-$HOME/.dotnet/tools/mgcb} /@:Content.mgcb
