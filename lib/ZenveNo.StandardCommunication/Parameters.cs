using System;

namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// The parameter block that goes with a command and comes back with its answer: a fixed number
    /// of bytes written and read in sequence as little-endian values from Position. It is a value
    /// type; default(Parameters) is an empty block.
    /// </summary>
    public struct Parameters
    {
        /// <summary>
        /// Bytes in a parameter block: a 64-byte report less the 2-byte command code.
        /// </summary>
        public const int Size = 62;

        private byte[] data;
        private int position;

        /// <summary>
        /// The whole block as bytes.
        /// </summary>
        public byte[] Parameters8
        {
            get { return Data; }
        }

        /// <summary>
        /// The byte offset at which the next value is written or read.
        /// </summary>
        public int Position
        {
            get { return position; }
            set
            {
                if (value < 0 || value > Size)
                    throw new ArgumentOutOfRangeException("value");
                position = value;
            }
        }

        /// <summary>
        /// Sets every byte to zero and the position to 0.
        /// </summary>
        public void Clear()
        {
            data = null;
            position = 0;
        }

        /// <summary>
        /// Goes back to the first byte, leaving the contents.
        /// </summary>
        public void ResetPosition()
        {
            position = 0;
        }

        public void Write(byte value)
        {
            WriteBytes(value, 1);
        }

        /// <summary>
        /// Writes one byte: 1 for true, 0 for false.
        /// </summary>
        public void Write(bool value)
        {
            WriteBytes(value ? 1 : 0, 1);
        }

        public void Write(short value)
        {
            WriteBytes(value, 2);
        }

        public void Write(ushort value)
        {
            WriteBytes(value, 2);
        }

        public void Write(int value)
        {
            WriteBytes(value, 4);
        }

        public void Write(uint value)
        {
            WriteBytes(value, 4);
        }

        public void Write(float value)
        {
            WriteBytes(BitConverter.ToInt32(BitConverter.GetBytes(value), 0), 4);
        }

        /// <summary>
        /// Writes value as a T (a primitive or an enum, which is written as its underlying type);
        /// integers are cut to T's size, e.g. Write&lt;ushort&gt;(-1) writes 0xFFFF.
        /// </summary>
        public void Write<T>(object value)
        {
            Type type = typeof(T);
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Single:
                    Write(Convert.ToSingle(value));
                    break;
                case TypeCode.Double:
                    WriteBytes(BitConverter.DoubleToInt64Bits(Convert.ToDouble(value)), 8);
                    break;
                case TypeCode.Boolean:
                    WriteBytes(Convert.ToBoolean(value) ? 1 : 0, 1);
                    break;
                default:
                    WriteBytes(ToInt64(value), SizeOf(type));
                    break;
            }
        }

        public byte ReadByte()
        {
            return (byte)ReadBytes(1);
        }

        public bool ReadBoolean()
        {
            return ReadBytes(1) != 0;
        }

        public short ReadInt16()
        {
            return (short)ReadBytes(2);
        }

        public ushort ReadUInt16()
        {
            return (ushort)ReadBytes(2);
        }

        public int ReadInt32()
        {
            return (int)ReadBytes(4);
        }

        public uint ReadUInt32()
        {
            return (uint)ReadBytes(4);
        }

        public float ReadSingle()
        {
            return BitConverter.ToSingle(BitConverter.GetBytes((int)ReadBytes(4)), 0);
        }

        /// <summary>
        /// Reads a T (a primitive or an enum of that underlying type).
        /// </summary>
        public T Read<T>()
        {
            Type type = typeof(T);
            Type baseType = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            object value;
            switch (Type.GetTypeCode(baseType))
            {
                case TypeCode.Boolean: value = ReadBoolean(); break;
                case TypeCode.Byte: value = ReadByte(); break;
                case TypeCode.SByte: value = (sbyte)ReadBytes(1); break;
                case TypeCode.Int16: value = ReadInt16(); break;
                case TypeCode.UInt16: value = ReadUInt16(); break;
                case TypeCode.Int32: value = ReadInt32(); break;
                case TypeCode.UInt32: value = ReadUInt32(); break;
                case TypeCode.Int64: value = ReadBytes(8); break;
                case TypeCode.UInt64: value = (ulong)ReadBytes(8); break;
                case TypeCode.Single: value = ReadSingle(); break;
                case TypeCode.Double: value = BitConverter.Int64BitsToDouble(ReadBytes(8)); break;
                default: throw new NotSupportedException(type.Name + " cannot be read from parameters.");
            }
            return type.IsEnum ? (T)Enum.ToObject(type, value) : (T)value;
        }

        /// <summary>
        /// The bytes, made on first use.
        /// </summary>
        private byte[] Data
        {
            get { return data ?? (data = new byte[Size]); }
        }

        private static long ToInt64(object value)
        {
            // Unsigned 64-bit values above long.MaxValue keep their bits.
            if (value is ulong)
                return unchecked((long)(ulong)value);
            if (value is Enum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            return Convert.ToInt64(value);
        }

        private static int SizeOf(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return 1;
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Char:
                    return 2;
                case TypeCode.Int32:
                case TypeCode.UInt32:
                    return 4;
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return 8;
                default:
                    throw new NotSupportedException(type.Name + " cannot be written to parameters.");
            }
        }

        private void WriteBytes(long value, int count)
        {
            if (position + count > Size)
                throw new InvalidOperationException("The parameter block is full.");
            byte[] bytes = Data;
            for (int i = 0; i < count; i++)
                bytes[position++] = (byte)(value >> (8 * i));
        }

        private long ReadBytes(int count)
        {
            if (position + count > Size)
                throw new InvalidOperationException("Read past the end of the parameter block.");
            byte[] bytes = Data;
            long value = 0;
            for (int i = 0; i < count; i++)
                value |= (long)bytes[position++] << (8 * i);
            // Sign-extend so that signed reads come back negative.
            int shift = 64 - 8 * count;
            return (value << shift) >> shift;
        }
    }
}
