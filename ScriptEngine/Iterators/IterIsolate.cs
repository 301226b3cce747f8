/*
 * Wraps an IEnumerable so it can be walked by several enumerators at once, even nested over the
 * same wrapper. Each GetEnumerator call reads a fresh enumerator of the wrapped object to the end
 * into a list and disposes it if it is disposable. It then returns an enumerator that only moves
 * an index over that list.
 */
using System;
using System.Collections;

namespace Iterators
{
	/// <summary>
	/// IterIsolate modifies the behaviour of Enumerable objects that can only be enumerated once
    /// (and since they have no Reset method, can't be reset for further enumeration). It is used
    /// as a wrapper around such an object.
    /// 
    /// When it is reset, a clone of the contained enumerator is made and substituted for it. So if
    /// you go like so:
    /// 
	///     ienum = new IterIsolate( ienum );
	///     
	///     foreach( object o in ienum ) {
	///         foreach( object o2 in ienum ) { do something... }
    ///         }
    ///         
    /// things should now work well - the inner foreach loop will reset ienum, which will then call
    /// GetEnumerator on the encapsulated enumerable, and return a new enumerator which the foreach
    /// can iterate over. The outer loop will then carry on without a problem, because it has its
    /// own encapsulated enumerator.
    /// 
	/// </summary>
	public class IterIsolate : IEnumerable {
		
		protected IEnumerable enumerable;

		public IterIsolate( IEnumerable enumerable ) {
			this.enumerable = enumerable;
		}
		
		public IEnumerator GetEnumerator() {
			return new IterIsolateEnumerator( enumerable.GetEnumerator() );
		}
		
		internal class IterIsolateEnumerator : IEnumerator {
			
			protected ArrayList items;
			protected int currentItem;
			
			/// <summary>
			/// If given another IterIsolateEnumerator, as when the wrapped object is itself an
			/// IterIsolate, its cached list is shared rather than read again.
			/// </summary>
			internal IterIsolateEnumerator( IEnumerator enumerator ) {
				IterIsolateEnumerator isolated = enumerator as IterIsolateEnumerator;
				if( isolated != null ) {
					items = isolated.items;
				} else {
					// we need to cache this
					items = new ArrayList();
					while( enumerator.MoveNext() ) {
						items.Add( enumerator.Current );
					}
					// and dispose the encapsulated enumerator if it is disposable
					if( enumerator is IDisposable ) { ((IDisposable)enumerator).Dispose(); }
				}
				// -1 puts the position before the first item, so the first MoveNext moves to index
				// 0. With an empty list that first MoveNext returns false at once, because 0
				// equals Count.
				currentItem = -1;
			}
			
			public void Reset() {
				currentItem = -1;
			}
			
			public bool MoveNext() {
				currentItem++;
				if( currentItem == items.Count ) return false;
				return true;
			}
			
			public object Current { get { return items[ currentItem ]; } }
		}
	}
}
