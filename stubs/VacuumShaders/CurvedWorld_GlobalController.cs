// Stands in for VacuumShaders' Curved World global controller: it keeps the bend and fog values the game sets; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_GlobalController : MonoBehaviour
    {
        /// <summary>The controller in the scene (set when it wakes).</summary>
        public static CurvedWorld_GlobalController get;

        public float _V_CW_X_Bend_Size_GLOBAL;
        public float _V_CW_Y_Bend_Size_GLOBAL;
        public Color _V_CW_Fog_Color_GLOBAL = Color.white;
        public float _V_CW_Fog_Start_GLOBAL;
        public float _V_CW_Fog_End_GLOBAL;
        public float _V_CW_Fog_Density_GLOBAL;

        void Awake()
        {
            if (get == null) get = this;
        }

        void OnDestroy()
        {
            if (get == this) get = null;
        }
    }
}
