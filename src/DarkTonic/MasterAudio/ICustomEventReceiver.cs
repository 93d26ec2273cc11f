/*
 * Defines how an object receives named custom events with an origin point, registers or
 * unregisters itself, and lists its event groups.
 */
using UnityEngine;
using System.Collections.Generic;
namespace DarkTonic.MasterAudio {
    public interface ICustomEventReceiver {

        void CheckForIllegalCustomEvents();

        void ReceiveEvent(string customEventName, Vector3 originPoint);

        bool SubscribesToEvent(string customEventName);

        void RegisterReceiver();

        void UnregisterReceiver();

        IList<AudioEventGroup> GetAllEvents();
    }
}
