/*
 * Picks one texture at random from textureZombie when the object starts and sets it as the
 * renderer's main texture.
 */
using UnityEngine;

public class ChangeTexture: MonoBehaviour
{
    public Renderer mtZombie;
    public Texture[] textureZombie;
    public int idx;
    
    private void Start()
    {
        idx = Random.Range(0, textureZombie.Length);
        mtZombie.material.mainTexture = textureZombie[idx];
    }
}
