// Stand-in for Vuforia, the camera and its card tracker (a device): no camera is read. The host's
// ShowCard stands for a card held in front of the camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia {
	public interface ITrackableEventHandler {
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	/// <summary>
	/// The camera; it tracks only while enabled.
	/// </summary>
	public class VuforiaBehaviour : MonoBehaviour {
	}

	public class TrackableBehaviour : MonoBehaviour {
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		Status status = Status.NO_POSE;

		public enum Status {
			NO_POSE,
			DETECTED,
			TRACKED,
			EXTENDED_TRACKED
		}

		public string TrackableName { get; set; }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) {
			handlers.Add(handler);
		}

		internal void Report(Status newStatus) {
			Status previousStatus = status;
			status = newStatus;
			foreach (ITrackableEventHandler handler in handlers.ToArray()) {
				handler.OnTrackableStateChanged(previousStatus, newStatus);
			}
		}
	}

	public class VuforiaRuntime {
		bool initialized;
		TrackableBehaviour tracked;

		public static VuforiaRuntime Instance { get; } = new VuforiaRuntime();

		public void InitVuforia() {
			initialized = true;
		}

		/// <summary>
		/// The card of that name is seen: it reports TRACKED and the card seen before it NO_POSE.
		/// False, with nothing reported, while no enabled camera runs or no active card has the name.
		/// </summary>
		public bool ShowCard(string trackableName) {
			if (!initialized || !Object.FindObjectsOfType<VuforiaBehaviour>().Any(camera => camera.enabled)) {
				return false;
			}
			TrackableBehaviour card = Object.FindObjectsOfType<TrackableBehaviour>().FirstOrDefault(t => t.TrackableName == trackableName);
			if (card == null) {
				return false;
			}
			if (tracked && tracked != card) {
				tracked.Report(TrackableBehaviour.Status.NO_POSE);
			}
			tracked = card;
			card.Report(TrackableBehaviour.Status.TRACKED);
			return true;
		}
	}
}
