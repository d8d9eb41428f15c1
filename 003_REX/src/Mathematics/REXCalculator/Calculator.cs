/*
 * Evaluates arithmetic text in two passes. Infix2Postfix reorders numbers, + - * / and parentheses
 * into a postfix list of number strings and operator chars, using an operator stack.
 * Postfix2Double replays that list on a value stack. CountExpression chains the two passes and
 * turns any failure into CalculatorException, and GCD is a separate helper for reducing fractions.
 */
using System;
using System.Collections;
using System.Globalization;

namespace REX.Mathematics.REXCalculator
{
	#region CalculatorException-Klasse

	public class CalculatorException : System.Exception
	{
		public CalculatorException()
		{
		}
	}
	#endregion

	public class Calculator
	{
		/// <summary>
		/// Decides, for stack top f and incoming operator s, whether s goes above f (1) or f must
		/// be popped first (-1). Only '+' or '-' under '*' or '/', and '(' under anything, give 1;
		/// every other pair, '#' on top included, gives -1. This makes equal operators
		/// left-associative: in 8-3-2 the first '-' is popped before the second is pushed, giving
		/// 3.
		/// </summary>
		private static int comparePrio(char f, char s)
		{
			switch (f)
			{
				case '+':
				case '-': 
					if (s=='*' || s=='/') {return 1;}
					else break;
				case '(': return 1;
				case '*':
				case '/': return -1;
				default : return -1;
			}	
			return -1;		
		}
		/// <summary>
		/// True when the output list ends in a number string rather than an operator char; an empty
		/// list counts as no number.
		/// </summary>
		private static bool isLastNumber(ArrayList list)
		{
			if (list.Count==0) 
			{
				return false;

			}
			
			if (list[list.Count-1].GetType().Name=="Char") 
			{
				return false;

			}
			return true;

		}
			
		/// <summary>
		/// Characters with no case below, such as spaces, letters or '=', are skipped, so "1 2"
		/// becomes the single number 12. For 2+3*4 the '*' waits above '+', giving 2 3 4 * +; for
		/// 2*3+4 the '+' pops '*' first, giving 2 3 * 4 +.
		/// </summary>
		protected static ArrayList Infix2Postfix(string infix, string separator)
		{
			ArrayList list = new ArrayList();
			ArrayList stack=new ArrayList();
			string strNumber="";
	
			if (separator == null)
			{
				separator = "";
			}
			// The caller's decimal separator becomes '.', the form Postfix2Double parses.
			infix = infix.Replace(separator, ".");
			
			foreach(char la in infix)
			{
				switch (la)
				{ 
					// Digits, '.' and ',' extend the current number, which is flushed to the
					// output when an operator or parenthesis arrives.
					case ',':
					case '.':
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						strNumber +=la.ToString();
						break;
					case '+':
					case '-':
					case '*':
					case '/':
						if (strNumber.Length > 0)
						{
							list.Add(strNumber);
							strNumber = "";
						}
						if (stack.Count==0)
						{
							// A minus on an empty stack with no number output yet becomes unary
							// '#'. The next operator pops it, so -5+2 gives 5 # 2 + = -3.
							if (la == '-')
							{
								if (!isLastNumber(list))
								{
									stack.Add('#');
								}
								else 
								{
									stack.Add(la);
								}
							}
							else
							{
								stack.Add(la);
							}
						}
						else
						{
							if (la == '-' && (char)stack[stack.Count-1] == '(')
							{
								if ( strNumber == "" )
								{
									stack.Add('-');
								}
								else
								{
									stack.Add('#');
								}
							}
							else 
							{
								if (stack.Count > 0)
								{

									if (comparePrio((char)stack[stack.Count-1], la) > 0)
									{
										stack.Add(la);
									}
									else
									{
										// Pops operators to the output until one of higher
										// priority or a '(' is on top; the '(' stays for its ')'.
										while (stack.Count > 0)
										{
											if ((char)stack[stack.Count-1] != '(')
											{
												if (comparePrio((char)stack[stack.Count-1], la) < 1)
												{
													list.Add(stack[stack.Count-1]);
													stack.RemoveAt(stack.Count-1);
												}
												else { break;}
											}
											else 
											{
												if (la == ')')
												{
													stack.RemoveAt(stack.Count-1);
												}
												break;
											}											
									
										}
										stack.Add(la);
									}
								}
								else{stack.Add(la);}
							}
						}break;
					case '(':
						if (strNumber.Length > 0)
						{
							list.Add(strNumber);
							strNumber = "";							
						}
						stack.Add(la);break;
					case ')': 
						if (strNumber.Length > 0)
						{
							list.Add(strNumber);
							strNumber = "";
						}
						// Moves operators out back to the matching '('. Without one, the stack
						// runs empty and the lookup throws, which CountExpression reports as
						// CalculatorException.
						while ((char)stack[stack.Count-1] != '(')
						{
							char c=(char)stack[stack.Count-1];
							stack.RemoveAt(stack.Count-1);
							list.Add(c);
						}
						stack.RemoveAt(stack.Count-1);
						break;
				}
							
			}
			if (strNumber.Length>0)
			{
				list.Add(strNumber);
				
			}
			while (stack.Count!=0)
			{
				list.Add((char)stack[stack.Count-1]);
				stack.RemoveAt(stack.Count-1);

			}
			return list;
		}
		protected static double Postfix2Double(ArrayList input, 
											   string separator)
		{
			ArrayList arrayNums = new ArrayList();
			// Number tokens are parsed with en-US rules, where '.' is the decimal point, matching
			// what Infix2Postfix wrote.
			System.Globalization.CultureInfo ci =new CultureInfo("en-US", false);
			for (int i = 0; i < input.Count; i++)
			{
				if (input[i].GetType().Name == "Char")
				{
					char c = (char)input[i];
					switch(c)
					{
						case ',' : break;
						case '.' : break;
						case '+' :
						{
							// Each binary operator pops the right operand first and then the left,
							// so 8 3 - gives 8-3.
							double d2 = (double)arrayNums[arrayNums.Count-1];
							arrayNums.RemoveAt(arrayNums.Count-1);
							double d1 = (double)arrayNums[arrayNums.Count-1];

							arrayNums.RemoveAt(arrayNums.Count-1);
							arrayNums.Add(d1+d2);
							break;
						}
						case '-' :
						{
							double d2 = (double)arrayNums[arrayNums.Count-1];
							arrayNums.RemoveAt(arrayNums.Count-1);
							double d1 = (double)arrayNums[arrayNums.Count-1];

							arrayNums.RemoveAt(arrayNums.Count-1);
							arrayNums.Add(d1-d2);
							break;
						}
						case '/' :
						{
							double d2 = (double)arrayNums[arrayNums.Count-1];
							arrayNums.RemoveAt(arrayNums.Count-1);
							double d1 = (double)arrayNums[arrayNums.Count-1];

							arrayNums.RemoveAt(arrayNums.Count-1);
							arrayNums.Add(d1/d2);
							break;
						}
						case '*' :
						{
							double d2 = (double)arrayNums[arrayNums.Count-1];
							arrayNums.RemoveAt(arrayNums.Count-1);
							double d1 = (double)arrayNums[arrayNums.Count-1];

							arrayNums.RemoveAt(arrayNums.Count-1);
							arrayNums.Add(d1*d2);
							break;
						}
						case '#' :
						{
							double d = (double)arrayNums[arrayNums.Count-1];

							arrayNums.RemoveAt(arrayNums.Count-1);
							arrayNums.Add( - d);
							break;
						}
					}
				}
				else
				{
					double d = Convert.ToDouble(input[i].ToString(),ci.NumberFormat);
					arrayNums.Add(d);
				}
			}
			// The result is the bottom value of the stack; an empty stack throws here.
			return (double)arrayNums[0];
		}
		
		public static double CountExpression(string expr, string separator)
		{
			double result=0;
			try
			{
				result = Postfix2Double(
							Infix2Postfix(expr, separator), separator);
			}
			catch (Exception )
			{
				// Any failure from either pass, such as a missing operand or an unmatched ')', is
				// replaced by CalculatorException without its details.
				throw new CalculatorException();
			}
			return result;
		}

		/// <summary>
		/// Euclid's algorithm by repeated remainder: GCD(12, 8) reduces 12 to 4, then 8 to 0, and
		/// returns 4. If either argument is 0, the other is returned.
		/// </summary>
		public static int GCD(int a, int b)
		{
			while((a != 0) && (b != 0))
			{
				if(a > b)
					a %= b;
				else
					b %= a;
			}

			if(a == 0)
				return b;
			else 
				return a;
		}
	}


}
