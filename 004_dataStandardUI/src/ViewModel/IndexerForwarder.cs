/*
 * Turns a pair of delegates into an indexer: reading item[key] calls the read function, and
 * assigning item[key] calls the write action with the key and value.
 */
using System;

namespace dataStandard.UI.ViewModel
{
	public class IndexerForwarder<TKey,TValue>
	{
		private readonly Func<TKey, TValue> _readAction;
		private readonly Action<TKey, TValue> _writeAction;

		public IndexerForwarder(
			Func<TKey, TValue> readAction,
			Action<TKey, TValue> writeAction
		)
		{
			_readAction = readAction;
			_writeAction = writeAction;
		}

		public TValue this[TKey key]
		{
			get => _readAction(key);
			set => _writeAction(key, value);
		}
	}
}
