using System;
using System.Linq;


namespace REX.Common.HTML
{
    /// <summary>
    /// Computes an access code from a key index and a seed text.
    /// </summary>
	internal class CipherGen
	{
		// Key digit table 
		long [] nums;

		/// <summary> 
		/// Constructor
		/// </summary>
		public CipherGen()
		{
			nums = new long[10] {1111, 2222, 3333, 4444, 5555, 6666, 7777, 8888, 9999, 1010 };

		}

		/// <summary>
		/// Returns a hashed passcode from a key and a text
		/// </summary>
		/// <param name="key_idx">Key passcode index</param>
		/// <param name="txt">Character array string</param>
		public string Hash(long key_idx, string txt)
		{
			string Akey_idx = key_idx.ToString();
			string key = null;
			int i, j;

			int tmpnum, replay, errconstant;
			for (i = 0; i < Akey_idx.Length; i++)
			{
				j = int.Parse(Akey_idx.Substring(i, 1));
				key += nums[j].ToString();
			}
			int[] vet = new int[key.Length];

			for (i = 0; i < key.Length; i++)
			{
				vet[i] = int.Parse(key.Substring(i, 1));
			}

			string Result = null;
			replay = 0;

			for (i = 0; i < key.Length; i++)
			{
				tmpnum = 1;
				for (j = 0; j <= i; j++)
				{
					tmpnum += tmpnum * vet[j] % txt.Length;
				}
				tmpnum += replay;
				replay = Math.Abs(tmpnum) % txt.Length;
				Result += txt[replay].ToString();
			}

			errconstant = 11;
			char tmpchr = txt[0];
			for (i = 0; i < Result.Length; i++)
			{
				j = Math.Abs(Result[i] - tmpchr);
				errconstant = errconstant + (j * j * j) + txt.Length * (j * j) + Result.Length * j;
			}
			return errconstant.ToString();
		}
	}
}
