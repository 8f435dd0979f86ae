/*
 * Four delegate lists, for zero to three arguments, each kept as a linked list for call order plus
 * a dictionary from delegate to node. Add appends only delegates not already present by delegate
 * equality, so the same method on the same target registers once. Remove finds the node through
 * the dictionary without scanning. Call invokes the handlers first to last with the given
 * arguments.
 */
using System.Collections.Generic;

namespace TMPro {
	/// <summary>
	/// A faster version of UnityEvent which is basically a set of delegates.
	/// </summary>
	public class FastAction
	{
		/// <summary>
		/// Both collections must hold the same delegates, so Add and Remove update them together.
		/// </summary>
		LinkedList<System.Action> delegates = new LinkedList<System.Action>();
		Dictionary<System.Action, LinkedListNode<System.Action>> lookup = new Dictionary<System.Action, LinkedListNode<System.Action>>();

		public void Add(System.Action rhs) {
			// A duplicate add is ignored, so one Remove fully unregisters the delegate.
			if (lookup.ContainsKey(rhs))
				return;

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(System.Action rhs) {
			LinkedListNode<System.Action> node;

			// Removing a delegate that was never added does nothing.
			if (lookup.TryGetValue(rhs, out node)) {
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call() {	
			// Next is read after each handler returns, so a handler appended with Add during Call
			// is reached in the same pass.
			for (var current = delegates.First; current != null; current = current.Next)
				current.Value();
		}
	}

	/// <summary>
	/// A faster version of UnityEvent which is basically a set of delegates.
	/// </summary>
	public class FastAction<A>
	{
		LinkedList<System.Action<A>> delegates = new LinkedList<System.Action<A>>();
		/// <summary>
		/// Same layout as the parameterless list; only the delegate type and Call's argument
		/// differ.
		/// </summary>
		Dictionary<System.Action<A>, LinkedListNode<System.Action<A>>> lookup = new Dictionary<System.Action<A>, LinkedListNode<System.Action<A>>>();

		public void Add(System.Action<A> rhs) {
			if (lookup.ContainsKey(rhs))
				return;

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(System.Action<A> rhs) {
			LinkedListNode<System.Action<A>> node;

			if (lookup.TryGetValue(rhs, out node)) {
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a) {	
			// Every handler gets the same argument value.
			for (var current = delegates.First; current != null; current = current.Next)
				current.Value(a);
		}
	}

	/// <summary>
	/// A faster version of UnityEvent which is basically a set of delegates.
	/// </summary>
	public class FastAction<A, B>
	{
		LinkedList<System.Action<A, B>> delegates = new LinkedList<System.Action<A, B>>();
		Dictionary<System.Action<A, B>, LinkedListNode<System.Action<A, B>>> lookup = new Dictionary<System.Action<A, B>, LinkedListNode<System.Action<A, B>>>();

		public void Add(System.Action<A, B> rhs) {
			if (lookup.ContainsKey(rhs))
				return;

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(System.Action<A, B> rhs) {
			LinkedListNode<System.Action<A, B>> node;

			if (lookup.TryGetValue(rhs, out node)) {
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a, B b) {	
			// Handlers run in the order they were first added.
			for (var current = delegates.First; current != null; current = current.Next)
				current.Value(a, b);
		}
	}


	/// <summary>
	/// A faster version of UnityEvent which is basically a set of delegates.
	/// </summary>
	public class FastAction<A, B, C>
	{
		LinkedList<System.Action<A, B, C>> delegates = new LinkedList<System.Action<A, B, C>>();
		Dictionary<System.Action<A, B, C>, LinkedListNode<System.Action<A, B, C>>> lookup = new Dictionary<System.Action<A, B, C>, LinkedListNode<System.Action<A, B, C>>>();

		public void Add(System.Action<A, B, C> rhs) {
			if (lookup.ContainsKey(rhs))
				return;

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(System.Action<A, B, C> rhs) {
			LinkedListNode<System.Action<A, B, C>> node;

			if (lookup.TryGetValue(rhs, out node)) {
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a, B b, C c) {	
			// As in the other lists, Call does nothing when the list is empty.
			for (var current = delegates.First; current != null; current = current.Next)
				current.Value(a, b, c);
		}
	}
}
