/*
 * Packs bytes into a stream of 7-bit values and unpacks them again. encrypt reads the source from
 * its last byte to its first and fills the output from its end, so every output byte holds seven
 * bits with the high bit clear. decrypt walks the encoded bytes the same way and rejoins
 * neighbouring 7-bit values into whole bytes. outLength and decryptLength size both outputs by
 * rounding 8/7 and 7/8 up, and getShiftByte supplies the low-bit masks used while packing.
 */
using UnityEngine;

//编码
public class EncryptUtil
{
    public EncryptUtil() { }

    //动态编码
    //入: 要加密的数组(字节流, 且默认只用后七位), 开始位置, 长度
    //出: 加密后的数组(字节流, 每字节用后七位)
    public static byte[] encrypt(byte[] sourceArray, int startIndex, int length)
    {
        // Example: the single byte 0xC5 gives two output bytes; out[1] = 0xC5 & 0x7f = 0x45 and
        // out[0] = 0xC5 >> 7 = 0x01.
        byte[] outArray = new byte[outLength(length)];

        byte sourceByte = 0x01; //上一个需加密byte
        int sourceIndex = startIndex + length - 1;

        int shiftLength  = 0;       // sourceByte截取长度
        for (int k = outArray.Length - 1; k >= 0; k--)
        {
            // After seven source bytes, the last byte still holds seven unsent high bits, so they
            // fill one output byte without reading new input.
            if (shiftLength == 7)
            {
                outArray[k] = (byte)((sourceByte >> (8 - shiftLength)) & getShiftByte(8 - shiftLength));
                shiftLength = 0;
                sourceByte = 0x01;
                continue;
            }

            if (sourceIndex < startIndex)
            {
                outArray[k] = (byte)(((byte)(sourceByte >> (8 - shiftLength))) & getShiftByte(8 - shiftLength));
                break;
            }
            
            byte currentByte = sourceArray[sourceIndex--]; // 当前需加密的byte, 先取出，再高位向后挪一位

            // The shiftLength high bits left over from the previous byte, masked by getShiftByte(8
            // - shiftLength), go below the current byte shifted up by shiftLength.
            int tempByte = (((sourceByte >> (8 - shiftLength)) & getShiftByte(8 - shiftLength)) | (currentByte << shiftLength));
            outArray[k] = (byte)(tempByte & 0x7f);

            sourceByte = currentByte;
            shiftLength ++;
        }

        return outArray;
    }

    //解码
    //入: 加密数组(字节流, 且默认只用后七位), 开始位置, 加密数组长度  注: 除最后一位, 中间数据后七位有效, 加密数组最后一位仅取前 0-7位有效
    //出: 解码后的数组(字节流, 每字节全用)
    public static byte[] decrypt(byte[] encryptedArray, int startIndex, int length)
    {
        byte[] outArray = new byte[decryptLength(length)];

        int outIndex = outArray.Length - 1;

        int shiftLength = 0;
        for (int k = startIndex + length - 1; k >= startIndex; k--)
        {
            //最高位处理
            if (k == startIndex)
            {
                // When the byte count is a multiple of 8, outIndex is already -1 here, so this
                // check keeps the write inside the array.
                if (outIndex >= 0)
                {
                    outArray[outIndex] = (byte)(encryptedArray[k] >> shiftLength);
                }
                break;
            }

            byte topByte = encryptedArray[k - 1];   //高位
            byte currentByte = encryptedArray[k];    //当前
            // Every eighth encoded byte only carried high bits, which the previous step already
            // used as topByte, so it is skipped and the shift restarts.
            if (shiftLength == 7)
            {
                shiftLength = 0;
                continue;
            }

            // Example: decoding [0x01, 0x45] gives (0x01 << 7) | 0x45 = 0xC5, and the byte cast
            // drops any bits shifted above bit 7.
            outArray[outIndex--] = (byte)((topByte << (7 - shiftLength)) | (currentByte >> shiftLength));
            shiftLength++;
        }

        // A leading zero is the padding the length rounding can add; it is dropped only when the
        // encrypted length is not a multiple of 8, since only then is a padding byte present.
        if (length % 8 != 0 && outArray[0] == 0)
        {
            outArray = copyOfRange(outArray);
        }

        return outArray;
    }

    //复制一份从第二位开始到最后一位
    private static byte[] copyOfRange(byte[] _data)
    {
        // An empty array gives null rather than an empty array; decrypt only calls this when
        // outArray[0] exists.
        if (_data.Length >0)
        {
            byte[] data = new byte[_data.Length - 1];
            for (int i = 1; i < _data.Length; i++)
            {
                data[i - 1] = _data[i];
            }

            return data;
        }
        else
        {
            return null;
        }
    }


    //解码后长度
    //入: 加密后数组长度
    //出: 解码后数组长度
    public static int decryptLength(int initLength)
    {
        // Example: 10 encoded bytes give 70 / 8 = 8, and 10 is not a multiple of 8, so the result
        // is 9.
        int result = initLength * 7 / 8;                     //解码后的长度 = 解码前的长度 * 7/8  
        if (initLength % 8 == 0)
        { 
            return result;
        }

        return result + 1;
    }

    //编码后长度
    //入: 编码前数组长度
    //出: 编码后数组长度
    public static int outLength(int initLength)
    {
        // Example: 8 source bytes give 64 / 7 = 9, and 8 is not a multiple of 7, so the result is
        // 10.
        int result = initLength * 8 / 7;                     //编码后的长度 = 编码前的长度 * 8/7
        if (initLength % 7 == 0)
        {
            return result;
        }

        return result + 1;
    }

    /// <summary>
    /// Returns a mask of the low (8 - shiftLength) bits for inputs 1 to 8, for example 5 gives
    /// 0x07, and 0 for any other input. encrypt passes 8 - shiftLength, so its mask keeps
    /// shiftLength bits.
    /// </summary>
    public static byte getShiftByte(int shiftLength)
    {
        switch (shiftLength)
        {
            case 1:
                return 0x7f;
            case 2:
                return 0x3f;
            case 3:
                return 0x1f;
            case 4:
                return 0xf;
            case 5:
                return 0x7;
            case 6:
                return 0x3;
            case 7:
                return 0x1;
            case 8:
                return 0x0;
            default:
                return 0x0;
        }
    }
}
