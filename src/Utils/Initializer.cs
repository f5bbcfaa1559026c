/*
 * Collects the IInitializer components on the listed objects and checks them after every frame.
 * Once all report Done, it raises InitializedEvent through the dispatcher passed to
 * RegisterEventDispatcher.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Utils {

	public class InitializedEvent : IEvent { }

	public class Initializer : MonoBehaviour, ICommunicant {

		[SerializeField]
		private GameObject[] initializerObjects;
		private List<IInitializer> initializers;
		private IEventDispatcher eventDispatcher;

		public void RegisterEventDispatcher(IEventDispatcher eventDispatcher) 
		{
			this.eventDispatcher = eventDispatcher;
		}

		protected void Awake() {

			initializers = new List<IInitializer> ();

			foreach (GameObject o in initializerObjects) {
				IInitializer i = o.GetComponent(typeof(IInitializer)) as IInitializer;
				initializers.Add(i);
			}
		}

		protected void LateUpdate() {

			bool done = true;
			foreach (IInitializer i in initializers) {
				if (!i.Done) {
					done = false;
					break;
				}
			}

			// The event is raised once, after which the component disables itself; with an empty
			// list it fires from the first LateUpdate. The dispatcher must be registered before
			// that.
			if (done) {
				eventDispatcher.Invoke(new InitializedEvent());	
				enabled = false;
			}
		}
	}
}
