// ByteQueue is named System.Collections.ByteQueue by JFSocket and plain ByteQueue by CryptHandler
// and NetWorkManager, which import no namespace for it: the alias makes both names the one class.
global using ByteQueue = System.Collections.ByteQueue;

namespace System.Collections
{
    /// <summary>
    /// The socket's receive buffer: bytes go in at the back as they arrive and are read from the
    /// front. A reader that finds only part of a frame rewinds to the mark it set at the frame's
    /// start (markReaderIndex, resetReaderIndex) and waits for more bytes; the bytes from the mark on
    /// are kept until the next mark.
    /// </summary>
    public class ByteQueue
    {
        private byte[] _buffer;
        private int _head;       // next byte to read
        private int _tail;       // next free place
        private int _mark = -1;  // where resetReaderIndex goes back to

        public ByteQueue(int capacity)
        {
            _buffer = new byte[capacity > 0 ? capacity : 256];
        }

        /// <summary>
        /// The bytes not read yet.
        /// </summary>
        public int Length
        {
            get { return _tail - _head; }
        }

        public void Enqueue(byte[] src, int offset, int count)
        {
            if (count <= 0) return;
            if (_tail + count > _buffer.Length)
            {
                MakeRoom(count);
            }
            Array.Copy(src, offset, _buffer, _tail, count);
            _tail += count;
        }

        /// <summary>
        /// Takes the first byte; an empty queue has none to give.
        /// </summary>
        public byte DequeueOne()
        {
            if (_head >= _tail)
            {
                throw new InvalidOperationException("ByteQueue is empty");
            }
            return _buffer[_head++];
        }

        /// <summary>
        /// Takes up to count bytes into dst from offset on; returns how many it took.
        /// </summary>
        public int Dequeue(byte[] dst, int offset, int count)
        {
            int n = Math.Min(count, Length);
            if (n <= 0) return 0;
            Array.Copy(_buffer, _head, dst, offset, n);
            _head += n;
            return n;
        }

        public void markReaderIndex()
        {
            _mark = _head;
        }

        public void resetReaderIndex()
        {
            if (_mark >= 0)
            {
                _head = _mark;
            }
        }

        public void Clear()
        {
            _head = _tail = 0;
            _mark = -1;
        }

        // Moves the kept bytes (from the mark, or from the front when there is none) to the start,
        // and grows the buffer when they and the new bytes still do not fit.
        private void MakeRoom(int count)
        {
            int keepFrom = (_mark >= 0 && _mark <= _head) ? _mark : _head;
            int kept = _tail - keepFrom;
            byte[] target = _buffer;
            if (kept + count > _buffer.Length)
            {
                int size = _buffer.Length;
                while (kept + count > size) size *= 2;
                target = new byte[size];
            }
            Array.Copy(_buffer, keepFrom, target, 0, kept);
            _buffer = target;
            _head -= keepFrom;
            _tail = kept;
            if (_mark >= 0) _mark -= keepFrom;
        }
    }
}
