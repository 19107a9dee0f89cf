using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;

namespace DallaZo.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// Opens the element browser on the elements of categories, modal or modeless. A tool sets what
    /// is listed (FilterElementFunction), what is shown with each element
    /// (CollectAdditionalInfoForElement) and how cells look (CellFormatting) before it opens.
    /// </summary>
    public class Runner
    {
        private static readonly Queue<Action<UIApplication>> Tasks = new Queue<Action<UIApplication>>();
        private static ExternalEvent _tasksEvent;
        private readonly string _formTitle;

        public UIApplication uiApp;
        public MODIFY2_TEST modifyFormBimTreeModless;
        public bool enableMultipleCategories;
        public bool IncludeSharedParametersCreationMenuItem;
        public Func<Element, bool> FilterElementFunction;
        public Action<ElementInfoCS> CollectAdditionalInfoForElement;

        /// <summary>
        /// Runs on the modal window before it is shown.
        /// </summary>
        public Action<MODIFY2_TEST> BeforeShowModal;

        public event DataGridViewCellFormattingEventHandler CellFormatting;

        public Runner(UIApplication uiApp, string formTitle)
        {
            this.uiApp = uiApp;
            _formTitle = formTitle;
        }

        /// <summary>
        /// Shows the browser until the user closes it. What was changed in it stays: Succeeded.
        /// </summary>
        public Result ModifyElementsModal(ElementInfoControlerModify2 elementInfoController, string searchText, HashSet<int> categoryIds, bool includeElementTypes)
        {
            CreateForm(elementInfoController, searchText, categoryIds, includeElementTypes);
            modifyFormBimTreeModless.elementBrowser.TryToUseTransactionForChangeValue = true;
            BeforeShowModal?.Invoke(modifyFormBimTreeModless);
            modifyFormBimTreeModless.ShowDialog();
            return Result.Succeeded;
        }

        /// <summary>
        /// Shows the browser beside the model; its changes run through EnqueueTask.
        /// </summary>
        public Result ModifyElementsModless(ElementInfoControlerModify2 elementInfoController, string searchText, HashSet<int> categoryIds, bool includeElementTypes)
        {
            if (_tasksEvent == null)
            {
                _tasksEvent = ExternalEvent.Create(new TaskHandler());
            }
            CreateForm(elementInfoController, searchText, categoryIds, includeElementTypes);
            modifyFormBimTreeModless.Show();
            return Result.Succeeded;
        }

        /// <summary>
        /// Queues work for Revit's API context, which a modeless window does not have: it runs once
        /// Revit is idle.
        /// </summary>
        public static void EnqueueTask(Action<UIApplication> task)
        {
            Tasks.Enqueue(task);
            _tasksEvent?.Raise();
        }

        /// <summary>
        /// The elements are read when the window loads, after the tool has set the window up.
        /// </summary>
        private void CreateForm(ElementInfoControlerModify2 elementInfoController, string searchText, HashSet<int> categoryIds, bool includeElementTypes)
        {
            modifyFormBimTreeModless = new MODIFY2_TEST(_formTitle);
            ElementBrowserModify2 browser = modifyFormBimTreeModless.elementBrowser;
            browser.bidBrowser.dataGridView.CellFormatting += (s, e) => CellFormatting?.Invoke(s, e);
            modifyFormBimTreeModless.Load += (s, e) => browser.ShowElements(elementInfoController,
                () => elementInfoController.GetElementInfos(uiApp.ActiveUIDocument.Document, categoryIds, searchText, includeElementTypes, FilterElementFunction, CollectAdditionalInfoForElement),
                CollectAdditionalInfoForElement);
        }

        private class TaskHandler : IExternalEventHandler
        {
            public void Execute(UIApplication app)
            {
                while (Tasks.Count > 0)
                {
                    Tasks.Dequeue()(app);
                }
            }

            public string GetName()
            {
                return nameof(Runner);
            }
        }
    }
}
