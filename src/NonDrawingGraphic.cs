/*
 * A UI Graphic that draws nothing: empty mesh, dirty notifications ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic
{

    public override void SetMaterialDirty()
    {
    }
    public override void SetVerticesDirty()
    {
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
