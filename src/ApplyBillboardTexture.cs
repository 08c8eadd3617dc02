using UnityEngine;

//This script applies the billboard texture to the skyscraper billboards.
public class ApplyBillboardTexture : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A sprite already assigned in the scene is kept; the downloaded one fills only an empty
        // renderer.
        if (this.GetComponent<SpriteRenderer>().sprite == null)
        {
            this.GetComponent<SpriteRenderer>().sprite = TexDownloader.TexDownloaderInstance.GetDownloadedSprite();
        }
    }
}
