using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Image implementation that can act as the Mask for its sibling objects
public class ImageCutoutMask : Image
{
    private Material cutoutBase;
    private Material cutoutMaterial;

    public override Material materialForRendering
    {
        get
        {
            // A copy is made so the base material is not changed, and it is made again only when
            // the base material changes, not on every read. Its stencil test is set to NotEqual, so
            // siblings draw only outside this image's masked area, which cuts the image out of
            // them.
            if (cutoutBase != base.materialForRendering)
            {
                cutoutBase = base.materialForRendering;
                cutoutMaterial = new Material(cutoutBase);
                cutoutMaterial.SetInt("_StencilComp", (int)CompareFunction.NotEqual);
            }
            return cutoutMaterial;
        }
    }
}
