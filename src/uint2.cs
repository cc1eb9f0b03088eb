/*
 * Unsigned coordinate pair with the same field equality and packed hash as int2.
 */
using UnityEngine;

public struct uint2 {
    public uint x, y;

    public uint2(uint x, uint y) {
        this.x = x;
        this.y = y;
    }

    public override bool Equals(object obj) {
        uint2 other = (uint2)obj;
        return base.Equals(obj) && other.x == x && other.y == y;
    }

    public override int GetHashCode() {
        // x = 1, y = 2 packs to 0x00010002, or 65538.
        return (int)(((x & 0xffff) << 0x10) | (y & 0xffff));
    }
}
