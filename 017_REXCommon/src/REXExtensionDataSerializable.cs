using System;
using System.Runtime.Serialization;

namespace REX.Common
{
 	/// <summary>
	/// Generic class for storing custom data
    /// </summary>
    [Serializable]
	public class REXExtensionDataSerializable : ISerializable
	{
		/// <summary>
		/// Regular constructor
		/// </summary>
		public REXExtensionDataSerializable()
		{
		}

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info">Serialization property</param>
		/// <param name="ctx">Serialization context</param>
		internal REXExtensionDataSerializable(SerializationInfo info, StreamingContext ctx)
		{
		}

		/// <summary>
		/// Gets data for serialization. 
		/// </summary>
		/// <param name="info">Serialization property</param>
		/// <param name="ctx">Serialization context</param> 
		public virtual void GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
		}
	}
}
