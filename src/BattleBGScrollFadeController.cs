/*
 * Cross-fades the battle background between two child quads. FadeToBG puts the new texture on the
 * second child and fades the first child out over it while both scroll in step. When the fade
 * ends, the first child takes the new texture at full alpha. SetMainBG sets the first child's
 * texture directly. Start must run before either method, since it looks up the renderers.
 */
using UnityEngine;

public class BattleBGScrollFadeController : MonoBehaviour
{
    public Vector2  scrollSpeed = new Vector2(-2, 0);
    [Header("Scrolling")]
    public bool     doScrolling = false;
    
    [Header("Fading")]
    public bool     doFading = false;
    public float    fadeSecs = 1f;
    
    private GameObject      bgMain;
    private GameObject      bgSecondary;
    private MeshRenderer    renderMain;
    private MeshRenderer    renderSecondary;

    /// <summary>
    /// Returns false and starts nothing when newBG is already the main texture.
    /// </summary>
    public bool FadeToBG(Texture newBG) {
        bool change = newBG != renderMain.material.mainTexture;
        if (change) {
            renderSecondary.material.SetTexture("_MainTex", newBG);
            doFading    = true;
            doScrolling = true;
        }
        return change;
    }
    
    public void SetMainBG(Texture newBG) {
        renderMain.material.SetTexture("_MainTex", newBG);
        Color c = renderMain.material.color;
        renderMain.material.color = new Color(c.r, c.g, c.b, 1);
    }
    
    void Start()
    {
        bgMain          = transform.GetChild(0).gameObject;
        bgSecondary     = transform.GetChild(1).gameObject;
        
        renderMain      = bgMain.GetComponent<MeshRenderer>();
        renderSecondary = bgSecondary.GetComponent<MeshRenderer>();
    }

    void Update()
    {
        if (doScrolling) {
            renderMain.material.mainTextureOffset  += Time.deltaTime * scrollSpeed;
            renderSecondary.material.mainTextureOffset = renderMain.material.mainTextureOffset;
        }
        if (doFading)  {
            Color oldcolor = renderMain.material.color;
            // Alpha drops by deltaTime / fadeSecs each frame, so with fadeSecs 1 a fully opaque
            // layer clears in one second.
            float newAlpha = oldcolor.a - 1/fadeSecs*Time.deltaTime;
            newAlpha = Mathf.Max(0, newAlpha); // cap at zero
            renderMain.material.color = new Color(oldcolor.r, oldcolor.g, oldcolor.b, newAlpha);
            // At zero alpha the main layer copies the secondary texture and turns opaque again,
            // ready for the next change.
            if (newAlpha <= 0) {
                doFading         = false;
                doScrolling      = false;
                renderMain.material.SetTexture("_MainTex", renderSecondary.material.GetTexture("_MainTex"));
                oldcolor                     = renderMain.material.color;
                renderMain.material.color    = new Color(oldcolor.r, oldcolor.g, oldcolor.b, 1);
            }
        }
    }
}
