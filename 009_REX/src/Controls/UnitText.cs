/*
 * Text-only body: it rejects input containing any configured invalid character, remembers the last
 * accepted text and returns it as the formatted value, whatever number is passed in.
 */
namespace REX.Controls
{
	using System;

	internal class UnitText : UnitBody
	{
		private string Text = "";

		#region UnitBody Members
		
		public override double Validate(string str,bool checkRange)
		{			
			for (int i = 0;i < InvalidCharacters.Length;i++)
			{
				if (str.IndexOf(InvalidCharacters[i]) != -1)
				{
					throw new UnitControlException();
				}
			}

			Text = str;
			return 0.0;
		}

		public override string Format(double val,bool unit)
		{
			return Text;
		}

		#endregion
	}
}
