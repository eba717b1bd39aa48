// Part of the stand-in for Microsoft SQL Server (see TdsServer.cs): reading TDS values and
// writing TDS tokens, after the [MS-TDS] specification.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// TdsReader steps through a request's bytes from a start position, reading little-endian
    /// integers, UTF-16 text and typed parameter values, and returns null for a NULL value.
    /// TokenWriter appends response tokens (DONE, ENVCHANGE, ERROR, COLMETADATA, ROW) to a memory
    /// stream. Error builds its body in a second writer first, so that it knows the length to write
    /// ahead of it.
    /// </summary>
    internal class TdsReader
    {
        private readonly byte[] data;
        private int position;

        public TdsReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool End => position >= data.Length;
        public byte Peek() => data[position];
        public byte Byte() => data[position++];
        public int UInt16() { position += 2; return BitConverter.ToUInt16(data, position - 2); }
        public byte[] Bytes(int count)
        {
            var result = new byte[count];
            Array.Copy(data, position, result, 0, count);
            position += count;
            return result;
        }
        public string Chars(int count) => Encoding.Unicode.GetString(Bytes(count * 2));

        private long Integer(int size)
        {
            var bytes = Bytes(size);
            long value = 0;
            for (int i = size - 1; i >= 0; i--) value = (value << 8) | bytes[i];
            return size switch { 1 => value, 2 => (short)value, 4 => (int)value, _ => value };
        }

        /// <summary>A parameter's TYPE_INFO followed by its value; null for a NULL value.</summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                    {
                        Byte();
                        int length = Byte();
                        if (length == 0) return null;
                        long value = Integer(length);
                        return type == 0x68 ? value != 0 : value;
                    }
                case 0x6D: // FLTN
                    {
                        Byte();
                        int length = Byte();
                        if (length == 0) return null;
                        var bytes = Bytes(length);
                        return length == 4 ? BitConverter.ToSingle(bytes, 0) : BitConverter.ToDouble(bytes, 0);
                    }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        // Precision and the TYPE_INFO length are skipped, and only the first
                        // twelve magnitude bytes reach the decimal, whereas SQL Server keeps the
                        // full 38-digit range.
                        Byte();
                        Byte();
                        byte scale = Byte();
                        int length = Byte();
                        if (length == 0) return null;
                        bool positive = Byte() == 1;
                        var magnitude = new byte[16];
                        Array.Copy(Bytes(length - 1), magnitude, length - 1);
                        return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), !positive, scale);
                    }
                case 0x6F: // DATETIMN
                    {
                        Byte();
                        int length = Byte();
                        if (length == 0) return null;
                        long days = Integer(4), ticks = Integer(4) & 0xFFFFFFFF;
                        return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
                    }
                case 0xE7: // NVARCHAR
                case 0xA5: // BIGVARBINARY
                    {
                        int maxLength = UInt16();
                        bool text = type == 0xE7;
                        if (text) Bytes(5);
                        byte[] bytes;
                        if (maxLength == 0xFFFF)
                            bytes = PartiallyLengthPrefixed();
                        else
                        {
                            int length = UInt16();
                            bytes = length == 0xFFFF ? null : Bytes(length);
                        }
                        return bytes == null || !text ? bytes : Encoding.Unicode.GetString(bytes);
                    }
                default:
                    // Only INTN, BITN, FLTN, DECIMALN, NUMERICN, DATETIMN, NVARCHAR and
                    // BIGVARBINARY parameters are read, and any other type throws here, whereas
                    // SQL Server accepts every TDS parameter type.
                    throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported.");
            }
        }

        private byte[] PartiallyLengthPrefixed()
        {
            ulong total = BitConverter.ToUInt64(Bytes(8), 0);
            if (total == ulong.MaxValue) return null;
            var result = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(Bytes(4), 0);
                if (chunk == 0) return result.ToArray();
                result.Write(Bytes(chunk));
            }
        }
    }

    internal class TokenWriter
    {
        private readonly MemoryStream buffer = new MemoryStream();

        public int Length => (int)buffer.Length;
        public byte[] ToArray() => buffer.ToArray();
        public void Byte(byte value) => buffer.WriteByte(value);
        public void Bytes(byte[] value) => buffer.Write(value);
        public void UInt16(int value) => Bytes(BitConverter.GetBytes((ushort)value));
        public void Int32(int value) => Bytes(BitConverter.GetBytes(value));
        public void BigEndian16(int value) { Byte((byte)(value >> 8)); Byte((byte)value); }
        public void BVarChar(string value) { Byte((byte)value.Length); Bytes(Encoding.Unicode.GetBytes(value)); }
        public void UsVarChar(string value) { UInt16(value.Length); Bytes(Encoding.Unicode.GetBytes(value)); }

        public void Done(byte token, ushort status, byte command, long rows)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            Bytes(BitConverter.GetBytes(rows));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UInt16(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UInt16(1 + 1 + newValue.Length + 1 + oldValue.Length);
            Byte(type);
            Byte((byte)newValue.Length);
            Bytes(newValue);
            Byte((byte)oldValue.Length);
            Bytes(oldValue);
        }

        public void Error(int number, string message)
        {
            var token = new TokenWriter();
            token.Int32(number);
            token.Byte(1);
            token.Byte(16);
            token.UsVarChar(message);
            token.BVarChar("SqlServerStandIn");
            token.BVarChar(string.Empty);
            token.Int32(1);
            Byte(0xAA);
            UInt16(token.Length);
            Bytes(token.ToArray());
        }

        public void ColumnMetadata(string[] names, ColumnKind[] kinds)
        {
            Byte(0x81);
            UInt16(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                Int32(0);
                UInt16(0x0001);
                switch (kinds[i])
                {
                    case ColumnKind.Int: Byte(0x26); Byte(4); break;
                    case ColumnKind.BigInt: Byte(0x26); Byte(8); break;
                    case ColumnKind.TinyInt: Byte(0x26); Byte(1); break;
                    case ColumnKind.Bit: Byte(0x68); Byte(1); break;
                    case ColumnKind.Real: Byte(0x6D); Byte(4); break;
                    case ColumnKind.Float: Byte(0x6D); Byte(8); break;
                    // Every decimal column is declared with precision 38 and scale 4, and Row
                    // multiplies values by 10000 to match, whereas SQL Server sends each column's
                    // declared precision and scale.
                    case ColumnKind.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(4); break;
                    case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
                    case ColumnKind.NVarChar: Byte(0xE7); UInt16(0xFFFF); Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                    case ColumnKind.VarBinary: Byte(0xA5); UInt16(0xFFFF); break;
                }
                BVarChar(names[i]);
            }
        }

        public void Row(object[] values, ColumnKind[] kinds)
        {
            Byte(0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                var value = values[i];
                bool isNull = value == null || value == DBNull.Value;
                var kind = kinds[i];
                if (kind == ColumnKind.NVarChar || kind == ColumnKind.VarBinary)
                {
                    if (isNull) { Bytes(BitConverter.GetBytes(ulong.MaxValue)); continue; }
                    var bytes = kind == ColumnKind.VarBinary
                        ? value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture))
                        : Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    Bytes(BitConverter.GetBytes((ulong)bytes.Length));
                    if (bytes.Length > 0) { Int32(bytes.Length); Bytes(bytes); }
                    Int32(0);
                    continue;
                }
                if (isNull) { Byte(0); continue; }
                switch (kind)
                {
                    case ColumnKind.Int: Byte(4); Int32((int)ToLong(value)); break;
                    case ColumnKind.BigInt: Byte(8); Bytes(BitConverter.GetBytes(ToLong(value))); break;
                    case ColumnKind.TinyInt: Byte(1); Byte((byte)ToLong(value)); break;
                    case ColumnKind.Bit: Byte(1); Byte(ToBool(value) ? (byte)1 : (byte)0); break;
                    case ColumnKind.Real: Byte(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(value, CultureInfo.InvariantCulture))); break;
                    case ColumnKind.Float: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture))); break;
                    case ColumnKind.Decimal:
                        {
                            decimal d = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                            var bits = decimal.GetBits(decimal.Truncate(Math.Round(Math.Abs(d) * 10000m)));
                            Byte(17);
                            Byte(d < 0 ? (byte)0 : (byte)1);
                            Int32(bits[0]); Int32(bits[1]); Int32(bits[2]); Int32(0);
                            break;
                        }
                    case ColumnKind.DateTime:
                        {
                            var date = value is string s ? DateTime.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                            Byte(8);
                            Int32((date.Date - new DateTime(1900, 1, 1)).Days);
                            Int32((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                            break;
                        }
                }
            }
        }

        private static long ToLong(object value) => value is string s && bool.TryParse(s, out var b) ? (b ? 1 : 0) : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        private static bool ToBool(object value) => ToLong(value) != 0;
    }
}
