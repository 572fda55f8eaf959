// Stand-in for HedgehogTeam's EasyTouch: the touch-input object, found or created on first use.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        static EasyTouch current;
        public static EasyTouch instance
        {
            get
            {
                if (!current) current = FindObjectOfType<EasyTouch>();
                if (!current) current = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                return current;
            }
        }
    }
}
