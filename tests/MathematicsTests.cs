using REX.Mathematics.REXCalculator;
using Xunit;

namespace REX.Tests
{
    public class MathematicsTests
    {
        [Fact]
        public void CalculatorEvaluatesWithPrecedence()
        {
            Assert.Equal(7, Calculator.CountExpression("1+2*3", "."));
        }
    }
}
