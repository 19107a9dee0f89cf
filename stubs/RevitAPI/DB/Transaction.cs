// Stand-in for the Revit API (Transaction, TransactionStatus): keeps its status; on commit it hands
// the failures posted during it to its failures preprocessor, as Revit does. Nothing is undone on
// a roll-back.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus
    {
        Uninitialized = 0,
        Started = 1,
        RolledBack = 2,
        Committed = 3
    }

    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private readonly string _name;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private FailureHandlingOptions _failureHandlingOptions = new FailureHandlingOptions();

        public Transaction(Document document, string name)
        {
            _document = document;
            _name = name;
        }

        public TransactionStatus GetStatus() => _status;
        public FailureHandlingOptions GetFailureHandlingOptions() => _failureHandlingOptions;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _failureHandlingOptions = options;

        public TransactionStatus Start()
        {
            if (_document.IsModifiable)
            {
                throw new System.InvalidOperationException("A transaction is already open in the document.");
            }
            _document.OpenTransaction = this;
            return _status = TransactionStatus.Started;
        }

        /// <summary>
        /// The preprocessor runs again after each pass that resolved failures and asked to
        /// proceed. Errors left at the end roll the transaction back; warnings left stay in the
        /// document.
        /// </summary>
        public TransactionStatus Commit()
        {
            IFailuresPreprocessor preprocessor = _failureHandlingOptions.GetFailuresPreprocessor();
            var result = FailureProcessingResult.Continue;
            int count;
            do
            {
                count = _document.PostedFailures.Count;
                if (count == 0 || preprocessor == null)
                {
                    break;
                }
                result = preprocessor.PreprocessFailures(new FailuresAccessor(_document, _name));
            }
            while (result == FailureProcessingResult.ProceedWithCommit && _document.PostedFailures.Count < count);

            if (_document.PostedFailures.Any(f => FailureDefinition.Find(f.GetFailureDefinitionId()).GetSeverity() != FailureSeverity.Warning))
            {
                return RollBack();
            }
            _document.KeepWarnings();
            return End(TransactionStatus.Committed);
        }

        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
            _document.PostedFailures.Clear();
            _document.OpenTransaction = null;
            return _status = status;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started)
            {
                RollBack();
            }
        }
    }
}
