using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Autodesk.Common;
using Autodesk.Common.AResourcesControl;
using REX.Common.HTML;
using REX.Controls.Common;
using Xunit;

namespace REX.Tests
{
    // 009: unit fields, resource and culture managers, report documents.
    public class ControlsTests
    {
        static REXEditControlEngine<string> Field(EControlType type, string unit = null)
        {
            var field = new REXEditControlEngine<string>(null) { DataType = type, Separator = "." };
            if (type == EControlType.DECIMAL)
                field.RoundingIncrement = 0.01;
            else if (type != EControlType.TEXT)
                field.RoundingFractional = EFractialRound.ROUNDING_1_16;
            if (unit != null)
                field.UnitSymbol = unit;
            return field;
        }

        [Fact]
        public void MetricFieldReadsAFormulaAndShowsItRounded()
        {
            var field = Field(EControlType.DECIMAL, "m");
            field.SetValue("=2.5+1.004");
            Assert.Equal(EControlState.eOK, field.ControlState);
            Assert.Equal("3.50 m", field.Text);
            Assert.Equal(3.504, field.GetValue(), 10);
        }

        [Theory]
        [InlineData("m", "250 cm", 2.5)]
        [InlineData("mm", "0.5m+2cm", 520)]
        [InlineData("cm", "=10mm", 1)]
        public void MetricFieldConvertsOtherLengthUnits(string unit, string text, double expected)
        {
            var field = Field(EControlType.DECIMAL, unit);
            field.SetValue(text);
            Assert.Equal(EControlState.eOK, field.ControlState);
            Assert.Equal(expected, field.GetValue(), 10);
        }

        [Fact]
        public void ImperialFieldsReadAndShowFeetInchesAndFractions()
        {
            var feet = Field(EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES);
            feet.SetValue("3' 6 1/2\"");
            Assert.Equal(42.5, feet.GetValue());
            Assert.Equal("3' - 6 1/2\"", feet.Text);

            var inches = Field(EControlType.IMPERIAL_FRACTIONAL_INCHES);
            inches.SetValue("42.53");
            Assert.Equal("42 1/2\"", inches.Text);
        }

        [Fact]
        public void FieldWithoutSeparatorReadsAndShowsAPlainNumber()
        {
            var field = Field(EControlType.DECIMAL);
            field.Separator = "";
            field.SetValue("25");
            Assert.Equal(EControlState.eOK, field.ControlState);
            Assert.Equal(25, field.GetValue());
            Assert.Equal("25.00", field.Text);
        }

        [Fact]
        public void ListAndTextFieldsKeepWhatIsTyped()
        {
            var list = Field(EControlType.DECIMAL, "m");
            list.Complex = true;
            list.ComplexSeparator = ";";
            list.SetValue("1;2;=1+2");
            Assert.Equal(new List<double> { 1, 2, 3 }, list.GetComplexDoubleValue());
            Assert.Equal("1.00 m;2.00 m;3.00 m", list.Text);

            var text = Field(EControlType.TEXT);
            text.InvalidCharacters = "#";
            text.SetValue("C30/37");
            Assert.Equal("C30/37", text.GetStringValue());
            text.SetValue("C#");
            Assert.Equal(EControlState.eFORMAT, text.ControlState);
        }

        [Fact]
        public void FeetInchListIsSplitOnlyAtItsSeparatorAndInchRoundingSurvivesSettingTheTypeAgain()
        {
            var list = Field(EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES);
            list.Complex = true;
            list.ComplexSeparator = "$";
            list.SetValue("3' - 6\"$4' - 0\"");
            Assert.Equal(new List<double> { 42, 48 }, list.GetComplexDoubleValue());

            var inches = Field(EControlType.IMPERIAL_FRACTIONAL_INCHES);
            inches.DataType = EControlType.IMPERIAL_FRACTIONAL_INCHES;
            inches.SetValue("42.53");
            Assert.Equal("42 1/2\"", inches.Text);
        }

        [Fact]
        public void WrongTextAndValuesOutOfRangeAreRejectedOrRestored()
        {
            var field = Field(EControlType.DECIMAL, "m");
            field.SetValue("abc");
            Assert.Equal(EControlState.eFORMAT, field.ControlState);

            field.RangeMax = 10;
            field.RangeMaxCheck = true;
            field.SetValue("12");
            Assert.Equal(EControlState.eFORMAT, field.ControlState);

            field.RememberCorrect = true;
            field.SetValue("4");
            field.SetValue("12");
            Assert.Equal(EControlState.eOK, field.ControlState);
            Assert.Equal("4.00 m", field.Text);
        }

        [Fact]
        public void ACorrectTextIsReportedValid()
        {
            Assert.True(Field(EControlType.TEXT).ValidateControl("C30/37"));
        }

        [Fact]
        public void ManagersFindResourcesAndFallBackToTheDefaultLanguage()
        {
            AResourcesControlCultureManager.MainAssembly = typeof(object).Assembly;
            CultureManager english = AResourcesControlCultureManager.ReGet("en-US");
            Assert.True(english.Loaded());
            CultureManager missing = AResourcesControlCultureManager.ReGet("xx-XX");
            Assert.True(missing.Loaded());
            Assert.Equal(1, missing.Language);
            Assert.Same(missing, AResourcesControlCultureManager.Get());

            AResourcesControlManager.MainAssembly = typeof(ControlsTests).Assembly;
            Manager manager = AResourcesControlManager.Get(3);
            Assert.Equal(1, manager.Language);
            Assert.Same(manager, AResourcesControlManager.Get("other", 2));
        }

        [Fact]
        public void CultureManagerSetsAndRestoresTheThreadCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            AResourcesControlCultureManager.CurrentThreadCultureSet("de-DE");
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
            AResourcesControlCultureManager.CurrentThreadCultureRestore();
            Assert.Equal(before, Thread.CurrentThread.CurrentCulture);
        }

        [Fact]
        public void ReportDocumentIsOpenedAndReleased()
        {
            object document = ROHTMLAccess.NewDocument(typeof(ROHTMLLib.XHTMLDocumentClass));
            Assert.IsType<ROHTMLLib.XHTMLDocumentClass>(document);
            ROHTMLAccess.ReleaseDocument(ref document);
            Assert.Null(document);
            Assert.Null(ROHTMLAccess.NewDocument((System.Type)null));
        }
    }
}
