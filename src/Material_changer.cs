using UnityEngine;

/// <summary>
/// Puts one of the vehicle's textures on all of its renderers.
/// </summary>
public class Material_changer : MonoBehaviour
{
    public Texture[] textures;
    public Renderer[] renderers;

    public void MaterialTexturesChange(int index)
    {
        foreach (Renderer r in renderers)
        {
            r.material.mainTexture = textures[index];
        }
    }
}
