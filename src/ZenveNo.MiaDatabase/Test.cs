/*
 * Wraps a MIA2 test record so that its data blob is exposed as a stream that can be read and
 * written. Reload copies the stored bytes into Data and unpacks them first when they start with
 * the 12-byte compression header. Save writes Data back either raw or behind that header,
 * depending on whether ActivateCompressedData was called, and then creates or updates the record.
 * The string property "Settings" maps directly onto the record's TestSettings.
 */
using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using System.IO;
using ZenveNo.MIA2;
using ZenveNo.Compress;
using ZenveNo.Remoting;

namespace ZenveNo.MiaDatabase
{
	internal class Test :
		EternalMarshalByRefObject,
		ZenveNo.DatabaseInterface.ITest,
		IDisposable
	{
		private IMia miaDatabase;
		private readonly ZenveNo.MIA2.ITest miaTest;
		/// <summary>
		/// Always holds uncompressed bytes; compression exists only in the stored blob.
		/// </summary>
		private MemoryStream dataStream = new MemoryStream();

		internal int SessionId { get { return this.miaTest.SessionId; } set { this.miaTest.SessionId = value; } }

		public Test(IMia miaDatabase, int testId) : this(miaDatabase)
		{
			this.useCompressedData = false;
			if (testId == 0)
				throw new ArgumentException("An id of 0 is not allowed");

			this.miaTest.Id = testId;
			// Loads the stored data immediately, so a test built from an id is ready to read.
			Reload();
		}

		public Test(IMia miaDatabase, string name, int sessionId)
			: this(miaDatabase)
		{
			this.useCompressedData = false;
			miaTest.Id = 0;
			miaTest.SessionId = sessionId;
			if (name == null)
				miaTest.TestName = "";
			else
				miaTest.TestName = name;
		}

		private Test(IMia miaDatabase)
		{
			this.propertyList = new List<string>();
			this.propertyList.Add("Settings");
			this.useCompressedData = false;
			this.miaDatabase = miaDatabase;
			this.miaTest = miaDatabase.GetTestObject;
			this.miaTest.TestSettings = "";
		}

		#region ITest Members

		public string Name { get { return miaTest.TestName; } }
		public Stream Data { get { return dataStream; } }

		public void Reload()
		{
			// An unsaved test has nothing to load, so its data is just emptied.
			if (miaTest.Id == 0)
			{
				dataStream.SetLength(0);
				return;
			}

			miaTest.Load();

			dataStream.SetLength(0);
			MemoryStream temporaryData = new MemoryStream();
			temporaryData.Write(miaTest.TestData, 0, miaTest.TestData.Length);
			// IsCompressed leaves the position at 0, and the header check decides whether to
			// unpack or copy the bytes as stored.
			if (IsCompressed(temporaryData))
				DecompressWithHeader(temporaryData, this.dataStream, Compressor);
			else
				dataStream.Write(miaTest.TestData, 0, miaTest.TestData.Length);
		}

		internal static readonly ICompressor Compressor = CompressorFactory.GetCompressor(CompressionMethod.IconCompressor);

		private static void CompressWithHeader(Stream uncompressedData, Stream outputStream, ICompressor compressor)
		{
			CompressionMethod comp = CompressionMethod.IconCompressor;
			MemoryStream compressedStream = new MemoryStream();
			uncompressedData.Position = 0;
			compressor.Compress(uncompressedData, compressedStream);
			compressedStream.Position = 0;

			BinaryWriter write = new BinaryWriter(outputStream);
			// The first header value is the total size including the 12 header bytes. For example,
			// 100 compressed bytes are recorded as 112.
			write.Write((int)compressedStream.Length + 12); //Compressed length.
			write.Write((int)comp);		//Decompression method.
			write.Write((int)uncompressedData.Length);	//Decompressed length.
			write.Write(compressedStream.GetBuffer(), 0, (int)compressedStream.Length);
		}

		private static void DecompressWithHeader(Stream compressedData, Stream outputStream, ICompressor compressor)
		{
			BinaryReader read = new BinaryReader(compressedData);
			read.BaseStream.Position = 0;
			int cmp_len = read.ReadInt32();		//Compressed length.
			if (cmp_len == -1)
				throw new InvalidDataException("Compressed length is invalid.");
			// Truncates the buffer to the recorded total so any trailing bytes are not passed to
			// the decompressor.
			compressedData.SetLength(cmp_len);

			CompressionMethod comp = (CompressionMethod)read.ReadInt32();	//Decompression method.
			if (CompressionMethod.IconCompressor != comp)
				throw new InvalidDataException("Decompression method is invalid.");

			// Read only to move past the header; decompression then starts at offset 12.
			int unc_len = read.ReadInt32(); ;	//Decompressed length.
			compressor.Decompress(compressedData, outputStream);
		}

		private static bool IsCompressed(Stream dataStream)
		{
			// Anything shorter than the three-int header is treated as uncompressed.
			if (dataStream.Length < 12)
				return false;
			BinaryReader read = new BinaryReader(dataStream);
			read.BaseStream.Position = 0;
			int cmp_len = read.ReadInt32();		//Compressed length.
			CompressionMethod comp = (CompressionMethod)read.ReadInt32();	//Decompression method.
			int unc_len = read.ReadInt32();     //Decompressed length.
			dataStream.Position = 0;
			// Detection checks only the method value at offset 4; the two length fields are read
			// but not checked.
			if (comp == CompressionMethod.IconCompressor)
				return true;
			return false;
		}

		private bool useCompressedData;

		public void ActivateCompressedData()
		{
			useCompressedData = true;
		}

		public void Save()
		{
			MemoryStream compressedStream = new MemoryStream();
			// Compression applies only to what is written; Data itself stays uncompressed.
			if (useCompressedData)
			{
				CompressWithHeader(this.dataStream, compressedStream, Compressor);
				this.miaTest.TestData = compressedStream.ToArray();
			}
			else
				this.miaTest.TestData = this.dataStream.ToArray();

			if (this.miaTest.Id == 0)
				this.miaTest.SaveNew();
			else
				this.miaTest.Save();
		}

		#endregion

		#region IProperties Members

		/// <summary>
		/// Contains only "Settings", which is the one name the indexer maps.
		/// </summary>
		private readonly IList<string> propertyList;
		public IEnumerable<string> PropertyNames { get { return this.propertyList; } }

		public bool PropertyExists(string propertyName)
		{
			return this.propertyList.Contains(propertyName);
		}

		public Type GetPropertyType(string propertyName)
		{
			return typeof(string);
		}

		/// <summary>
		/// Unknown names return null on get and are ignored on set; the setter casts to string.
		/// </summary>
		public object this[string propertyName]
		{
			get
			{
				if (this.miaTest == null)
					return null;
				switch (propertyName)
				{
					case "Settings": return this.miaTest.TestSettings;
				}
				return null;
			}
			set
			{
				if (this.miaTest == null)
					return;
				switch (propertyName)
				{
					case "Settings": this.miaTest.TestSettings = (string)value; return;
				}
			}
		}

		#endregion

		public void Dispose()
		{
			if (this.dataStream != null)
			{
				this.dataStream.Dispose();
				this.dataStream.Close();
				this.dataStream = null;
			}
			if (this.miaTest != null)
				this.miaTest.Delete();
			
		}
	}
}
