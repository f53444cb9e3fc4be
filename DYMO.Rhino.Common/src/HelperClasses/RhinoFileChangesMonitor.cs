/*
 * Records, per printer file type and file name, the net effect of a series of put and delete
 * calls. HasChanges then reports whether anything differs from the state at the last Clear. Each
 * name folds into one pending operation: a put after a delete becomes Replace, a delete after a
 * fresh Add cancels it, and a delete after Replace becomes Remove. Per-type buckets are created on
 * first use and dropped when their last entry is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DYMO.Printer.Communication.Base;
using DYMO.Printer.Communication.Base.Enums;

namespace DYMO.Rhino.Common.HelperClasses
{
    internal class RhinoFileChangesMonitor
    {
        private enum OperationType
        {
            Add,
            Remove,
            Replace
        }

        /// <summary>
        /// The outer key is the file type, and the inner key is the file name under default,
        /// case-sensitive string equality. The value is the net pending operation for that file.
        /// </summary>
        private readonly IDictionary<EPrinterFileType, IDictionary<string, OperationType>> _changes;

        public RhinoFileChangesMonitor()
        {
            _changes = new Dictionary<EPrinterFileType, IDictionary<string, OperationType>>();
        }

        public void Clear()
        {
            _changes.Clear();
        }

        /// <summary>
        /// A first put of a name records Add. Repeated puts leave Add or Replace as they are.
        /// </summary>
        public void PutFile(EPrinterFileType eType, string filename)
        {
            IDictionary<string, OperationType> operationsByType;
            if (!_changes.TryGetValue(eType, out operationsByType))
            {
                operationsByType = new Dictionary<string, OperationType>();
                _changes.Add(eType, operationsByType);
            }

            OperationType curOper;
            if (operationsByType.TryGetValue(filename, out curOper))
            {
                switch (curOper)
                {
                    case OperationType.Add:
                    case OperationType.Replace:
                        //Nothing to do. "Add" covered our need and it won't affect Delete.
                        break;
                    // A delete then a put of the same name leaves the file present but replaced.
                    // For example, DeleteFile(t, "a") then PutFile(t, "a") stores Replace.
                    case OperationType.Remove:
                        operationsByType[filename] = OperationType.Replace;
                        break;
                    default:
                        // Unreachable for the three defined values; any other value cast to the
                        // enum throws.
                        throw new ArgumentOutOfRangeException();
                }

            }
            else
            {
                operationsByType.Add(filename, OperationType.Add);
            }
        }

        public void DeleteFile(EPrinterFileType eType, string filename)
        {
            IDictionary<string, OperationType> operationsByType;
            if (!_changes.TryGetValue(eType, out operationsByType))
            {
                operationsByType = new Dictionary<string, OperationType>();
                _changes.Add(eType, operationsByType);
            }

            OperationType curOper;
            if (operationsByType.TryGetValue(filename, out curOper))
            {
                switch (curOper)
                {
                    case OperationType.Remove:
                        //Nothing to do. "Remove" covered our need and it won't affect Put.
                        break;
                    // A put then a delete of a new file nets to nothing. For example, PutFile(t,
                    // "a") then DeleteFile(t, "a") leaves no entry. The emptied bucket is dropped
                    // too.
                    case OperationType.Add:
                        operationsByType.Remove(filename);
                        if (!operationsByType.Any())
                            _changes.Remove(eType);
                        break;
                    case OperationType.Replace:
                        // The file existed before the replace, so replacing and then deleting it
                        // nets to a removal.
                        operationsByType[filename] = OperationType.Remove;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                operationsByType.Add(filename, OperationType.Remove);
            }
        }

        public bool HasChanges
        {
            // Flattens every bucket, so the result is true exactly when at least one file has a
            // pending operation.
            get { return _changes.SelectMany(x => x.Value.Values).Any(); }
        }
    }
}
