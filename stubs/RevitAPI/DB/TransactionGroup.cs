// Stand-in for the Revit API (TransactionGroup): groups the transactions made while it is open
// into one undo step of Revit's undo list. There is no undo list here: the group keeps its status
// only, and nothing is undone on a roll-back.
using System;

namespace Autodesk.Revit.DB
{
    public class TransactionGroup : IDisposable
    {
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public TransactionGroup(Document document)
        {
        }

        public TransactionGroup(Document document, string name)
        {
        }

        /// <summary>
        /// The undo step's name in Revit's undo list.
        /// </summary>
        public void SetName(string name)
        {
        }

        public TransactionStatus Start() => _status = TransactionStatus.Started;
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
