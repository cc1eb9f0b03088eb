/*
 * Integer coordinate pair used as the dictionary key for grid nodes.
 */
using UnityEngine;

public struct int2 {
    public int x, y;

    public int2(int x, int y) {
        this.x = x;
        this.y = y;
    }

    public override bool Equals(object obj) {
        int2 other = (int2)obj;
        return base.Equals(obj) && other.x == x && other.y == y;
    }

    public override int GetHashCode() {
        // Packs the low 16 bits of x above those of y; x = 3, y = 5 gives 0x00030005.
        return ((x & 0xffff) << 0x10) | (y & 0xffff);
    }
}
