/*
 * Every five seconds, puts a random sprite or texture on whichever of the Image, SpriteRenderer
 * and RawImage components are flagged. Each flagged component gets its own random pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwap : MonoBehaviour {

	Image IMG;
    SpriteRenderer SR;
    RawImage RI;
	float tim;
	public Sprite[] sprites;
    public Texture[] textures;
	public bool EndlessSwamp = true;
	public bool UseImageComponent = true;
    public bool UseSpriteRenderer;
    public bool UseRawImage;

	void Start () {
		IMG = GetComponent<Image>();
        SR = GetComponent<SpriteRenderer>();
        RI = GetComponent<RawImage>();

		// With EndlessSwamp off the component disables itself, so Update never runs and no swap
		// happens.
		if(EndlessSwamp == false) {
			enabled = false;
		}
	}

	void Update () {
		tim += Time.deltaTime;

		if(tim > 5) {
			tim = 0;
			SwapSprite();
		}
	}
	
	void SwapSprite() {

        if (UseSpriteRenderer)
        {
            SR.sprite = sprites[Random.Range(0, sprites.Length)];
        }

        if (UseImageComponent)
        {
            IMG.sprite = sprites[Random.Range(0, sprites.Length)];
        }

        if (UseRawImage)
        {
            RI.texture = textures[Random.Range(0, textures.Length)];
        }

        
        
	}

}
