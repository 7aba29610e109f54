/*
 * Checks how display pages built in the editor are saved into a KP_Application and read back
 * through TemplateFactory.LoadFromModel. It covers menus, control tables, bar graphs, setup pages,
 * renaming and removal, conversion of a template to a plain page, the home page setting, resizing
 * by handles and footer captions. Each page must get its application through SetModel before
 * SaveToModel writes to it. Several tests compare the ProjectFile.Write output of two applications
 * to show that a save or reload changes nothing.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayPageModelTests
    {
        [Fact]
        public void AMenuSavedToTheApplicationIsReadBackWithItsLinesAndFooter()
        {
            var application = new KP_Application();
            var menu = (MenuTemplate)TemplateFactory.CreateTemplate(TemplateType.Menu);
            menu.PageName = "Main";
            menu.AddMenuItemTemplate("Speed", "P2", false);
            // Inserting at 0 puts this line before the one added above, so the order read back is
            // P3 then P2.
            menu.InsertMenuItemTemplate(0, "LBL_1", "P3", true);
            menu.Footer.TextR2 = "Back";
            menu.SetModel(application);
            menu.SaveToModel();

            var read = (MenuTemplate)TemplateFactory.LoadFromModel(application.Pages.Single(), application);

            Assert.Equal("Main", read.PageName);
            Assert.Equal(new[] { "P3", "P2" }, read.ScrollPanel.Objects.OfType<MenuItemTemplate>().Select(i => i.Destination));
            // The first box of the first line shows its text exactly as given.
            Assert.Equal("LBL_1", read.ScrollPanel.Objects[0].FirstElement.DisplayedText);
            Assert.Equal("Back", read.Footer.TextR2);
            // Saving marks the application as changed.
            Assert.True(application.IsDirty);
        }

        [Fact]
        public void AMenuPageHoldsTheBoxesOfItsTitleAndCaptionsAndAPanelOfLinesTheEditorDrawsOnceSavedAndRead()
        {
            var application = new KP_Application();
            var menu = (MenuTemplate)TemplateFactory.CreateTemplate(TemplateType.Menu);
            menu.TitleProperty.Value = "Main";
            menu.Footer.R2TextProperty.Value = "Down";
            menu.SetModel(application);
            menu.SaveToModel();

            var read = TemplateFactory.LoadFromModel(application.Pages.Single(), application);

            // The first two elements of the read page are the header and footer clusters. The
            // header holds one box, the title, and the footer's second box is the R2 caption.
            var header = (DisplayGraphicsClusterViewModel)read.Elements[0];
            var footer = (DisplayGraphicsClusterViewModel)read.Elements[1];
            Assert.Equal("Main", ((ContentBoxViewModel)header.Elements.Single()).DisplayedText);
            Assert.Equal("Down", ((ContentBoxViewModel)footer.Elements[1]).DisplayedText);
            // The count of five lines shown and the height of 120 come from the menu layout; the
            // test sets neither.
            Assert.Equal(5, ((MenuTemplate)read).ScrollPanel.NbDisplayedElements);
            Assert.Equal(120, ((MenuTemplate)read).ScrollPanel.Height);
        }

        [Fact]
        public void AControlTableLineIsDrawnInColumnsKeptOnceSavedReadAndConverted()
        {
            var application = new KP_Application();
            var table = new CtrlTableTemplate { PageName = "T" };
            // The arguments are given as label, variable and unit, but the line shows them as
            // label, unit and variable.
            table.AddCtrlTableItem("Setpoint", "%MW0", "rpm", false);
            // Moving handle 5 of the panel to (90, 50) is expected to put the second column at 90
            // and the third at 160.
            table.ScrollPanel.ResizeObjet(90, 50, 5);
            table.SetModel(application);
            table.SaveToModel();

            var read = (CtrlTableTemplate)TemplateFactory.LoadFromModel(application.Pages.Single(), application);
            // The columns are checked on the page converted from the read template.
            var panel = read.ConvertToPage().Elements.OfType<ScrollPanelViewModel>().Single();

            Assert.Equal(ScrollPanelViewModel.ScrollComposition.FirstSecondThields, panel.Composition);
            Assert.Equal(new[] { 90, 160 }, new[] { panel.SecondElementPosition, panel.ThirdElementPosition });
            var line = panel.ScrollPanelObject(0);
            Assert.Equal(new[] { "Setpoint", "rpm", "%MW0" }, new[] { line.FirstElement.DisplayedText, line.SecondElement.DisplayedText, line.ThirdElement.DisplayedText });
        }

        [Fact]
        public void AGraphKeepsItsVariableLimitsAndEditMode()
        {
            var application = new KP_Application();
            var graph = new BarGraphTemplate { PageName = "G" };
            ((ContentSelectorProperty)graph.Property("GraphValue")).SetDataObject(VariableViewModel.Create("%MW4"));
            ((ContentSelectorProperty)graph.Property("Max")).SetDataObject(new WordValueViewModel(50));
            ((BoolProperty)graph.Property("Edit")).Value = true;
            graph.SetModel(application);
            graph.SaveToModel();

            var read = (BarGraphTemplate)TemplateFactory.LoadFromModel(application.Pages.Single(), application);

            Assert.Equal("%MW4", ((ContentSelectorProperty)read.Property("GraphValue")).DataObject.DisplayedText);
            Assert.IsType<WordValueViewModel>(((ContentSelectorProperty)read.Property("Max")).DataObject);
            Assert.True(((BoolProperty)read.Property("Edit")).Value);
        }

        [Fact]
        public void SetupPagesAreNotReadBackButTheHomePageIs()
        {
            var application = new KP_Application();
            var home = new HomePage { OperatingApplicationHomePage = "P1" };
            var password = new PwdPage();
            foreach (var page in new DisplayPage[] { home, password })
            {
                page.SetModel(application);
                page.SaveToModel();
            }

            // The password page takes a fixed name without one being set.
            Assert.Equal("D#Pwd", password.PageName);
            // A setup page such as the password page loads as null. The home page, saved first and
            // so at index 0, loads with its setting.
            Assert.Null(TemplateFactory.LoadFromModel(application.Pages[1], application));
            Assert.Equal("P1", ((HomePage)TemplateFactory.LoadFromModel(application.Pages[0], application)).OperatingApplicationHomePage);
        }

        [Fact]
        public void SetupPagesMadeAgainAtALoadWriteTheSameApplication()
        {
            var first = new KP_Application();
            var again = new KP_Application();
            foreach (var application in new[] { first, again })
            {
                // Each application gets its own new PwdPage, so equal output shows that making the
                // page again writes no different data.
                var page = new PwdPage();
                page.SetModel(application);
                page.SaveToModel();
            }

            Assert.Equal(ProjectFile.Write(first), ProjectFile.Write(again));
        }

        [Fact]
        public void ANewTemplatePageReadBackWritesTheSameApplication()
        {
            var first = new KP_Application();
            var again = new KP_Application();
            var page = TemplateFactory.CreateTemplate(TemplateType.Menu);
            page.SetModel(first);
            page.SaveToModel();

            // The page saved into first is loaded into again and saved there; equal files mean the
            // round trip adds or loses nothing that is written.
            TemplateFactory.LoadFromModel(first.Pages.Single(), again).SaveToModel();

            Assert.Equal(ProjectFile.Write(first), ProjectFile.Write(again));
        }

        [Fact]
        public void ARenamedPageSavedAgainReplacesItsModelAndItsScreenNameAndARemovedPageLeavesTheApplication()
        {
            var application = new KP_Application();
            var page = TemplateFactory.CreateTemplate(TemplateType.Monitor);
            page.PageName = "M";
            page.SetModel(application);
            page.SaveToModel();
            page.PageName = "N";
            // Saving again after the rename replaces the page rather than adding one, and the
            // screen is then keyed by the new name.
            page.SaveToModel();

            Assert.Equal("N", application.Pages.Single().Name);
            Assert.Equal(new[] { "N" }, application.ScreenDefinitionFile.Screens.Keys);
            // Removal takes out both the page and its screen.
            page.RemoveFromModel();
            Assert.Empty(application.Pages);
            Assert.Empty(application.ScreenDefinitionFile.Screens);
        }

        [Fact]
        public void ABarGraphPageConvertedToAPageKeepsItsItemsGraphAndCaptionsUnderANewIdentifierOnceSavedAndRead()
        {
            var application = new KP_Application();
            var template = new BarGraphTemplate { PageName = "G" };
            // A rectangle at Left 3 is added to the template and must survive conversion.
            template.AddElement(new RectangleViewModel { Left = 3, Width = 10 });
            ((ContentSelectorProperty)template.Property("GraphValue")).SetDataObject(VariableViewModel.Create("%MW4"));
            template.Footer.TextR2 = "Back";

            // Conversion gives a non-template page with a new PageGuid; the name, items, graph and
            // footer carry over.
            var page = template.ConvertToPage();
            page.SetModel(application);
            page.SaveToModel();
            var read = TemplateFactory.LoadFromModel(application.Pages.Single(), application);

            Assert.False(page.IsTemplate);
            Assert.NotEqual(template.PageGuid, page.PageGuid);
            Assert.Equal("G", read.PageName);
            Assert.Equal(3, read.Elements.OfType<RectangleViewModel>().Single().Left);
            // The graph shows up as a content box of type ValueGraph whose data is a bar graph
            // bound to %MW4.
            var graph = (ValueGraphViewModel)read.Elements.OfType<ContentBoxViewModel>().Single(e => e.TypeContent == ContentType.ValueGraph).DataObject;
            Assert.Equal(Graph.Bar, graph.Graph);
            Assert.Equal("%MW4", graph.Value.DisplayedText);
            Assert.Equal("Back", read.Elements.OfType<FooterViewModel>().Single().TextR2);
        }

        [Fact]
        public void TheHomePageSetIsToldAtOnceThoughNotOfferedAndWhenLoadedAgain()
        {
            var parameters = new DisplayGeneralParameterViewModel();
            var setupHome = new HomePage();
            // Mirrors how a setup home page follows the setting: on each OperatingAppHomePage
            // change it copies the static value.
            parameters.Changed += (s, e) =>
            {
                if (e.PropertyName == "OperatingAppHomePage")
                {
                    setupHome.OperatingApplicationHomePage = DisplayGeneralParameterViewModel.OperatingApplicationHomePage;
                }
            };
            // Only P1 is offered, so the setup page name set below is not in the list.
            parameters.SetPagesList(new[] { new DisplayPage { PageName = "P1" } });

            // The property is static, and setting it raises Changed at once.
            DisplayGeneralParameterViewModel.OperatingApplicationHomePage = SetupAppPage.SetupAppPageName;
            Assert.Equal(SetupAppPage.SetupAppPageName, setupHome.OperatingApplicationHomePage);

            // Reset so the next assert shows that LoadFromModel raises the change again.
            setupHome.OperatingApplicationHomePage = null;
            parameters.LoadFromModel(new KP_Application { OperatingApplicationHomePage = SetupAppPage.SetupAppPageName });
            Assert.Equal(SetupAppPage.SetupAppPageName, setupHome.OperatingApplicationHomePage);
        }

        [Fact]
        public void AnItemIsResizedByMovingItsHandleToTheMouseAndNeverBelowOnePixel()
        {
            var box = new RectangleViewModel { Left = 10, Top = 10, Width = 20, Height = 20 };

            // Handle 3 moves the right and bottom edges, giving 35 − 10 = 25 wide and 40 − 10 = 30
            // high; repeating the same move changes nothing.
            box.ResizeObjet(35, 40, 3);
            box.ResizeObjet(35, 40, 3);
            Assert.Equal(new[] { 10, 10, 25, 30 }, new[] { box.Left, box.Top, box.Width, box.Height });

            // Handle 1 moves the top-left corner to (5, 5) while the right and bottom edges stay
            // at 35 and 40, giving 30 by 35.
            box.ResizeObjet(5, 5, 1);
            Assert.Equal(new[] { 5, 5, 30, 35 }, new[] { box.Left, box.Top, box.Width, box.Height });

            // The point is left of the left edge at 5, and the width stays 30 instead of
            // shrinking. The height follows the point to 100 − 5 = 95.
            box.ResizeObjet(0, 100, 3);
            Assert.Equal(new[] { 30, 95 }, new[] { box.Width, box.Height });

            var panel = new ScrollPanelViewModel { Left = 10, Top = 10, Width = 50, Height = 40, Orientation = Orientation.Horizontal };
            // On a horizontal panel, handle 5 moves the second column to 15 and leaves the size at
            // 50 by 40.
            panel.ResizeObjet(30, 25, 5);
            Assert.Equal(new[] { 15, 50, 40 }, new[] { panel.SecondElementPosition, panel.Width, panel.Height });
        }

        [Fact]
        public void AButtonCaptionMustBeShortAndShowable()
        {
            // The limit comes from FooterViewModel.ButtonTextMaxLength; the 13-character text is
            // rejected, and so is empty text.
            var caption = new ButtonTextProperty("R2Text", FooterViewModel.ButtonTextMaxLength);

            caption.Value = "Back";
            Assert.True(caption.IsTextValid);
            caption.Value = "Much too long";
            Assert.False(caption.IsTextValid);
            caption.Value = string.Empty;
            Assert.False(caption.IsTextValid);
        }
    }
}
