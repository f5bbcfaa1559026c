/*
 * Downloads one image per URL in order through a shared WWWGetTexture helper and turns each result
 * into a sprite with a centred pivot. The first sprite is shown as soon as one exists, and the
 * container is switched on once the loop ends with at least one sprite. After that, Update steps
 * through the sprites every switchTime seconds, using the SpriteRenderer if one is set and the
 * Image otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesPictureDownloader : MonoBehaviour
{
    [SerializeField]
    private GameObject container;

    [SerializeField]
    private Utils.WWWGetTexture getTexture;

    [SerializeField]
    private string[] urls;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private Image imageRenderer;

    private List<Sprite> sprites = new List<Sprite>();

    [SerializeField]
    private float switchTime;

    private float currentTime; 

    private int counter = 0;

    private bool spriteSet = false;

    private IEnumerator Start()
    {
        for (int i = 0; i < urls.Length; i++)
        {
            if (!getTexture.IsDownloading)
            {
                getTexture.SetSavedTexture(urls[i]);
            }

		    // Polls once per frame until the helper goes idle, and only then reads its texture.
		    while (getTexture.IsDownloading)
			{
				yield return new WaitForEndOfFrame();
			}

			Texture2D texture = getTexture.GetTexture();

			// A download that gives no texture is skipped, so sprites can hold fewer entries than
			// urls.
			if (texture != null)
			{
				Sprite newSprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				sprites.Add(newSprite);
			}

			if (!spriteSet && sprites.Count > 0)
			{
				spriteSet = true;

                if (spriteRenderer != null)
                {
					spriteRenderer.sprite = sprites[0];
                }
                else
                {
					imageRenderer.sprite = sprites[0];
                }
			}

            yield return new WaitForEndOfFrame();
        }

		if (sprites.Count > 0)
		{
			container.SetActive(true);
		}
	}

    private void Update()
	{
        // currentTime starts at 0, so the first Update switches at once; with a switchTime of 3,
        // the next switch comes 3 seconds later.
        if (currentTime < Time.time)
        {
            currentTime = Time.time + switchTime;

            // The counter is raised before it is used, so the first tick shows sprites[1]. When
            // the counter reaches Count it wraps to 0, and with no sprites at all nothing is
            // assigned.
            counter++;

            if (counter < sprites.Count)
            {
                if (spriteRenderer != null)
                {
                    spriteRenderer.sprite = sprites[counter];
                }
                else
                {
                    imageRenderer.sprite = sprites[counter];
                }
            }
            else
            {
                counter = 0;

                if (spriteRenderer != null && sprites.Count > 0)
                {
                    spriteRenderer.sprite = sprites[counter];
                }
                else if (sprites.Count > 0)
                {
                    imageRenderer.sprite = sprites[counter];
                }
            }
        }
    }
}
