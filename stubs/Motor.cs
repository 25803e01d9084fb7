// Stand-in for the vehicle physics package's Motor component: only the members the game calls. No
// engine is simulated; power keeps the value the game sets.
using UnityEngine;

namespace RVP
{
    public class Motor : MonoBehaviour
    {
        public static Motor _instance;
        public float power = 3f;

        void Awake()
        {
            _instance = this;
        }
    }
}
