/*
 * Slong keeps a long only as bytes from SecurityData.Encrypt of its decimal text, plus the sum
 * that Encrypt fills in. Every conversion, operator and ToString decrypts back to a long first, so
 * each read pays a Decrypt and a long.Parse.
 */
using System;
using System.Security;
using System.Security.Cryptography;

public class Slong
{
    public long orgValue;
    public int sum;
    public byte[] _value;

    public Slong(long v)
    {
        // sum is set by Encrypt through ref and must reach Decrypt unchanged, or parsing the
        // decrypted text can fail.
        _value = SecurityData.Encrypt(v.ToString(), ref sum);
    }

    public override string ToString()
    {
        // The format string has no placeholders, so this returns the decrypted value's decimal
        // text, e.g. "42".
        return String.Format("" + (long)(this), "");
    }

    public static implicit operator Slong(long v)
    {
        return new Slong(v);
    }

    public static implicit operator long(Slong sValue)
    {
        // Both fields are read from sValue, so a null operand throws here, including in == and !=.
        return long.Parse(SecurityData.Decrypt(sValue._value, sValue.sum));
    }

    public static Slong operator ++(Slong s1)
    {
        // The result is a new instance that re-encrypts the value, e.g. 5 becomes a fresh Slong
        // holding 6; the old instance keeps 5.
        return s1 = (Slong)((long)s1 + 1);
    }

    public static Slong operator --(Slong s1)
    {
        return s1 = (Slong)((long)s1 - 1);
    }

    public static bool operator ==(Slong s1, Slong s2)
    {
        long v1 = (long)s1;
        long v2 = (long)s2;
        return v1 == v2;
    }

    public static bool operator !=(Slong s1, Slong s2)
    {
        long v1 = (long)s1;
        long v2 = (long)s2;
        return v1 != v2;
    }

    public static bool operator <(Slong s1, Slong s2)
    {
        long v1 = (long)s1;
        long v2 = (long)s2;
        return v1 < v2;
    }

    public static bool operator >(Slong s1, Slong s2)
    {
        long v1 = (long)s1;
        long v2 = (long)s2;
        return v1 > v2;
    }

    public static bool operator >=(Slong s1, Slong s2)
    {
        long v1 = (long)s1;
        long v2 = (long)s2;
        return v1 >= v2;
    }

    public static bool operator <=(Slong s1, Slong s2)
    {
        long v1 = (long)s1;
        long v2 = (long)s2;
        return v1 <= v2;
    }
}
