/*
 * Component that only exposes a single public Texture2D field.
 */
using UnityEngine;

public class TextureContainer : MonoBehaviour
{
    public Texture2D texture;
}
