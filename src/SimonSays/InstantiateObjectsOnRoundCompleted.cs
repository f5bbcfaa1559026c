/*
 * Counts completed rounds since the last game start. On each RoundCompletedEvent, it spawns copies
 * of the prefabs listed for that round number, at each prefab's own stored position and rotation.
 * A round with no entry spawns nothing, unless extendOnMax is set; then the last table entry's
 * objects are spawned instead.
 */
using UnityEngine;

namespace SimonSays
{
	public class InstantiateObjectsOnRoundCompleted : MonoBehaviour
	{
		[System.Serializable]
		private struct Data
		{
			public int round;
			public GameObject[] gameObjects;
		}

		[SerializeField]
		Data[] objects;

		[SerializeField]
		bool extendOnMax;

		int round;

		private void OnEnable()
		{
			Utils.GlobalEvents.AddListener<RoundCompletedEvent>(OnRoundCompletedEvent);
			Utils.GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
		}

		private void OnDisable()
		{
			Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(OnRoundCompletedEvent);
			Utils.GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
		}

		private void OnStartGameEvent(StartGameEvent evt)
		{
			round = 0;
		}

		private void OnRoundCompletedEvent(RoundCompletedEvent evt)
		{
			// The count is incremented before matching, so the first completed round matches
			// entries with round 1.
			round++;
			foreach(Data data in objects)
			{
				if(data.round == round)
				{
					foreach(var obj in data.gameObjects)
					{
						Instantiate(obj, obj.transform.position, obj.transform.rotation);
					}
					// Only the first matching entry is used, and returning here skips the
					// extendOnMax fallback.
					return;
				}
				
			}
			if(extendOnMax)
			{
				Data data = objects[objects.Length - 1];
				
				foreach(var obj in data.gameObjects)
				{
					Instantiate(obj, obj.transform.position, obj.transform.rotation);
				}
			}
			return;
		}
	}
}
