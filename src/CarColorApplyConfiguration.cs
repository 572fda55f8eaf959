/*
 * Paints a car model by swapping the first material slot on its body, rearview, rim and window
 * renderers, and binds an ambient occlusion texture to the "_AO" property of the painted parts.
 * ApplyMaterials calls the tone method for each part, and the body tone also repaints the rearview
 * meshes from the same body material. Body, rearview and rim materials are copied before the
 * texture is set, so the source material is left untouched. Windows get the source material
 * directly, with no texture. OnEnable reapplies the texture, and ChangeBodyLightValue pushes one
 * shadow intensity to the body, rim and rearview parts.
 */
using UnityEngine;


public class CarColorApplyConfiguration : MonoBehaviour
{
    [Header("Ambient Occlusion del coche")]
    public Texture2D ambientOcclusion;

    [Header("Referencias a los meshes que se pueden pintar")]
    public Renderer[] meshbody;
    public Renderer[] meshRearview;
    public Renderer[] rims;
    public Renderer[] window;


    public bool isDummy;


    void OnEnable()
    {
        ApplyAO();
    }

    /// <summary>
    /// Each argument must be non-null, since every tone method reads materialHigh from it without a
    /// check.
    /// </summary>
    public void ApplyMaterials(MaterialCustom bodyMaterial, MaterialCustom rimsMaterial, MaterialCustom windowsMaterial)
    {
        ChangeBodyTone(bodyMaterial);
        ChangeRimsTone(rimsMaterial);
        ChangeWindowsTone(windowsMaterial);
    }

    /// <summary>
    /// Only slot 0 of each renderer gets the texture, so every listed renderer needs at least one
    /// material or the index throws.
    /// </summary>
    public void ApplyAO()
    {
        foreach (Renderer mesh in meshbody)
        {
            if (mesh != null && mesh.materials != null)
            {
                Material[] materials = mesh.materials;
                materials[0].SetTexture("_AO", ambientOcclusion);
                // Renderer.materials hands back a fresh array, so the array is assigned back to
                // the renderer.
                mesh.materials = materials;
            }
        }

        foreach (Renderer mesh in meshRearview)
        {
            if (mesh != null && mesh.materials != null)
            {   
                Material[] materials = mesh.materials;
                materials[0].SetTexture("_AO", ambientOcclusion);
                mesh.materials = materials;
            }
        }

        foreach (Renderer rim in rims)
        {
            if (rim != null && rim.materials != null)
            {
                Material[] materials = rim.materials;
                materials[0].SetTexture("_AO", ambientOcclusion);
                rim.materials = materials;
            }
        }
    }

    public void ChangeBodyTone(MaterialCustom bodyMaterial)
    {
        foreach (Renderer mesh in meshbody)
        {
            if (mesh != null && mesh.materials != null)
            {   
                Material[] materials = mesh.materials;
                materials[0] = bodyMaterial.materialHigh;
                
                // A null materialHigh skips this renderer and leaves its current material as it
                // is.
                if (materials[0] == null) continue;
                // Copying keeps the SetTexture call below from changing the source material asset
                // itself.
                materials[0] = new Material(materials[0]);

                materials[0].SetTexture("_AO", ambientOcclusion);
                mesh.materials = materials;
            }
        }

        // Rearview meshes always follow the body material.
        ChangeRearviewTone(bodyMaterial);
        
    }

    public void ChangeRearviewTone(MaterialCustom bodyMaterial)
    {
        foreach (Renderer mesh in meshRearview)
        {
            if (mesh != null && mesh.materials != null)
            {   
                Material[] materials = mesh.materials;
                materials[0] = bodyMaterial.materialHigh;
                
                if (materials[0] == null) continue;
                materials[0] = new Material(materials[0]);

                materials[0].SetTexture("_AO", ambientOcclusion);
                mesh.materials = materials;
            }
        }
        
    }

    public void ChangeRimsTone(MaterialCustom rimsMaterial)
    {
        foreach (Renderer rim in rims)
        {
            if (rim != null && rim.materials != null)
            {
                Material[] materials = rim.materials;
                materials[0] = rimsMaterial.materialHigh;

                if (materials[0] == null) continue;
                materials[0] = new Material(materials[0]);

                materials[0].SetTexture("_AO", ambientOcclusion);
                rim.materials = materials;
            }
        }
    }

    public void ChangeWindowsTone(MaterialCustom windowsMaterial)
    {
        foreach (Renderer cristal in window)
        {
            if (cristal != null && cristal.materials != null)
            {
                Material[] materials = cristal.materials;
                // Unlike the other parts, the source material is assigned without a copy or AO
                // texture, and a null materialHigh is assigned as it is.
                materials[0] = windowsMaterial.materialHigh;
                cristal.materials = materials;
            }
        }
    }

    public void ChangeBodyLightValue(float value)
    {
        //applies to all materials, because it should be the same
        foreach (Renderer rend in meshbody)
        {
            // Every entry in the three arrays must be non-null here; .material gives each renderer
            // its own material instance.
            rend.material.SetFloat("_ShadowIntensity", value);
        }

        foreach (Renderer rend in rims)
        {
            rend.material.SetFloat("_ShadowIntensity", value);
        }

        foreach (Renderer rend in meshRearview)
        {
            rend.material.SetFloat("_ShadowIntensity", value);
        }
    }

}
