using System;
using System.IO;

namespace ZenveNo.IoTools
{
    /// <summary>
    /// A class to represent a sub-part of a stream.
    /// This could be useful when a resource stream has been
    /// compressed into a single stream, which needs to be extracted again.
    /// </summary>
	internal class PartialStream : Stream
    {
		private Stream baseStream;
		private long startPosition;
		private long length;

        /// <summary>
        /// The base stream from which the partial stream is read.
        /// </summary>
		public Stream BaseStream
		{
			// The window shares the base stream's position, so reading or seeking either stream
			// moves both.
			get { return baseStream; }
			set { baseStream = value; }
		}

        /// <summary>
        /// The position in the base stream at which the partial stream starts.
        /// </summary>
		public long StartPosition
		{
			get { return startPosition; }
			set { startPosition = value; }
		}

        /// <summary>
        /// The constructor taking a base stream, the start-position 
        /// and the length of the partial stream.
        /// </summary>
        /// <param name="baseStream">The base stream from which the parital stream is read.</param>
        /// <param name="startPosition">The position in the base stream at which the partial stream starts.</param>
        /// <param name="length">The length of the stream.</param>
		public PartialStream(Stream baseStream, long startPosition, long length)
		{
			this.baseStream = baseStream;
			this.startPosition = startPosition;
			this.length = length;
		}

        /// <summary>
        /// Determines whether the current stream supports reading.
        /// </summary>
        /// <returns>true if the stream supports reading; otherwise, false.</returns>
		public override bool CanRead
		{
			get
			{
				return baseStream.CanRead;
			}
		}

        /// <summary>
        /// Determines whether the current stream supports seeking.
        /// </summary>
        /// <returns>true if the stream supports seeking; otherwise, false.</returns>
        public override bool CanSeek
		{
			get
			{
				return baseStream.CanSeek;
			}
		}

        /// <summary>
        /// Determines whether the current stream supports writing.
        /// </summary>
        /// <returns>true if the stream supports writing; otherwise, false.</returns>
        public override bool CanWrite
		{
			get
			{
				// Never writable, whatever the base stream allows.
				return false;
			}
		}

        /// <summary>
        /// Flushes data from the stream.
        /// </summary>
		public override void Flush()
		{
			baseStream.Flush();
		}

        /// <summary>
        /// Gets the length in bytes of the stream.
        /// </summary>
        /// <returns>A long value representing the length of the stream in bytes.</returns>
		public override long Length
		{
			get
			{
				return length;
			}
		}

        /// <summary>
        /// Gets or sets the position within the current stream.
        /// </summary>
        /// <returns>The current position within the stream.</returns>
        public override long Position
		{
			get
			{
				// Position is relative to the window start. With a start of 100 and the base at
				// 130, it reads 30; before the start it is negative.
				return baseStream.Position - startPosition;
			}
			set
			{
				baseStream.Position = value + startPosition;
			}
		}

        /// <summary>
        /// Reads a sequence of bytes from the current stream and advances the position within the stream by the
        /// number of bytes read.
        /// </summary>
        /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified 
        /// byte array with the values between offset and (offset + count - 1) replaced by the bytes read 
        /// from the current source.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read 
        /// from the current stream.</param>
        /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
        /// <returns>The total number of bytes read into the buffer. 
        /// This can be less than the number of bytes requested if that many bytes are not currently
        /// available, or zero (0) if the end of the stream has been reached.</returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// Count is trimmed so a read never passes the window end. With start 100, length 50,
			// the base at 140 and count 20, only 10 bytes are read.
			if (baseStream.Position + count > startPosition + length)
			{
				count = (int)(startPosition + length - baseStream.Position);
			}
			// A read from before the window start returns 0 and moves nothing.
			if (baseStream.Position < startPosition)
			{
				return 0;
			}
			// The base stream may return fewer bytes than requested.
			return baseStream.Read(buffer, offset, count);
		}

        /// <summary>
        /// Sets the position within the current stream.
        /// </summary>
        /// <param name="offset">A byte offset relative to origin.</param>
        /// <param name="origin">A value indicating the reference point used to obtain the new position.</param>
        /// <returns>The new position within the current stream.</returns>
		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					// A Begin offset is counted from the window start.
					baseStream.Seek(offset + startPosition, origin);
					break;
				case SeekOrigin.Current:
					// A Current offset passes through unchanged, since both streams share one
					// position.
					baseStream.Seek(offset, origin);
					break;
				case SeekOrigin.End:
					// An End offset is counted from the window end. With a base length of 1000,
					// start 100, length 50 and offset -10, the base moves to 140, which is
					// Position 40.
					baseStream.Seek(startPosition + length - baseStream.Length + offset, origin);
					break;
			}
			// Returns the position relative to the window, not the base position.
			return Position;
		}

        /// <summary>
        /// Sets the length of the current stream.
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.</param>
		public override void SetLength(long value)
		{
			throw new NotSupportedException("Set length is not supported.");
		}

        /// <summary>
        /// Writes a sequence of bytes to the current stream and advances the current position
        /// within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        public override void Write(byte[] buffer, int offset, int count)
		{
			throw  new NotSupportedException("Write is not supported.");
		}
        // @endcond
    }
}
