/// <summary>
/// Encodes and decodes 32-bit integers as variable-length bytes that each carry seven bits, lowest
/// group first, with the top bit of a byte set when another byte follows. ComputeSize returns how
/// many bytes Write will emit for a value, from 1 to 5, so a caller can size the array before
/// writing. Write and the array form of Read move a shared ref index past every byte they touch, so
/// consecutive values can be packed into and read back from one buffer. The ByteQueue form of Read
/// takes its bytes from the queue instead and counts each one it dequeues in readIndex.
/// </summary>
public class CryptHandler
{

    public static int ComputeSize(int value)
    {
        //压缩算法，原理参考ProtoBuffer

        if ((value & unchecked((int)0xFFFFFF80)) == 0)
        {
            return 1;
        }
        if ((value & unchecked((int)0xFFFFC000)) == 0)
        {
            return 2;
        }
        if ((value & unchecked((int)0xFFE00000)) == 0)
        {
            return 3;
        }
        if ((value & unchecked((int)0xF0000000)) == 0)
        {
            return 4;
        }
        // Any value with one of the top four bits set, including every negative value, takes five
        // bytes, matching Write's unsigned shift.
        return 5;
    }

    public static void Write(int value, byte[] arrays, ref int currentIndex)
    {
        while (true)
        {
            // The final byte is the one with nothing above its low seven bits, and it goes out
            // without the continuation bit.
            if ((value & ~0x7F) == 0)
            {
                writeRawByte(value, arrays, currentIndex++);
                return;
            }
            else
            {
                // For 300 this writes 0xAC (the low bits 0x2C plus the continuation flag), then
                // shifts to 2 and writes 0x02, leaving currentIndex two places further on.
                writeRawByte((value & 0x7F) | 0x80, arrays, currentIndex++);
                // The unsigned shift pulls zeros in from the top, so a negative value still ends
                // after five bytes instead of looping forever.
                value = (int)((uint)value >> 7);
            }
        }
    }
    
    private static void writeRawByte(int value, byte[] arrays, int currentIndex)
    {
        arrays[currentIndex] = (byte)value;
    }

    public static int Read(byte[] arrays, ref int currentIndex)
    {
        byte tmp = readRawByte(arrays, currentIndex++);
        if (tmp < 128)
        {
            return tmp;
        }
        // Reading 0xAC, 0x02 gives 44 here, then 2 << 7 = 256 is added, so the result is 300 and
        // currentIndex has moved by two.
        int result = tmp & 0x7f;
        if ((tmp = readRawByte(arrays, currentIndex++)) < 128)
        {
            result |= tmp << 7;
        }
        else
        {
            result |= (tmp & 0x7f) << 7;
            if ((tmp = readRawByte(arrays, currentIndex++)) < 128)
            {
                result |= tmp << 14;
            }
            else
            {
                result |= (tmp & 0x7f) << 14;
                if ((tmp = readRawByte(arrays, currentIndex++)) < 128)
                {
                    result |= tmp << 21;
                }
                else
                {
                    result |= (tmp & 0x7f) << 21;
                    result |= (tmp = readRawByte(arrays, currentIndex++)) << 28;
                    if (tmp < 0)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            if (readRawByte(arrays, currentIndex++) < 128)
                            {
                                return result;
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    public static int Read(ByteQueue byteQueue, ref int readIndex)
    {
        // readIndex is raised once for each byte dequeued, so the caller can tell how many bytes
        // this value used.
        byte tmp = byteQueue.DequeueOne(); readIndex++;
        if (tmp < 128)
        {
            return tmp;
        }
        int result = tmp & 0x7f;
        readIndex++;
        if ((tmp = byteQueue.DequeueOne()) < 128)
        {
            result |= tmp << 7;
        }
        else
        {
            result |= (tmp & 0x7f) << 7;
            readIndex++;
            if ((tmp = byteQueue.DequeueOne()) < 128)
            {
                result |= tmp << 14;
            }
            else
            {
                result |= (tmp & 0x7f) << 14;
                readIndex++;
                if ((tmp = byteQueue.DequeueOne()) < 128)
                {
                    result |= tmp << 21;
                }
                else
                {
                    result |= (tmp & 0x7f) << 21;
                    readIndex++;
                    result |= (tmp = byteQueue.DequeueOne()) << 28;
                    if (tmp < 0)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            readIndex++;
                            if (byteQueue.DequeueOne() < 128)
                            {
                                return result;
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    private static byte readRawByte(byte[] arrays, int currentIndex)
    {
        return arrays[currentIndex];
    }
}
