using ZwSoft.ZwCAD.ApplicationServices;

namespace CadApiHelper.Document
{
    /// <summary>
    /// Locks the active document for the lifetime of a using block. Nested instances share one lock
    /// through a static counter.
    /// </summary>
    public class ChLockUnlockDocument : System.IDisposable
    {
        private ZwSoft.ZwCAD.ApplicationServices.Document doc;
        private DocumentLock docLock;
        /// <summary>
        /// The count is static and shared across all instances. Only the first lock and the last
        /// unlock touch the document.
        /// </summary>
        private static int qtLocks;
        public ChLockUnlockDocument()
        {
            LockDocument();
        }

        public void Dispose() => UnlockDocument();

        private void LockDocument()
        {
            // Only the outermost instance takes a lock. Inner instances just raise the count, so
            // their doc and docLock stay null.
            if (qtLocks == 0)
            {
                doc = Application.DocumentManager.MdiActiveDocument;
                docLock = doc.LockDocument();
            }
            qtLocks++;
        }

        private void UnlockDocument()
        {
            // The count stops at 0, as after a forced unlock; only the instance that took the lock
            // can release it, because the others have a null docLock.
            qtLocks = System.Math.Max(qtLocks - 1, 0);
            if (qtLocks == 0 && docLock != null)
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Método para desbloqueio forçado do documento após exceção.
        /// </summary>
        public static void UnLockDocument(ZwSoft.ZwCAD.ApplicationServices.Document doc)
        {
            // A fresh lock is taken and disposed at once, and then the count is reset to 0 so the
            // next instance locks again.
            doc.LockDocument().Dispose();
            qtLocks = 0;
        }
    }
}
