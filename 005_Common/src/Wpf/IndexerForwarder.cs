using System;


namespace Common.Wpf
{
    /// <summary>
    /// Turns a read delegate and a write delegate into an indexer, so a binding such as X[key] can
    /// read and write through them. It stores no values of its own.
    /// </summary>
    public class IndexerForwarder<TKey, TValue>
    {
        private readonly Func<TKey, TValue> _readAction;
        private readonly Action<TKey, TValue> _writeAction;

        public IndexerForwarder(Func<TKey, TValue> readAction, Action<TKey, TValue> writeAction)
        {
            _readAction = readAction;
            _writeAction = writeAction;
        }

        public TValue this[TKey key]
        {
            get { return _readAction(key); }
            set { _writeAction(key, value); }
        }
    }
}
