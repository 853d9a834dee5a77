/*
 * Passes the camera's rendered image through material before it reaches the screen.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
    public Material material;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
