/*
 * Hands out elements in shuffled order without repeats until each has been returned once, then
 * starts a new round. When there are at least two elements, the new round's first element differs
 * from the previous round's last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils {
	
	public class SequentialRandom<T> where T : class {

		private List<T> currentOrder;
		private List<T> elements;

		public SequentialRandom(IEnumerable<T> elements) {
			this.currentOrder = new List<T>();
			this.elements = new List<T>(elements);

			if (this.elements.Count <= 0) {
				Debug.LogError ("[SequentialRandom] No elements received.");
			}
		}

		public void Reset() {
			this.currentOrder.Clear();
		}

		public T GetNext() {

			T element;
			// Example with A, B, C: three calls might give B, A, C; the fourth picks anything but
			// C, say A, and the round list restarts as A.
			if (this.currentOrder.Count >= this.elements.Count) {

				if (this.elements.Count > 1) {
					do {
						element = elements[UnityEngine.Random.Range(0, this.elements.Count)];
					}
					while (this.currentOrder[this.currentOrder.Count - 1] == element);
				}
				else if (this.elements.Count > 0) {
					element = elements[UnityEngine.Random.Range(0, this.elements.Count)];
				}
				else {
					// Reached only with no elements, since an empty order list already counts as a
					// finished round.
					throw new System.InvalidOperationException("[SequentialRandom] No elements received.");
				}

				this.currentOrder.Clear();
				this.currentOrder.Add(element);
			}
			else {
				while (true) {
					
					// Retries until it draws an unused element, so the last pick of a round may
					// take several draws.
					element = elements[UnityEngine.Random.Range(0, this.elements.Count)];
					if (!this.currentOrder.Contains(element)) {
						this.currentOrder.Add(element);
						break;
					}
				}
			}

			return element;
		}
	}
}
