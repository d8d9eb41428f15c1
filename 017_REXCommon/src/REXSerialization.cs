/*
 * Converts binary data to and from arrays of Base64 strings. Callers fill a MemoryStream-backed
 * BinaryWriter, and SaveToString encodes its bytes and splits the text into strings no longer than
 * SaveToStringLimit. LoadFromString and CreateBinaryReader join the strings in order, decode them
 * and wrap the bytes in a BinaryReader. The dictionary and list overloads write a count and then
 * the entries, and their loaders read back in the same order. Serialize and Deserialize frame one
 * BinaryFormatter object with a 64-bit length so several objects can share one stream.
 */
namespace REX.Common
{
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

public class REXSerialization
{
	// PUBLIC MEMBER METHODS
	// =====================	
	//
	// Data Transmission / Serialisation
	// =================================
	public const int SaveToStringLimit = 2147483646 ;

	/// <summary>
	/// Joins the strings in array order, decodes the result as Base64 and returns a reader at
	/// position 0. It returns null if the combined text is not valid Base64, so the strings must be
	/// passed back exactly as SaveToString produced them.
	/// </summary>
	public static BinaryReader CreateBinaryReader(ref string[] FromString)
	{
		// Merge Chunks to One 
		// -------------------
		List<char> Data = new List<char>();		
		for (int i = 0; i < FromString.Length; i++)
		{
			List<char> Chunk = new List<char>(FromString[i]);
			Data.AddRange(Chunk);
		}

		// Decode Base64 
		// -------------
		MemoryStream nMemory = null;
		try { nMemory = new MemoryStream( Convert.FromBase64CharArray(Data.ToArray(), 0, Data.Count) ); } 
		catch { return null; }
 
		if( nMemory == null ) return( null );

		// Create Binary Reader
		// --------------------
		BinaryReader Reader = new BinaryReader((Stream)nMemory);
		Reader.BaseStream.Seek(0, SeekOrigin.Begin);
		return( Reader );
	}

	public static BinaryWriter CreateBinaryWriter()
	{
		return( new BinaryWriter( new MemoryStream() ) );
	}
	
	/// <summary>
	/// Writes an Int64 byte count followed by the BinaryFormatter image of obj, so the object can
	/// be read back in place by Deserialize. Any exception during formatting or writing makes the
	/// method return false.
	/// </summary>
	public static bool Serialize( BinaryWriter Data, ISerializable obj ) 
	{
		try
		{
			BinaryFormatter Formatter = new BinaryFormatter();
			Stream Serial = new MemoryStream();
			Formatter.Serialize( Serial, obj );
			Data.Write( Serial.Length );
			// GetBuffer returns the whole internal buffer, which can be longer than the data, so
			// only Length bytes are copied.
			if( Serial.Length > 0 ) 
        Data.Write( ((MemoryStream)Serial).GetBuffer(), 0, (int)Serial.Length );
			return( true );
		}
		catch { return( false); }
	}
	
	/// <summary>
	/// Reads the Int64 prefix written by Serialize and then exactly that many bytes, so the reader
	/// ends right after this object. A length of zero or less, or any exception, gives null.
	/// </summary>
	public static object Deserialize( BinaryReader Data )
	{
		try
		{
			Int64 iLength = Data.ReadInt64();
			if( iLength > 0 )
			{
				byte[] Buffer = Data.ReadBytes((int)iLength);
				IFormatter Formatter = new BinaryFormatter();
				Stream Serial = new MemoryStream(Buffer, 0, (int)iLength );
				return( Formatter.Deserialize(Serial) );
			}
			return( null );
		} 
		catch { return( null ); }
	}

	// Save To String / Load From String

	public static bool SaveToString(ref string[] ToString, ref Dictionary<int, string> ListData)
	{
		// Layout is an Int32 count, then an Int32 key and a length-prefixed string for each entry.
		// A null dictionary is written as count 0, so it loads back as an empty dictionary.
		BinaryWriter Data = CreateBinaryWriter();
		if (ListData != null)
		{
			Data.Write(ListData.Count);
			foreach (Int32 Key in ListData.Keys)
			{
				Data.Write(Key);
				Data.Write(ListData[Key]);
			}
		}
		else Data.Write(0);

		bool bResult = SaveToString(ref ToString, Data);
		Data.Close();
		return(bResult);
	}

	public static bool LoadFromString(ref string[] FromString, ref Dictionary<int, string> ListData)
	{
		// A null dictionary is created here, but an existing one is added to. Dictionary.Add
		// throws if a loaded key is already present, and nothing in this method catches that.
		if( ListData == null) ListData = new Dictionary<int, string>();
		BinaryReader Reader = CreateBinaryReader(ref FromString);
		if( Reader == null ) return( false );

		Int32 Count = Reader.ReadInt32();
		for( Int32 i = 0; i < Count; i++ ) 
			ListData.Add( Reader.ReadInt32(), Reader.ReadString() );

		Reader.Close();
		return( true );
	}

	public static bool SaveToString(ref string[] ToString, ref List<int> ListData)
	{
		// Layout is an Int32 count followed by each value as an Int32; a null list is stored as
		// count 0.
		BinaryWriter Data = CreateBinaryWriter();
		if (ListData != null)
		{
			Data.Write(ListData.Count);
			for (int i = 0; i < ListData.Count; i++)
				Data.Write(ListData[i]);
		}
		else Data.Write(0);

		bool bResult = SaveToString(ref ToString, Data);
		Data.Close();
		return(bResult);
	}

	public static bool LoadFromString(ref string[] FromString, ref List<int> ListData)
	{
		// Loaded values are appended to whatever the list already holds; they do not replace its
		// contents.
		if( ListData == null) ListData = new List<int>();
		BinaryReader Reader = CreateBinaryReader(ref FromString);
		if( Reader == null ) return( false );

		Int32 Count = Reader.ReadInt32();
		for( Int32 i = 0; i < Count; i++ ) 
			ListData.Add( Reader.ReadInt32() );

		Reader.Close();
		return( true );
	}

	/// <summary>
	/// Works only when the writer's base stream is a MemoryStream. For any other stream it returns
	/// false and leaves ToString unchanged.
	/// </summary>
	public static bool SaveToString(ref string[] ToString, BinaryWriter Data)
	{
		bool bResult = true;

		// Determine Raw Data Cap For Serialization
		// ----------------------------------------
		MemoryStream Stream = Data.BaseStream as MemoryStream;
		if( Stream == null ) return( false );

		// Chunk Data
		// ----------
		List<string> lstString = new List<string>();
		if( bResult )
		{
			// collect Data
			byte[] dataBase64 = Stream.ToArray();
			
			// Encode to Base64 
			long nCapacity = (long)(dataBase64.Length * 1.333333333333333);
      // Base64 needs 4 characters for every 3 bytes, rounded up to a multiple of 4. For 10 bytes,
      // 13.33 truncates to 13 and is padded to 16. For 3 bytes, 3.999… truncates to 3 and is
      // padded to 4.
      if (nCapacity % 4 != 0) nCapacity += 4 - nCapacity % 4;
			
			char[] chunkBase64 = null;
			// Any exception from allocating or filling the array returns false and leaves ToString
			// untouched.
			try
			{
				chunkBase64 = new char[nCapacity];
				Convert.ToBase64CharArray(dataBase64, 0, dataBase64.Length, chunkBase64, 0);
			} catch { return( false ); }
			if( chunkBase64 == null ) return( false ); 

			// Create String Array
			if( chunkBase64.Length > SaveToStringLimit )
			{
				// Whole chunks are cut only while more than a full chunk remains, so the last
				// string can be up to a full chunk long. For a length of exactly 2×limit, the loop
				// adds one chunk and the remainder branch adds the second.
				int i = 0;
				while(i + SaveToStringLimit < chunkBase64.Length )
				{
					lstString.Add( new string(chunkBase64, i, SaveToStringLimit) );
					i += SaveToStringLimit;
				}

				if( i < chunkBase64.Length )
					lstString.Add( new string(chunkBase64, i, chunkBase64.Length - i) );
			}
			else lstString.Add( new string(chunkBase64) );
		}
		// Output within the limit becomes a single string. Empty data also becomes a single empty
		// string, not an empty array.
		ToString = lstString.ToArray();
		return( bResult );
	}

	/// <summary>
	/// Decodes the strings the same way as CreateBinaryReader but returns the reader through Data
	/// and signals failure with false, leaving Data unchanged. No seek is needed because a
	/// MemoryStream built from a byte array starts at position 0.
	/// </summary>
	public static bool LoadFromString(ref string[] FromString, ref BinaryReader Data)
	{
		bool bResult = true;

		// Merge Chunks to One 
		// -------------------
		List<char> nData = new List<char>();		
		
		for (int i = 0; i < FromString.Length; i++)
		{
			List<char> Chunk = new List<char>(FromString[i]);
			nData.AddRange(Chunk);
		}

		// Decode Base64 
		// -------------
		MemoryStream nMemory = null;
		try { nMemory = new MemoryStream( Convert.FromBase64CharArray(nData.ToArray(), 0, nData.Count) ); } 
		catch { return( false ); }
 
		if( nMemory == null ) return( false );

		// Create Binary Reader
		// --------------------
		Data = new BinaryReader((Stream)nMemory);
		return( bResult );
	}
}
}
