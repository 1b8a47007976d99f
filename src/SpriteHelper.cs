/*
 * Finds a sprite by name in a sheet loaded with Resources.LoadAll, then returns either the Sprite
 * itself or a new Texture2D holding a copy of its pixels. Both methods reload the whole sheet on
 * every call and return null on any failure.
 */
using System;
using UnityEngine;

public class SpriteHelper {
    
	//loadSpriteByName
	public static Sprite LoadSpriteByName(string sheet, string name) {
        Sprite[] sourceSprites = Resources.LoadAll<Sprite>(sheet);
        string[] spriteTexture2DNames = new string[sourceSprites.Length];
        for (int i = 0; i < spriteTexture2DNames.Length; i++) {
        	// Names are lowercased on both sides, so this lookup ignores case; LoadTexture2DByName
        	// compares names exactly.
        	spriteTexture2DNames[i] = sourceSprites[i].name.ToLower();
        }
        int spriteIndex;
        try {
        	// A missing name gives index -1, so sourceSprites[-1] throws and the catch returns
        	// null. A null name also throws and also gives null.
        	spriteIndex = Array.IndexOf(spriteTexture2DNames, name.ToLower());
        	//just using the name
        	return sourceSprites[spriteIndex];
        } catch (Exception) {
        	return null;
        }
    }
    
	//loadTexture2DByName
	public static Texture2D LoadTexture2DByName(string sheet, string name) {
        Sprite[] sourceSprites = Resources.LoadAll<Sprite>(sheet);
        string[] spriteTexture2DNames = new string[sourceSprites.Length];
        for (int i = 0; i < spriteTexture2DNames.Length; i++) {
        	spriteTexture2DNames[i] = sourceSprites[i].name;
        }
        int spriteIndex;
        try {
        	spriteIndex = Array.IndexOf(spriteTexture2DNames, name);
        	
        	//copy the needed part of the sheet texture to a new texture
        	Texture2D h_texture2D = new Texture2D((int) sourceSprites[spriteIndex].rect.width, (int) sourceSprites[spriteIndex].rect.height);
        	// Pixels are read from the sprite's textureRect in the sheet texture. GetPixels throws
        	// on a texture that is not readable, and that also ends in null.
        	Color[] h_colors = sourceSprites[spriteIndex].texture.GetPixels((int) sourceSprites[spriteIndex].textureRect.x, (int) sourceSprites[spriteIndex].textureRect.y, (int) sourceSprites[spriteIndex].textureRect.width, (int) sourceSprites[spriteIndex].textureRect.height);
        	h_texture2D.SetPixels(h_colors);                        
        	h_texture2D.Apply();
			        	
        	return h_texture2D;
        } catch (Exception) {
        	return null;
        }
    }
}
