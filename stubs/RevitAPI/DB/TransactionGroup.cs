// Stand-in for the Revit API (TransactionGroup): groups the transactions made while it is open
// into one undo step; it keeps its name and status. Nothing is undone on a roll-back.
using System;

namespace Autodesk.Revit.DB
{
    public class TransactionGroup : IDisposable
    {
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private string _name;

        public TransactionGroup(Document document) : this(document, "") { }

        public TransactionGroup(Document document, string name)
        {
            _name = name;
        }

        public string GetName() => _name;
        public void SetName(string name) => _name = name;
        public TransactionStatus GetStatus() => _status;

        public TransactionStatus Start() => _status = TransactionStatus.Started;
        public TransactionStatus Commit() => _status = TransactionStatus.Committed;
        public TransactionStatus Assimilate() => _status = TransactionStatus.Committed;
        public TransactionStatus RollBack() => _status = TransactionStatus.RolledBack;

        public void Dispose()
        {
            if (_status == TransactionStatus.Started)
            {
                RollBack();
            }
        }
    }
}
