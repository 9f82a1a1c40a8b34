/*
 * UI mesh effect that tints a Graphic's vertices with a vertical gradient from bottomColor at its
 * lowest point to topColor at its highest.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient1 : BaseMeshEffect
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;
	
	public override void ModifyMesh(VertexHelper helper)
	    {
        if (!IsActive() || helper.currentVertCount == 0)
            return;

  
        List<UIVertex> vertices = new List<UIVertex>();
        // The triangle stream is used only to find the lowest and highest y; colours are then
        // written back through the indexed vertices.
        helper.GetUIVertexStream(vertices);
  
        float bottomY = vertices[0].position.y;
        float topY = vertices[0].position.y;
  
        for (int i = 1; i < vertices.Count; i ++)
            {
	            float y = vertices [i].position.y;
	            if (y > topY)
	            {
	                topY = y;
	            }
	            else if (y < bottomY)
	            {
		            bottomY = y;
	            }
            }
  
        float uiElementHeight = topY - bottomY;
  
        UIVertex vertex = new UIVertex();
        for (int i=0; i<helper.currentVertCount; i++)
            {
                helper.PopulateUIVertex(ref vertex, i);
                // Each vertex gets its height fraction: with bottom 0 and top 100, a vertex at y
                // 25 is a quarter of the way from bottomColor to topColor.
                vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
                helper.SetUIVertex(vertex,i);
            }

	}
}
