/*
 * Checks that a menu page exported with ExportPage survives a DataContractSerializer round trip
 * through a temporary file, and loads back with its name and line destination.
 */
using System.IO;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayPageExportTests
    {
        [Fact]
        public void APageExportedToAFileIsImportedBack()
        {
            var application = new KP_Application();
            var menu = (MenuTemplate)TemplateFactory.CreateTemplate(TemplateType.Menu);
            menu.PageName = "Main";
            menu.AddMenuItemTemplate("Speed", "P2", false);
            menu.SetModel(application);
            menu.SaveToModel();
            var file = Path.GetTempFileName();
            var serializer = new DataContractSerializer(typeof(ExportPage));
            using (var stream = File.Create(file))
            {
                serializer.WriteObject(stream, menu.ExportPage());
            }

            ExportPage read;
            using (var stream = File.OpenRead(file))
            {
                read = (ExportPage)serializer.ReadObject(stream);
            }

            // The file is deleted before the asserts, so a failed check does not leave it behind.
            File.Delete(file);
            // The exported object carries both the page and its screen, so it loads without the
            // application it came from.
            var page = (MenuTemplate)TemplateFactory.LoadFromModel(read.Page, read.Screen);
            Assert.Equal("Main", page.PageName);
            Assert.Equal("P2", ((MenuItemTemplate)page.ScrollPanel.Objects[0]).Destination);
        }
    }
}
