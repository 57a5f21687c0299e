/*
 * Follows a chain in which each operation supplies the next one. Every operation that has started
 * is pushed on a stack, so rollbacks run in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace dataStandard.InvAddIn.InventorButtons.Operations
{
    /// <summary>
    /// Runs a chain of operations. When one cannot proceed, it and every operation before it are
    /// rolled back, the latest first.
    /// </summary>
    public class OperationsRunner
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Run(OperationBase operation)
        {
            var done = new Stack<OperationBase>();
            while (operation != null)
            {
                // Pushed before CanProceed, so the operation that fails is rolled back too. If C
                // fails in the chain A, B, C, the rollback order is C, B, A.
                done.Push(operation);
                if (!operation.CanProceed())
                {
                    RollbackAll(done);
                    return;
                }
                // A chain that succeeds to its end needs no further work. A null first operation
                // does nothing.
                operation = operation.HasNextOperation() ? operation.GetNextOperation() : null;
            }
        }

        private static void RollbackAll(Stack<OperationBase> done)
        {
            while (done.Count > 0)
            {
                var operation = done.Pop();
                try
                {
                    // A rollback that throws is logged, and the remaining ones still run.
                    operation.Rollback();
                }
                catch (Exception e)
                {
                    log.Error($"Error occured during Rollback-> {operation.GetType().Name}", e);
                }
            }
        }
    }
}
