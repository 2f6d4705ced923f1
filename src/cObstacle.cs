/*
 * Marks an obstacle object with its type, grouped by the move needed (jump, slide or pass) and by
 * environment.
 */
using UnityEngine;

public class cObstacle : MonoBehaviour
{
    public enum eObstacleType
    {
        /// <summary>
        /// Zero is the unassigned default that m_Type starts with.
        /// </summary>
        NOT_SET = 0,

        // Jungle
        JUMP_JUNGLE_BARREL,
        JUMP_JUNGLE_WOODEN_BARRIER,
        JUMP_BASE_LASER,
        JUMP_BASE_DANGER_BARRIER,

        //Town
        JUMP_TOWN_ROADBLOCK,
        JUMP_TOWN_METAL_BARRIER,

        //Snow
        JUMP_SNOW_FENCE,
        JUMP_SNOW_DANGER_BARRIER,

        // Slide variations
        // Jungle
        SLIDE_JUNGLE_TREE,
        SLIDE_JUNGLE_WOODEN_BARRIER,
        SLIDE_BASE_DOOR,
        SLIDE_BASE_DANGER_BARRIER,

        //Town
        SLIDE_TOWN_TRUCK,
        SLIDE_TOWN_METAL_BARRIER,

        //Snow
        SLIDE_SNOW_CABLECAR,
        SLIDE_SNOW_DANGER_BARRIER,

        PASS_LAVA,
        PASS_BOULDERS
    }

    public eObstacleType m_Type = eObstacleType.NOT_SET;
}
