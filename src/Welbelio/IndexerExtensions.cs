/*
 * Wraps an IIndexable<T> or an IList<T> behind a plain integer indexer. The two IIndexable
 * wrappers only forward reads: their setters write a debug line and drop the value. The IList
 * wrapper forwards both reads and writes to the list it was given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Welbelio
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Indexer<T>
	{
		public readonly IIndexable<T> IndexableClass;
		public T this[Int32 i]
		{
			get
			{
				return IndexableClass[i];
			}
			set
			{
				Debug.WriteLine( "CANNOT SET" );
			}
		}
		public Indexer( IIndexable<T> IndexableClass )
		{
			this.IndexableClass = IndexableClass;
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class IndexerReanOnly<T>
	{
		public readonly IIndexable<T> IndexableClass;
		public T this[Int32 i]
		{
			get
			{
				return IndexableClass[i];
			}
			set
			{
				Debug.WriteLine( "CANNOT SET" );
			}
		}

		public IndexerReanOnly( IIndexable<T> IndexableClass )
		{
			this.IndexableClass = IndexableClass;
		}
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class IndexerList<T>
	{
		public readonly IList<T> IndexableClass;
		public T this[Int32 i]
		{
			get
			{
				return IndexableClass[i];
			}
			set
			{
				// Range checks and any exception for a bad index come from the wrapped list.
				IndexableClass[i] = value;
			}
		}

		public IndexerList( IList<T> IndexableClass )
		{
			this.IndexableClass = IndexableClass;
		}
	}
}
