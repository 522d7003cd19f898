using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Image implementation that can act as the Mask for its sibling objects
public class ImageCutoutMask : Image
{
    public override Material materialForRendering
    {
        get
        {
            // A new material is made on every read so the base material is not changed. Its
            // stencil test is set to NotEqual, so siblings draw only outside this image's masked
            // area, which cuts the image out of them.
            Material mtl = new Material(base.materialForRendering);
            mtl.SetInt("_StencilComp", (int)CompareFunction.NotEqual);
            return mtl;
        }
    }
}
