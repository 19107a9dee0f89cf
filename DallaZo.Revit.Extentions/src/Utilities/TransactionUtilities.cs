using System;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// Starting and committing transactions.
    /// </summary>
    public static class TransactionUtilities
    {
        /// <summary>
        /// Starts a transaction of the name, its failure handling set up first by the action.
        /// </summary>
        public static Transaction Start(Document doc, string name, Action<Transaction> initFailureHandlingOptions)
        {
            var transaction = new Transaction(doc, name);
            initFailureHandlingOptions?.Invoke(transaction);
            transaction.Start();
            return transaction;
        }

        public static TransactionStatus Commit(Transaction transaction)
        {
            return transaction.Commit();
        }
    }
}
