// Stand-in for the Revit API (Transaction, TransactionStatus): keeps its status; only one
// transaction is open in a document at a time. Nothing is undone on a roll-back.
using System;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus
    {
        Uninitialized = 0,
        Started = 1,
        RolledBack = 2,
        Committed = 3,
        Pending = 4,
        Error = 5,
        Proceed = 6
    }

    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private readonly string _name;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name)
        {
            _document = document;
            _name = name;
        }

        public string GetName() => _name;
        public TransactionStatus GetStatus() => _status;

        public TransactionStatus Start()
        {
            if (_document.IsModifiable)
            {
                throw new Exceptions.InvalidOperationException("A transaction is already open in the document.");
            }
            _document.OpenTransaction = this;
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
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
