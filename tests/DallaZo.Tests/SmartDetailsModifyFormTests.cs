using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.View.SmartDetailsErrorLogItem;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace DallaZo.Tests
{
    public class SmartDetailsReportTests
    {
        [Fact]
        public void TheReportShowsOnlyWithItemsAndKeepsTheAnswerUntilResetByTheCaller()
        {
            SmartDetailsErrorLoger.LogItems = new List<SmartDetailsErrorLogItem>();
            SmartDetailsReport.DResult = DialogResult.OK;

            Assert.Empty(Dialogs.Close(SmartDetailsErrorLoger.ShowReportIfHasAnyItems));
            Assert.Equal(DialogResult.OK, SmartDetailsReport.DResult);

            SmartDetailsErrorLoger.LogItems.Add(new SmartDetailsErrorLogItem { HostId = new ElementId(7), Message = "No face found" });
            Assert.Single(Dialogs.Close(SmartDetailsErrorLoger.ShowReportIfHasAnyItems));
            Assert.Equal(DialogResult.Cancel, SmartDetailsReport.DResult);
        }
    }
}
