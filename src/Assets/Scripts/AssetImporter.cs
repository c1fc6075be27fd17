using UnityEngine;
using System.Collections;

/**
 * ASSET IMPORTER MODULE 
 * An asset importer class that has to be attached to the sprite game object
 * Can load in sprites either from inside the project or from outside
 * One external module will be activate, at a time
 * 
 * HOW TO USE?
 * 
 * 1) JUST ATTACH THE SCRIPT TO THE GAME OBJECT THAT WANT'S THE IMAGE
 * 2) SET BOOL VALUE TO: false - for internal project files, true - for external sources -> must add condition on the module
 * 3) SPECIFY THE FILE PATH AND HIS FORMAT (MUST BE THE SAME IN THE IMPORTER METHOD AS IN INTERNAL FOLDERS)
 * 
 * */
public class AssetImporter : MonoBehaviour {

    /// <summary>
    /// When isExternal is false, the path is a Resources path without extension, and a missing
    /// asset leaves the sprite null. When it is true, ".jpg" is appended and the image downloads
    /// asynchronously.
    /// </summary>
    public void setPicture(string picturePathAndName, bool isExternal)
    {
        if (!isExternal)
        {
            //Just import from 'Resources' folder
            Debug.Log("Loading from inside");
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load(picturePathAndName, typeof(Sprite)) as Sprite;
        }
        else
        {
            //method with URL

            /**
             * 
             * VARIABILES THAT ROLES ON THE EXTERNAL SOURCE FILE
             * 
             * 1)FILE PATH - STARTS ALWAYS WITH: http: or file:
             * 2)FILE FORMAT -> MUST BE SPECIFIED AT THE END OF STRING
             * 
             * */
            picturePathAndName += ".jpg";
            Debug.Log("Loading from outside");
            //EXEMPLE:
            StartCoroutine(downloadImg("http://localhost/UnityFileUpload/" + picturePathAndName));
        }
    }
    IEnumerator downloadImg(string url)
    {
        // The 1x1 texture is only a holder; LoadImageIntoTexture resizes it to the downloaded
        // image.
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        // On a download error the current sprite is left unchanged.
        if (www.error != null)
        {
            Debug.LogError("Could not load picture " + url + ": " + www.error);
            yield break;
        }
        www.LoadImageIntoTexture(texture);

        // The sprite covers the whole image, with its pivot at the centre.
        Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));

        gameObject.GetComponent<SpriteRenderer>().sprite = image;
    }

}
