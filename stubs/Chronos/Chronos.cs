// Replacement for Chronos: GlobalClock has a key and a localTimeScale; a Timeline follows the
// clock named by its key, and its deltaTime is Time.deltaTime times that clock's scale.
using System.Linq;
using UnityEngine;

namespace Chronos
{
    public class GlobalClock : MonoBehaviour
    {
        public string key;
        public float localTimeScale = 1;
        public float timeScale => localTimeScale;
    }

    public class Timeline : MonoBehaviour
    {
        public string globalClockKey;
        GlobalClock found;
        // Found once, as the scene's clocks don't change; found again after a scene load.
        public GlobalClock clock => found ? found : (found = FindObjectsOfType<GlobalClock>().FirstOrDefault(c => c.key == globalClockKey));
        public float timeScale => clock != null ? clock.localTimeScale : 1;
        public float deltaTime => Time.deltaTime * timeScale;

        // As in Chronos, the timeline drives the speed of its object's Animator.
        void Update()
        {
            Animator a = GetComponent<Animator>();
            if (a != null)
                a.speed = timeScale;
        }
    }
}
