/*
 * Shared stack of Path objects linked through next. Push retries a compare-and-swap until head is
 * unchanged, and PopAll detaches the whole chain, newest first.
 */
using System.Threading;

namespace Pathfinding.Util {
	public class LockFreeStack {
		public Path head;
		
		public void Push (Path p) {
			while (true) {
#pragma warning disable 420
				p.next = head;
				var anteriorHead = Interlocked.CompareExchange(ref head, p, p.next);
#pragma warning restore 420
				if (anteriorHead == p.next) return;
			}
		}
		
		public Path PopAll () {
			return Interlocked.Exchange(ref head, null);
		}
	}
}
