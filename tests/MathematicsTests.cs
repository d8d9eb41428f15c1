using REX.Mathematics;
using REX.Mathematics.REXCalculator;
using REX.Mathematics.REXFormat;
using Xunit;

namespace REX.Tests
{
    // 003: expressions, rounding, formatting and conversion, feet-inch-fraction text.
    public class MathematicsTests
    {
        [Theory]
        [InlineData("(1+2)*3", ".", 9)]
        [InlineData("-(2+3)*2", ".", -10)]
        [InlineData("8/2/2", ".", 2)]
        [InlineData("1,5*2", ",", 3)]
        public void CalculatorKeepsPrecedenceSignAndSeparator(string expression, string separator, double expected)
        {
            Assert.Equal(expected, Calculator.CountExpression(expression, separator), 10);
        }

        [Fact]
        public void CalculatorReportsAWrongExpression()
        {
            Assert.Throws<CalculatorException>(() => Calculator.CountExpression("1+*", "."));
        }

        [Fact]
        public void NumbersAreRoundedFormattedAndConverted()
        {
            Assert.Equal(3.14, Rounding.RoundDecimal(3.14159, 0.01), 10);
            Assert.Equal("1234.57", REXConversion.Format(1234.5678, 0.01, false, true, "."));
            Assert.Equal("1.23e+003", REXConversion.Format(1234.5678, 0.01, true, true, "."));
            Assert.Equal("1235", REXConversion.Format(1234.0, 5, false, true, "."));
            Assert.Equal("1234.57", REXConversion.Format(1234.5678, 0.25, false, true, "."));
            Assert.Equal(2.5, REXConversion.StringToValue("2,5", true, ","));
            Assert.Equal(0, REXConversion.StringToValue("x", true, "."));
        }

        [Fact]
        public void FeetInchFractionTextIsReadAndWritten()
        {
            Assert.Equal(42.5, new Inches().ToDouble("3' 6 1/2\"", "."));
            Assert.Equal("3' - 6 1/2\"", REXConversion.Format(42.5, 1.0 / 192, REXFormat.FEET, "."));
            Assert.Equal("42 1/2\"", REXConversion.Format(42.5, 1.0 / 192, REXFormat.INCHES, "."));
        }

        [Theory]
        [InlineData("-1' 0 1/4\"", REXFormat.INCHES, -12.25)]
        [InlineData("7/8\"", REXFormat.INCHES, 0.875)]
        [InlineData("=3'+2\"", REXFormat.INCHES, 38)]
        [InlineData("3 6", REXFormat.FEET, 42)]
        [InlineData("2", REXFormat.FEET, 24)]
        public void ImperialTextFormsGiveInches(string text, int type, double inches)
        {
            Assert.Equal(inches, REXConversion.ToDouble(text, type, "."), 10);
        }

        [Fact]
        public void ImperialTextThatFitsNoFormIsRejected()
        {
            Assert.Throws<MathUnitException>(() => new Inches().ToDouble("3 ft", "."));
            Assert.Equal(double.NegativeInfinity, REXConversion.ToDouble("1", 7, "."));
        }
    }
}
