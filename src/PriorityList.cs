/*
 * Keeps values in a linked list ordered by the supplied comparer, so Dequeue always takes the
 * front, lowest-ranked value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PriorityList<Value> where Value : class {
    LinkedList<Value> storage;
    IComparer<Value> comparer;

    public PriorityList(IComparer<Value> comparer) {
        this.storage = new LinkedList<Value>();
        this.comparer = comparer;
    }

    public bool IsEmpty {
        get {
            return this.storage.Count == 0;
        }
    }

	public void Add(Value value) {
		LinkedListNode<Value> current = this.storage.First;
		
		if (current == null) {
	        this.storage.AddFirst(value);
		}
		else {
			// Walks past entries the comparer ranks below the new value and inserts ahead of the
			// first one that is not, so a new value goes before entries it ties with; adding 3 to
			// 1, 3, 5 gives 1, the new 3, the old 3, 5.
			while (current != null && comparer.Compare(current.Value, value) < 0) {
				current = current.Next;
			}
			
			if (current != null) {
				this.storage.AddBefore(current, value);		
			}
			else {
				this.storage.AddLast(value);
			}
		}
    }

    public Value Dequeue() {
        if (this.IsEmpty) {
            throw new Exception("The Priority Queue is empty.");
        }

        Value value = this.storage.First.Value;
        this.storage.RemoveFirst();
        return value;
    }

    public Value Find(Value match) {
        LinkedListNode<Value> found = this.storage.Find(match);

        return found != null ? found.Value : null;
    }
	
	public void Remove (Value value) {
		this.storage.Remove(value);
	}
}
