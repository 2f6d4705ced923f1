/*
 * Recolours a UI graphic's vertices as a vertical gradient. One pass finds the lowest and highest
 * vertex y, and a second pass sets each vertex colour between bottomColor and topColor by its
 * relative height.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gradient. Click "Add Component/UI/Effects/Gradient" to attach Gradient to the selected Text(Text, Text_ or TextMeshPro) object.
/// </summary>
[AddComponentMenu("UI/Effects/Gradient")]
public class cGradient : BaseVertexEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    /// <summary>
    /// Modifies the vertices of the Graphic.
    /// </summary>
    /// <param name="vertexList"></param>
    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }

        var count = vertexList.Count;

        if (count == 0)
        {
            return;
        }

        var bottomY = vertexList[0].position.y;
        var topY = vertexList[0].position.y;

        // Because both bounds start at the first vertex, else-if is enough: one y cannot be both
        // above the top and below the bottom.
        for (var i = 1; i < count; i++)
        {
            var y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        var uiElementHeight = topY - bottomY;

        for (var i = 0; i < count; i++)
        {
            var uiVertex = vertexList[i];
            // With bottomY 0 and topY 20, a vertex at y 5 gets t = 0.25, a quarter of the way from
            // the bottom colour to the top colour.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}
