using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.REX.Framework;
using REX.Common;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Dialog;
using REX.ContentGenerator.Families;
using Xunit;

namespace REX.Tests
{
    // 014: the content selection dialog, the defaults of a map.
    public class ContentDialogTests
    {
        static REXContext Engine()
        {
            var context = new REXContext();
            var data = ExtensionTests.Host(true);
            string message = "";
            var elements = new Autodesk.Revit.DB.ElementSet();
            new REXDirectRevitAccess().PresetContext(ref data, ref message, ref elements, ref context);
            Assert.True(new REXEnvironment(REXConst.ENG_DedicatedVersionName).LoadEngine(ref context));
            return context;
        }

        // Shows the EUROPRO sections in the selection dialog and answers it once it is shown.
        static REXContentDialogSettings Show(Action<Form> answer, out DialogResult result, REXContentDialogManager manager = null)
        {
            var settings = new REXContentDialogSettings();
            settings.SetOneCategoryVisible(ECategoryType.SECTION_DB);
            var converter = new REXFamilyConverter();
            settings.SectionDBSettings.Databases["EUROPRO"] = converter.GetFamilies(converter.GetDatabaseDirectory(ECategoryType.SECTION_DB), "EUROPRO", ECategoryType.SECTION_DB);
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.OfType<SelectionForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    answer(form);
                };
                timer.Start();
                result = (manager ?? new REXContentDialogManager(Engine())).ShowContentDialog(settings, null);
            }
            return settings;
        }

        [Fact]
        public void SelectionDialogGivesThePickedFamilyOnApplyAndNothingOnCancel()
        {
            REXContentDialogSettings settings = Show(form =>
            {
                ExtensionTests.Find<TextBox>(form, "Filter").Text = "IPE 300";
                ExtensionTests.Find<ListBox>(form, "Families").SelectedIndex = 0;
                ExtensionTests.Press(form, "ButtonApply");
            }, out DialogResult result);
            Assert.Equal(DialogResult.OK, result);
            Assert.StartsWith("IPE 300", settings.SectionDBSettings.SelectedElement.Description.GetName());

            settings = Show(form => ExtensionTests.Press(form, "ButtonCancel"), out result);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Null(settings.SectionDBSettings.SelectedElement);
        }

        [Fact]
        public void SelectionDialogShowsAgainAfterItWasDisposed()
        {
            var manager = new REXContentDialogManager(Engine());
            for (int i = 0; i < 2; i++)
            {
                Show(form => ExtensionTests.Press(form, "ButtonCancel"), out DialogResult result, manager);
                Assert.Equal(DialogResult.Cancel, result);
                manager.DisposeContentDialog();
            }
        }

        [Fact]
        public void DefaultsMapAnUnmappedElementToTheFirstFamilyOfTheCatalogue()
        {
            var converter = new REXFamilyConverter();
            var mapper = converter.ContentMapper;
            REXFamilyType ipe = converter.GetFamilyDBSection(EElementType.BEAM, EMaterial.STEEL, "IPE 200");
            mapper.DialogSettings.SectionSettings.Elements.Add(ipe);
            mapper.DialogSettings.SectionSettings.Databases.Add("AISCPRO");
            mapper.SetDefaults(((IREXPreferences2)Engine().Engine.Preferences).RegionalSettings, ECategoryType.SECTION_DB);
            Assert.StartsWith("W8X31", mapper.GetMapElement(ipe, ECategoryType.SECTION_DB).Description.GetName());
        }
    }
}
